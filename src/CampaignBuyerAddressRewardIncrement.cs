/*
 * Entity for one reward increment, keyed by campaign, mechanics and buyer address and tagged with
 * its publisher, customer and document. Unlike most entities here, it uses DateTimeOffset
 * timestamps and implements no Core.Storage interfaces.
 */
using System;

namespace Campaign.Storage;

public class CampaignBuyerAddressRewardIncrement
{
    public Guid CampaignId { get; set; }

    public Guid CampaignMechanicsId { get; set; }

    public string BuyerAddress { get; set; }

    public Guid PublisherId { get; set; }
    public string CustomerId { get; set; }
    public Guid DocumentId { get; set; }

    public long Increment { get; set; }

    public DateTimeOffset CreatedAt { get; set; }

    public DateTimeOffset UpdatedAt { get; set; }

    public virtual Campaign Campaign { get; set; }
    public virtual CampaignMechanics CampaignMechanics { get; set; }
}
