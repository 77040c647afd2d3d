/*
 * Maps CampaignFacetGroup to "campaign_facetgroup", a row with its own Id that joins one campaign
 * to one facet group and carries jsonb facet criteria, an optional code of up to 100 characters
 * and uuid[] lists of included and excluded class ids.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class CampaignFacetGroupDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignFacetGroup>
{
    public void Configure(EntityTypeBuilder<CampaignFacetGroup> tb)
    {
        _ = tb.ToTable("campaign_facetgroup");
        _ = tb.Property(x => x.FacetCriteria).HasColumnType("jsonb");
        // The default yields the current UTC time as a timestamp without time zone; it is filled
        // in only when a row is inserted without a value and is not refreshed on update.
        _ = tb.Property(x => x.UpdatedAt)
            .HasDefaultValueSql("(now() at time zone 'utc')");

        _ = tb.HasKey(x => x.Id);

        _ = tb.HasOne(x => x.Campaign)
            .WithMany(x => x.CampaignFacetGroups)
            .HasForeignKey(x => x.CampaignId);

        _ = tb.HasOne(x => x.FacetGroup)
            .WithMany(x => x.CampaignFacetGroups)
            .HasForeignKey(x => x.FacetGroupId);

        _ = tb.Property(x => x.Code)
            .HasMaxLength(100);

        _ = tb.Property(x => x.IncludeClassIds)
            .HasColumnType("uuid[]");

        _ = tb.Property(x => x.ExcludeClassIds)
            .HasColumnType("uuid[]");
    }
}
