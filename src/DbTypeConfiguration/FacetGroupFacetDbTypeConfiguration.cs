/*
 * Maps links between facets and facet groups to facetgroup_facet, one row per link carrying both
 * foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class FacetGroupFacetDbTypeConfiguration : IEntityTypeConfiguration<FacetGroupFacet>
{
    public void Configure(EntityTypeBuilder<FacetGroupFacet> tb)
    {
        tb.ToTable("facetgroup_facet");
        // The key is the row's own Id, so nothing here stops the same facet joining a group twice.
        tb.HasKey(x => new { x.Id });

        tb.HasOne(x => x.Facet)
            .WithMany(x => x.FacetGroupFacets)
            .HasForeignKey(x => x.FacetId);

        tb.HasOne(x => x.FacetGroup)
            .WithMany(x => x.FacetGroupFacets)
            .HasForeignKey(x => x.FacetGroupId);
    }
}
