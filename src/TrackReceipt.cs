/*
 * Soft-deletable link of one receipt to a track, carrying that receipt's currency and integer
 * cashback. It also holds an optional request and promo reference.
 */
using Core.Storage;

namespace Campaign.Storage;

public class TrackReceipt : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity,
    IHaveCurrencyAndCashback
{
    public Guid Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
    /// <summary>
    /// TrackId is the key behind the Track navigation below.
    /// </summary>
    public Guid TrackId { get; set; }
    public Guid ReceiptId { get; set; }
    public string Currency { get; set; }
    public long Cashback { get; set; }

    public Track Track { get; set; }
    public Guid? CreatedByRequestId { get; set; }
    public Guid? PromoId { get; set; }
}
