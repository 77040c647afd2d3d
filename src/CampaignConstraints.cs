/*
 * Optional per-campaign limits on track count and on day spans. Each property is nullable.
 */
namespace Campaign.Storage
{
    public class CampaignConstraints
    {
        public long? MaxTracksCount { get; set; }

        public int? MaximumDaysBetweenRequestAndReceiptDate { get; set; }

        public int? MaximumDaysBetweenRequestAndCampaignFinishDate { get; set; }
    }
}
