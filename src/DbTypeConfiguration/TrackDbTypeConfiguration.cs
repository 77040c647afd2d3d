/*
 * Maps tracks to the track table, each tied to a campaign and a campaign mechanics, storing Blocks
 * as jsonb and indexed for lookups by publisher, campaign and update time.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class TrackDbTypeConfiguration : IEntityTypeConfiguration<Track>
{
    public void Configure(EntityTypeBuilder<Track> tb)
    {
        tb.ToTable("track");
        tb.Property(x => x.Blocks).HasColumnType("jsonb");
        tb.HasKey(x => new { x.Id });

        tb.HasOne(x => x.Campaign)
            .WithMany(x => x.Tracks)
            .HasForeignKey(x => x.CampaignId);


        tb.HasIndex(x => new { x.PublisherId });
        tb.HasIndex(x => new { x.CampaignId });
        // Only rows not soft-deleted enter this index; the filter is raw SQL, so it must follow
        // the stored deleted_at column name.
        tb.HasIndex(x => new { x.CampaignId, x.PublisherCustomerId })
            .HasFilter("deleted_at IS NULL");

        tb.HasOne(x => x.CampaignMechanics)
            .WithMany(x => x.Tracks)
            .HasForeignKey(x => x.CampaignMechanicsId);
                
        tb.HasIndex(x => new { x.UpdatedAt });
    }
}
