/*
 * Obsolete join entity that links a campaign to a KKT list id, reached through
 * Campaign.OnlyForKktLists. It has creation and soft-delete times and no Id property.
 */
using System;
using Core.Storage;

namespace Campaign.Storage
{
    [Obsolete("Use retailers KKT lists instead.")]
    public class CampaignKktList : IDeletedEntity, ICreatedEntity
    {
        public Guid CampaignId { get; set; }

        public Campaign Campaign { get; set; }

        public Guid KktListId { get; set; }

        public DateTime? DeletedAt { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
