/*
 * Maps CampaignBuyerAddressReward, which holds a TotalReward per campaign, mechanics and buyer
 * address; no table name is set here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignBuyerAddressRewardDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignBuyerAddressReward>
{
    public void Configure(EntityTypeBuilder<CampaignBuyerAddressReward> tb)
    {
        // With this composite key there is at most one row per campaign, mechanics and buyer
        // address, and a second insert for the same triple fails.
        _ = tb.HasKey(x => new
        {
            x.CampaignId,
            x.CampaignMechanicsId,
            x.BuyerAddress
        });

        _ = tb.Property(x => x.TotalReward).HasDefaultValue(0);

        // WithMany() has no argument, so Campaign and CampaignMechanics keep no collection of
        // these rows.
        _ = tb.HasOne(x => x.Campaign)
            .WithMany()
            .HasForeignKey(x => x.CampaignId);

        _ = tb.HasOne(x => x.CampaignMechanics)
            .WithMany()
            .HasForeignKey(x => x.CampaignMechanicsId);
    }
}
