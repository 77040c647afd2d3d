/*
 * Maps receipts counted by a track to track_receipt, each row belonging to one track, indexed by
 * ReceiptId to find the tracks that used a receipt, and by UpdatedAt.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class TrackReceiptDbTypeConfiguration : IEntityTypeConfiguration<TrackReceipt>
{
    public void Configure(EntityTypeBuilder<TrackReceipt> tb)
    {
        tb.ToTable("track_receipt");
        tb.Property(x => x.Currency).HasMaxLength(10);
        tb.HasKey(x => new { x.Id });

        tb.HasOne(x => x.Track)
            .WithMany(x => x.TrackReceipts)
            .HasForeignKey(x => x.TrackId);
        
        tb.HasIndex(x => new { x.ReceiptId });
        tb.HasIndex(x => x.UpdatedAt);
    }
}
