/*
 * A customer's permission for a campaign; zero, the default value, is Unknown.
 */
namespace Campaign.Storage;

public enum CustomerCampaignPermission
{
    Unknown = 0,
    Allowed = 1,
    Denied = 2
}
