/*
 * Maps the "campaign_campaign_tag" join table, keyed on the CampaignId and CampaignTagId pair so a
 * tag can be attached to a campaign only once.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignCampaignTagDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignCampaignTag>
{
    public void Configure(EntityTypeBuilder<CampaignCampaignTag> tb)
    {
        _ = tb.ToTable("campaign_campaign_tag");

        _ = tb.HasKey(x => new { x.CampaignId, x.CampaignTagId });

        _ = tb.HasOne(x => x.Tag)
            .WithMany();
    }
}
