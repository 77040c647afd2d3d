/*
 * Soft-deletable link row tying a publisher to a campaign, with its creation time.
 */
using Core.Storage;

namespace Campaign.Storage;

public class PublisherCampaign : IUniqueIdentifiableEntity, ICreatedEntity, IDeletedEntity
{
    public Guid Id { get; set; }
    public DateTime CreatedAt { get; set; }
    public DateTime? DeletedAt { get; set; }
    public Guid PublisherId { get; set; }
    /// <summary>
    /// CampaignId is the key that the Campaign navigation below points to.
    /// </summary>
    public Guid CampaignId { get; set; }

    public Campaign Campaign { get; set; }
}
