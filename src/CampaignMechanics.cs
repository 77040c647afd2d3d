/*
 * Entity for one mechanics of a campaign. It holds a name, code, version, class string and
 * definition string with its own DefinitionVersion. Flags mark it as accumulative, stepped or
 * default. It belongs to one campaign through CampaignId, and customer enrollments and tracks
 * refer back to it.
 */
using System;
using System.Collections.Generic;
using Core.Storage;

namespace Campaign.Storage
{
    public class CampaignMechanics : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public Guid CampaignId { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public int Version { get; set; }

        public string Class { get; set; }

        public string Definition { get; set; }

        public int DefinitionVersion { get; set; }

        public bool IsAccumulative { get; set; }

        public bool IsStepped { get; set; }

        public bool IsDefault { get; set; }

        public Campaign Campaign { get; set; }

        public ICollection<CustomerCampaign> CustomerCampaigns { get; set; }

        public ICollection<Track> Tracks { get; set; }
    }
}
