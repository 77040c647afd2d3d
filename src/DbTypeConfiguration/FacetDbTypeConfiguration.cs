/*
 * Maps facets to the facet table on PostgreSQL, tying each to a brand and to its tag links, with
 * size limits on text columns and indexes for name, time and search lookups.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class FacetDbTypeConfiguration : IEntityTypeConfiguration<Facet>
{
    public void Configure(EntityTypeBuilder<Facet> tb)
    {
        tb.ToTable("facet");
        tb.Property(x => x.Name).HasMaxLength(256).IsRequired();
        tb.Property(x => x.Tags).HasColumnType("varchar(30)[]");
        tb.Property(x => x.BrandName).HasMaxLength(30);
        tb.Property(x => x.RetailerInn).HasMaxLength(12).IsRequired();
        tb.Property(x => x.RetailerName).HasMaxLength(50);
        // Rows inserted without Properties start as an empty JSON object rather than null.
        tb.Property(x => x.Properties).HasColumnType("jsonb").HasDefaultValueSql("jsonb('{}')");
        tb.Property(x => x.RetailerPlu).HasMaxLength(32);
        tb.HasKey(x => new { x.Id });

        tb.HasOne(x => x.Brand)
            .WithMany(x => x.Facets)
            .HasForeignKey(x => x.BrandId);

        tb.HasMany(o => o.FacetTags)
            .WithOne()
            .HasForeignKey(o => o.FacetId);

        tb.HasIndex(x => new { x.Name });
        // The same name may recur under different retailers, but each pair of name and retailer
        // INN is unique.
        tb.HasIndex(x => new { x.Name, x.RetailerInn }).IsUnique();
        tb.HasIndex(x => new { x.CreatedAt });
        tb.HasIndex(x => new { x.UpdatedAt });
        tb.HasIndex(x => new { x.FirstPublisherId });
        // GIN indexes serve text search on NameTsv and containment queries on the Tags array and
        // the Properties JSON.
        tb.HasIndex(x => x.NameTsv).HasMethod("gin");
        tb.HasIndex(x => x.Tags).HasMethod("gin");
        tb.HasIndex(x => x.Properties).HasMethod("gin");

        tb.HasIndex(x => x.Name);
        tb.HasIndex(x => x.RetailerName);
    }
}
