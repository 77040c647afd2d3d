/*
 * Entity that links a campaign to a facet group. It carries creation, update and soft-delete
 * times, a code, a criteria string, and optional class-id lists to include or exclude.
 */
using System;
using Core.Storage;

namespace Campaign.Storage
{
    public class CampaignFacetGroup : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public Guid CampaignId { get; set; }

        public Guid FacetGroupId { get; set; }

        /// <summary>
        /// Критерий участия факета в акции.
        /// </summary>
        public string FacetCriteria { get; set; }

        public Campaign Campaign { get; set; }

        public FacetGroup FacetGroup { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Guid arrays map to PostgreSQL array columns through Npgsql.
        /// </summary>
        public Guid[] IncludeClassIds { get; set; }

        public Guid[] ExcludeClassIds { get; set; }
    }
}
