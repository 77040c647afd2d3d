/*
 * Maps publisher campaigns to publisher_campaign, each linked to one campaign through CampaignId
 * and indexed by PublisherId for lookups per publisher.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class PublisherCampaignDbTypeConfiguration : IEntityTypeConfiguration<PublisherCampaign>
{
    public void Configure(EntityTypeBuilder<PublisherCampaign> tb)
    {
        tb.ToTable("publisher_campaign");

        tb.HasKey(x => new { x.Id });

        tb.HasOne(x => x.Campaign)
            .WithMany(x => x.PublisherCampaigns)
            .HasForeignKey(x => x.CampaignId);
        
        tb.HasIndex(x => new { x.PublisherId });
    }
}
