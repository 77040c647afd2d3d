using System;
using Core.Storage;

namespace Campaign.Storage;

/// <summary>
/// Join row that attaches a Tag to a facet by id, with a creation time.
/// </summary>
public class FacetTag : ICreatedEntity
{
    public Guid FacetId { get; set; }

    public Guid TagId { get; set; }

    public Tag Tag { get; set; }

    public DateTime CreatedAt { get; set; }
}
