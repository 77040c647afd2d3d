/*
 * Entity for a named facet with a retailer PLU, barcode, retailer INN and name, a properties
 * string and an optional brand. It joins facet groups through FacetGroupFacet rows and carries
 * tags through FacetTag rows. The older Tags array and BrandName string are marked obsolete in
 * favor of those tables and BrandId.
 */
using System;
using System.Collections.Generic;
using Core.Storage;
using NpgsqlTypes;

namespace Campaign.Storage
{
    public class Facet : IUniqueIdentifiableEntity, ICreatedEntity, IUpdatedEntity, IDeletedEntity, INamedEntity
    {
        public Guid Id { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public string Name { get; set; }

        public string RetailerPlu { get; set; }

        /// <summary>
        /// PostgreSQL tsvector value for full-text search. This class does not derive it from Name,
        /// so the writer must set it for searches to match.
        /// </summary>
        public NpgsqlTsVector NameTsv { get; set; }

        [Obsolete("Moved to separate tags table.")]
        public string[] Tags { get; set; }

        /// <summary>
        /// Trademark
        /// </summary>
        [Obsolete("Moved to separate brands table.")]
        public string BrandName { get; set; }

        /// <summary>
        /// Производитель
        /// </summary>
        public string RetailerInn { get; set; }

        public string RetailerName { get; set; }

        /// <summary>
        /// Торговеля марка/бренд
        /// </summary>
        public Guid? BrandId { get; set; }

        /// <summary>
        /// Stored as a plain string, with no format check in this class.
        /// </summary>
        public string Barcode { get; set; }

        public string Properties { get; set; }

        /// <summary>
        /// Признак, первый ли паблишер, сообщивший этот СТЕ, для дальнейшей самой первой регистрации
        /// является владельцем СТЕ
        /// </summary>
        public Guid? FirstPublisherId { get; set; }

        public Brand Brand { get; set; }

        public ICollection<FacetGroupFacet> FacetGroupFacets { get; set; }

        public ICollection<FacetTag> FacetTags { get; set; }
    }
}
