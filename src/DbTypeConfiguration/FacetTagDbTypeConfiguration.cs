/*
 * Maps facet to tag links to facet_tag; the composite key lets a tag attach to a facet only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class FacetTagDbTypeConfiguration : IEntityTypeConfiguration<FacetTag>
{
    public void Configure(EntityTypeBuilder<FacetTag> builder)
    {
        builder.ToTable("facet_tag");
        builder.HasKey(o => new { o.FacetId, o.TagId });
        // Tag exposes no collection of these links; they are reached from the facet side.
        builder.HasOne(o => o.Tag)
            .WithMany();
        
        builder.HasIndex(x => x.CreatedAt);
    }
}
