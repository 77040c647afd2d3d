/*
 * Whether a campaign is shown, counted, or both; zero, the default, is VisibleAndCounting.
 */
namespace Campaign.Storage;

public enum CampaignType
{
    VisibleAndCounting = 0,
    VisibleOnly = 1,
    CountingOnly = 2
}
