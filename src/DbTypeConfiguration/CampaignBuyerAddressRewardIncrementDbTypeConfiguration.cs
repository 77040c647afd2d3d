/*
 * Maps CampaignBuyerAddressRewardIncrement, which uses the same campaign, mechanics and buyer
 * address keys as the reward total but adds publisher, customer and document, and holds one
 * Increment per row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignBuyerAddressRewardIncrementDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignBuyerAddressRewardIncrement>
{
    public void Configure(
        EntityTypeBuilder<CampaignBuyerAddressRewardIncrement> builder
    )
    {
        // Because DocumentId is in the key, a given document can add only one increment for each
        // campaign, mechanics, buyer address, publisher and customer; repeating it breaks the key.
        _ = builder.HasKey(x => new
        {
            x.CampaignId,
            x.CampaignMechanicsId,
            x.BuyerAddress,
            x.PublisherId,
            x.CustomerId,
            x.DocumentId
        });

        _ = builder.Property(x => x.Increment).HasDefaultValue(0);

        _ = builder.HasOne(x => x.Campaign)
            .WithMany()
            .HasForeignKey(x => x.CampaignId);

        _ = builder.HasOne(x => x.CampaignMechanics)
            .WithMany()
            .HasForeignKey(x => x.CampaignMechanicsId);
    }
}
