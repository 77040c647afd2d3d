/*
 * Join row that attaches a CampaignTag to a campaign by id, with only a creation time.
 */
using System;
using Core.Storage;

namespace Campaign.Storage;

public class CampaignCampaignTag : ICreatedEntity
{
    public Guid CampaignId { get; set; }

    public Guid CampaignTagId { get; set; }

    public CampaignTag Tag { get; set; }

    public DateTime CreatedAt { get; set; }
}
