/*
 * Entity for one track period of a campaign, with creation and soft-delete times. It lists the
 * tracks and customer enrollments tied to it, and enrollments point to it through an optional
 * CampaignTrackPeriodId.
 */
using System;
using System.Collections.Generic;
using Core.Storage;

namespace Campaign.Storage;

public class CampaignTrackPeriod : IUniqueIdentifiableEntity, ICreatedEntity, IDeletedEntity
{

    public Guid Id { get; set; }

    public DateTime CreatedAt { get; set; }

    public DateTime? DeletedAt { get; set; }

    public Guid CampaignId { get; set; }

    public Campaign Campaign { get; set; }

    public ICollection<Track> Tracks { get; set; }

    public ICollection<CustomerCampaign> CustomerCampaigns { get; set; }
}
