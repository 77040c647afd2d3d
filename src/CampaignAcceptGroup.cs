/*
 * Join entity that links one Campaign to one AcceptGroup by their ids, forming their many-to-many
 * link. Each row has creation and soft-delete times.
 */
using System;
using Core.Storage;

namespace Campaign.Storage
{
    public class CampaignAcceptGroup : IUniqueIdentifiableEntity, ICreatedEntity, IDeletedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public Guid CampaignId { get; set; }

        public Guid AcceptGroupId { get; set; }

        public Campaign Campaign { get; set; }

        public AcceptGroup AcceptGroup { get; set; }
    }
}
