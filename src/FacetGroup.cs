using System;
using System.Collections.Generic;
using Core.Storage;

namespace Campaign.Storage
{
    /// <summary>
    /// Named and described group of facets with creation, update and soft-delete times. Facets join
    /// it through FacetGroupFacet rows, and campaigns join it through CampaignFacetGroup rows.
    /// </summary>
    public class FacetGroup : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity, INamedEntity, IEntityWithDescription
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public ICollection<FacetGroupFacet> FacetGroupFacets { get; set; }

        public ICollection<CampaignFacetGroup> CampaignFacetGroups { get; set; }
    }
}
