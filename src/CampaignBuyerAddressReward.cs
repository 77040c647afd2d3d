/*
 * Entity that holds a running TotalReward for each combination of campaign, mechanics and buyer
 * address. It declares no Id property, unlike most entities here.
 */
using System;
using Core.Storage;

namespace Campaign.Storage;

public class CampaignBuyerAddressReward : ICreatedEntity, IUpdatedEntity
{
    public Guid CampaignId { get; set; }

    public Guid CampaignMechanicsId { get; set; }

    public string BuyerAddress { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime UpdatedAt { get; set; }

    public long TotalReward { get; set; }

    public Campaign Campaign { get; set; }
    public CampaignMechanics CampaignMechanics { get; set; }
}
