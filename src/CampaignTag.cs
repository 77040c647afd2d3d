/*
 * Named tag entity with a creation time. Campaigns attach it through CampaignCampaignTag rows.
 */
using System;
using Core.Storage;

namespace Campaign.Storage
{
    public class CampaignTag : IUniqueIdentifiableEntity, ICreatedEntity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public DateTime CreatedAt { get; set; }
    }
}
