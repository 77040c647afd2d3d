/*
 * Soft-deletable row for one publisher customer within a campaign. It holds receipt and object
 * counters and links to the campaign, its mechanics, a track period, and its receipts and receipt
 * items.
 */
using Core.Storage;

namespace Campaign.Storage;

public class Track : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity
{
    public Guid Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime UpdatedAt { get; set; }
    public DateTime? DeletedAt { get; set; }

    public Guid PublisherId { get; set; }

    /// <summary>
    /// This string pairs with PublisherId; one identifier alone does not name the customer.
    /// </summary>
    public string PublisherCustomerId { get; set; }

    public Guid CampaignId { get; set; }
    /// <summary>
    /// Optional key: when it is null, the CampaignMechanics navigation has no row to load.
    /// </summary>
    public Guid? CampaignMechanicsId { get; set; }
    public bool IsActive { get; set; }
    public int Stage { get; set; }

    public int ReceiptsCount { get; set; }

    /// <summary>
    /// The counts are float, so they can hold fractions. The amounts are long and the averages are
    /// decimal.
    /// </summary>
    public float TotalObjectsCount { get; set; }
    public long TotalObjectsAmount { get; set; }
    public decimal AverageObjectsAmount { get; set; }
    public long TotalObjectsLimitedAmount { get; set; }
    public float RewardObjectsCount { get; set; }
    public long RewardObjectsAmount { get; set; }
    public decimal AverageRewardObjectsAmount { get; set; }
    public long RewardObjectsLimitedAmount { get; set; }
    public long TotalCashback { get; set; }

    /// <summary>
    /// Optional, like the mechanics key, and backs the CampaignTrackPeriod navigation.
    /// </summary>
    public Guid? CampaignTrackPeriodId { get; set; }

    public string? Blocks { get; set; }

    /// <summary>
    /// DateTimeOffset keeps the offset, unlike the DateTime audit fields above.
    /// </summary>
    public DateTimeOffset? LastDocumentDateTime { get; set; }

    public Campaign Campaign { get; set; }
    public CampaignMechanics CampaignMechanics { get; set; }
    public ICollection<TrackReceipt> TrackReceipts { get; set; }
    public ICollection<TrackReceiptItem> TrackReceiptItems { get; set; }
    public CampaignTrackPeriod CampaignTrackPeriod { get; set; }
}
