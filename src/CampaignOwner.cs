/*
 * Entity for a named campaign owner with creation, update and soft-delete times. Campaigns lists
 * the campaigns whose OwnerId points to it.
 */
using System;
using System.Collections.Generic;
using Core.Storage;

namespace Campaign.Storage
{
    public class CampaignOwner : IUniqueIdentifiableEntity, INamedEntity, ICreatedEntity, IDeletedEntity, IUpdatedEntity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public ICollection<Campaign> Campaigns { get; set; }

        public DateTime UpdatedAt { get; set; }
    }
}
