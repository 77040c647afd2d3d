/*
 * Maps Campaign to the "campaign" table. It sets string lengths, PostgreSQL jsonb and array column
 * types, and database defaults. It links each campaign to an owner, a brand and tags, indexes the
 * date columns and the unique code, and adds converters with value comparers for two enum-array
 * properties.
 */
using System;
using System.Linq;

using Core.Storage.EntityFrameworkCore.Converters;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class CampaignDbTypeConfiguration
    : IEntityTypeConfiguration<Campaign>
{
    public void Configure(EntityTypeBuilder<Campaign> tb)
    {
        _ = tb.ToTable("campaign");

        _ = tb.Property(x => x.Code)
            .HasMaxLength(100)
            .IsRequired();
        _ = tb.Property(x => x.Name)
            .HasMaxLength(100);
        _ = tb.Property(x => x.MarkupTags).HasColumnType("jsonb");
        _ = tb.Property(x => x.Images).HasColumnType("jsonb");
        _ = tb.Property(x => x.ImagesOld).HasColumnType("jsonb");
        _ = tb.Property(x => x.Retailers).HasColumnType("text[]");
        _ = tb.Property(x => x.Currency).HasMaxLength(10);
        _ = tb.Property(x => x.IsAvailableForAll).HasDefaultValue(true);

        // A row inserted without an ObjectType value gets CampaignObjectType.ReceiptItem from the
        // database default.
        _ = tb.Property(x => x.ObjectType).HasDefaultValue(
            CampaignObjectType.ReceiptItem);

        // No foreign key property is named, so EF Core picks or creates one by convention;
        // CampaignOwner sees its campaigns through Campaigns.
        _ = tb.HasOne(o => o.Owner)
            .WithMany(o => o.Campaigns);

        _ = tb.HasOne(x => x.Brand)
            .WithMany();

        _ = tb.HasKey(x => x.Id);
        _ = tb.HasIndex(x => x.StartedAt);
        _ = tb.HasIndex(x => x.FinishedAt);
        // Code is required, at most 100 characters, and unique across all campaigns.
        _ = tb.HasIndex(x => x.Code).IsUnique();
        _ = tb.HasIndex(x => x.UpdatedAt);
        // Change tracking needs this comparer to see edits inside the array. Equality compares
        // element by element, the hash folds each element's hash in order, and the snapshot is a
        // ToArray copy, so an in-place change still counts as modified. Example: [a,b] hashes as
        // Combine(Combine(0,h(a)),h(b)), so [b,a] usually hashes differently.
        tb.Property(x => x.AdditionalValidators)
            .HasConversion(typeof(AdditionalCampaignValidatorConverter))
            .Metadata.SetValueComparer(
                new ValueComparer<AdditionalCampaignValidator[]>(
                    (c1, c2) => c1!.SequenceEqual(c2!),
                    c => c.Aggregate(0, (a, v) => HashCode.Combine(a, v.GetHashCode())),
                    c => c.ToArray()
                )
            );

        // TaxationTypes is stored as PostgreSQL integer[] through CampaignTaxationTypeConverter,
        // defaults to an empty array in SQL, and uses the same ordered, copy-on-snapshot comparer
        // as AdditionalValidators.
        tb.Property(x => x.TaxationTypes)
            .HasColumnType("integer[]")
            .HasDefaultValueSql("array[]::integer[]")
            .IsRequired()
            .HasConversion(typeof(CampaignTaxationTypeConverter))
            .Metadata.SetValueComparer(
                new ValueComparer<CampaignTaxationType[]>(
                    (c1, c2) => c1!.SequenceEqual(c2!),
                    c => c.Aggregate(0, (a, v) => HashCode.Combine(a, v.GetHashCode())),
                    c => c.ToArray()
                )
            );

        // The join rows have no navigation back to Campaign; their CampaignId is also half of
        // their composite key.
        _ = tb.HasMany(x => x.CampaignCampaignTags)
            .WithOne()
            .HasForeignKey(cct => cct.CampaignId);

        // The SQL default is an empty jsonb object, so a row inserted without Constraints stores
        // {}.
        _ = tb.Property(x => x.Constraints)
            .HasDefaultValueSql("jsonb('{}')")
            .HasJsonConversion();

        // Retailer include and exclude filters are PostgreSQL arrays: uuid[] for ids and group
        // ids, text[] for names.
        _ = tb.Property(x => x.IncludeRetailerIds).HasColumnType("uuid[]");
        _ = tb.Property(x => x.ExcludeRetailerIds).HasColumnType("uuid[]");
        _ = tb.Property(x => x.IncludeRetailNames).HasColumnType("text[]");
        _ = tb.Property(x => x.ExcludeRetailNames).HasColumnType("text[]");
        _ = tb.Property(x => x.IncludeRetailersGroupsIds)
            .HasColumnType("uuid[]");

        _ = tb.Property(x => x.ExcludeRetailersGroupsIds)
            .HasColumnType("uuid[]");
    }
}
