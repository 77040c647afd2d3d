/*
 * Maps CampaignTag to "campaign_tag", keyed by Id, with a required name of at most 100 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignTagDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignTag>
{
    public void Configure(EntityTypeBuilder<CampaignTag> tb)
    {
        _ = tb.ToTable("campaign_tag");
        _ = tb.HasKey(x => x.Id);
        // With citext and the unique index below, no two tags can share a name, even when the
        // names differ only in letter case.
        _ = tb.Property(x => x.Name).HasMaxLength(100).HasColumnType("citext")
            .IsRequired();
        _ = tb.HasIndex(x => x.Name).IsUnique();
    }
}
