/*
 * Maps Brand to the "brand" table, with a required, case-insensitively unique name and a
 * one-to-many link to its facets.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class BrandDbTypeConfiguration
    : IEntityTypeConfiguration<Brand>
{
    public void Configure(EntityTypeBuilder<Brand> tb)
    {
        _ = tb.ToTable("brand");
        // citext is PostgreSQL's case-insensitive text, so the unique index on Name rejects two
        // names that differ only in letter case.
        _ = tb.Property(x => x.Name).HasMaxLength(100).HasColumnType("citext")
            .IsRequired();

        _ = tb.HasKey(x => x.Id);

        _ = tb.HasIndex(x => x.Name).IsUnique();

        _ = tb.HasMany(x => x.Facets)
            .WithOne(x => x.Brand)
            .HasForeignKey(x => x.BrandId);
        _ = tb.HasIndex(x => x.UpdatedAt);
    }
}
