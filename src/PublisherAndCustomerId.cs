/*
 * Plain pair of a publisher id and that publisher's customer id.
 */
namespace Campaign.Storage;

public class PublisherAndCustomerId
{
    public Guid PublisherId { get; set; }
    public string PublisherCustomerId { get; set; }
}
