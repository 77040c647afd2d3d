/*
 * Maps receipt items counted by a track to track_receiptitem, each belonging to one track, with
 * lookups by receipt, receipt item and update time.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class TrackReceiptItemDbTypeConfiguration : IEntityTypeConfiguration<TrackReceiptItem>
{
    public void Configure(EntityTypeBuilder<TrackReceiptItem> tb)
    {
        tb.ToTable("track_receiptitem");
        tb.Property(x => x.Position).IsRequired();
        // The column holds at most 10 characters of currency, matching the limit in track_receipt.
        tb.Property(x => x.Currency).HasMaxLength(10);
        tb.HasKey(x => new { x.Id });

        tb.HasOne(x => x.Track)
            .WithMany(x => x.TrackReceiptItems)
            .HasForeignKey(x => x.TrackId);

        tb.HasIndex(x => new { x.ReceiptId });
        tb.HasIndex(x => new { x.ReceiptItemId });
        tb.HasIndex(x => x.UpdatedAt);
    }
}
