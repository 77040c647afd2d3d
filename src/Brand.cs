/*
 * Entity for a named brand with creation, update and soft-delete times. Facets lists the facets
 * whose BrandId points to it, giving a one-to-many link.
 */
using System;
using System.Collections.Generic;
using Core.Storage;

namespace Campaign.Storage
{
    public class Brand : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity, INamedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public string Name { get; set; }

        public ICollection<Facet> Facets { get; set; }
    }
}
