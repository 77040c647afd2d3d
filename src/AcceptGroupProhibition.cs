/*
 * Entity that records a prohibition between two accept groups by FirstGroupId and SecondGroupId,
 * with matching navigations. It has creation and soft-delete times but no update time.
 */
using System;
using Core.Storage;

namespace Campaign.Storage
{
    public class AcceptGroupProhibition : IUniqueIdentifiableEntity, ICreatedEntity, IDeletedEntity
    {
        public Guid Id { get; set; }

        public Guid FirstGroupId { get; set; }

        public Guid SecondGroupId { get; set; }

        public DateTime CreatedAt { get; set; }

        public DateTime? DeletedAt { get; set; }

        public AcceptGroup FirstGroup { get; set; }

        public AcceptGroup SecondGroup { get; set; }
    }
}
