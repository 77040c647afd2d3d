/*
 * Entity for a named accept group with creation, update and soft-delete times, a
 * simultaneous-accepts count and an automatic-accept flag. Campaigns link to it through
 * CampaignAcceptGroup rows, and prohibitions link to it through AcceptGroupProhibition rows, where
 * it can sit on either side.
 */
using System;
using System.Collections.Generic;
using Core.Storage;

namespace Campaign.Storage
{
    public class AcceptGroup : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity, INamedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Unsigned, so a negative count cannot be held.
        /// </summary>
        public uint SimultaneousAcceptsCount { get; set; }

        public bool IsAutomaticallyAcceptable { get; set; }

        public ICollection<CampaignAcceptGroup> CampaignAcceptGroups { get; set; }

        public ICollection<AcceptGroupProhibition> FirstAcceptGroupProhibitions { get; set; }

        public ICollection<AcceptGroupProhibition> SecondAcceptGroupProhibitions { get; set; }
    }
}
