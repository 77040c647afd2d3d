/*
 * Maps facet groups to the facetgroup table, keyed by Id, with a required name of at most 100
 * characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class FacetGroupDbTypeConfiguration : IEntityTypeConfiguration<FacetGroup>
{
    public void Configure(EntityTypeBuilder<FacetGroup> tb)
    {
        tb.ToTable("facetgroup");
        tb.Property(x => x.Name).HasMaxLength(100).IsRequired();
        tb.HasKey(x => new { x.Id });
    }
}
