/*
 * Defines a switch to a mechanics code, guarded by numeric bounds on period totals of limited
 * amount and object count, and naming the previous mechanics code.
 */
namespace Campaign.Storage.CampaignMechanicsSwitching;

public class SwitchDefinition
{
    public string MechanicsCode { get; set; }
    public NumericCriteria<long> TotalObjectsLimitedAmountForPeriod { get; set; }

    public NumericCriteria<float> TotalObjectsCountForPeriod { get; set; }
    public string PreviousMechanicsCode { get; set; }
}
