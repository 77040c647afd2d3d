using Core.Storage;

namespace Campaign.Storage;

/// <summary>
/// Soft-deletable link of one receipt line to a track.
/// </summary>
public class TrackReceiptItem : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity,
    IHaveCurrencyAndCashback
{
    public Guid Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
    public Guid TrackId { get; set; }
    public Guid ReceiptId { get; set; }
    /// <summary>
    /// Several items of one receipt share ReceiptId and differ by ReceiptItemId and Position.
    /// </summary>
    public Guid ReceiptItemId { get; set; }
    public int Position { get; set; }
    public string CampaignProductCode { get; set; }

    public string Currency { get; set; }
    /// <summary>
    /// Cashback is kept per item, alongside the currency it is counted in.
    /// </summary>
    public long Cashback { get; set; }

    public Track Track { get; set; }
    public Guid? CreatedByRequestId { get; set; }
    public Guid? PromoId { get; set; }
}
