using System;
using Core.Storage;

namespace Campaign.Storage
{
    /// <summary>
    /// Join entity that places one Facet in one FacetGroup by id. It has its own Id plus creation
    /// and soft-delete times.
    /// </summary>
    public class FacetGroupFacet : IUniqueIdentifiableEntity, ICreatedEntity, IDeletedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public Guid FacetId { get; set; }

        public Guid FacetGroupId { get; set; }

        public Facet Facet { get; set; }

        public FacetGroup FacetGroup { get; set; }
    }
}
