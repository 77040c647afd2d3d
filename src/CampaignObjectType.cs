/*
 * Kinds of objects a campaign works on; zero, the default value, is Unknown.
 */
namespace Campaign.Storage;

public enum CampaignObjectType
{
    Unknown = 0,
    Receipt = 1,
    ReceiptItem = 2,
    ProgressByReceiptRewardByItems = 3,

    AdditionalCampaign = 4,
    GroupCampaign = 5,
}
