/*
 * Maps CampaignTrackPeriod to "campaign_track_period": each period belongs to one campaign and has
 * many tracks and customer campaigns, which point back through their CampaignTrackPeriodId.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignTrackPeriodDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignTrackPeriod>
{
    public void Configure(EntityTypeBuilder<CampaignTrackPeriod> tb)
    {
        _ = tb.ToTable("campaign_track_period");

        _ = tb.HasKey(x => x.Id);
        _ = tb.HasIndex(x => x.CreatedAt);

        // This link and the Campaign.TrackPeriods navigation describe a single relationship, keyed
        // by CampaignId.
        _ = tb.HasOne(x => x.Campaign)
            .WithMany(x => x.TrackPeriods)
            .HasForeignKey(x => x.CampaignId);

        _ = tb.HasMany(x => x.Tracks)
            .WithOne(x => x.CampaignTrackPeriod)
            .HasForeignKey(x => x.CampaignTrackPeriodId);

        _ = tb.HasMany(x => x.CustomerCampaigns)
            .WithOne(x => x.CampaignTrackPeriod)
            .HasForeignKey(x => x.CampaignTrackPeriodId);
    }
}
