/*
 * Campaign lifecycle states; Active is zero, so an unset value reads as Active.
 */
namespace Campaign.Storage;

public enum CampaignStatus
{
    Active = 0,
    Paused = 1,
    Finished = 2,
    Draft = 3
}
