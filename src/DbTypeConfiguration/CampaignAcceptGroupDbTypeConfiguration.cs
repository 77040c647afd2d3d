/*
 * Maps CampaignAcceptGroup to "campaign_acceptgroup", a join row with its own Id that links one
 * campaign to one accept group.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignAcceptGroupDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignAcceptGroup>
{
    public void Configure(EntityTypeBuilder<CampaignAcceptGroup> tb)
    {
        _ = tb.ToTable("campaign_acceptgroup");

        // The key is Id alone, not the CampaignId and AcceptGroupId pair, so these settings do not
        // stop one campaign and group being linked twice.
        _ = tb.HasKey(x => x.Id);

        _ = tb.HasOne(x => x.Campaign)
            .WithMany(x => x.CampaignAcceptGroups)
            .HasForeignKey(x => x.CampaignId);

        _ = tb.HasOne(x => x.AcceptGroup)
            .WithMany(x => x.CampaignAcceptGroups)
            .HasForeignKey(x => x.AcceptGroupId);
    }
}
