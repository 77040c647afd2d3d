/*
 * Named tag entity with an id and a creation time.
 */
using Core.Storage;

namespace Campaign.Storage;

public class Tag : IUniqueIdentifiableEntity, ICreatedEntity
{
    public Guid Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public string Name { get; set; }
}
