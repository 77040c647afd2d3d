/*
 * Taxation regimes for a campaign; no member is zero, so a default value matches none.
 */
namespace Campaign.Storage;

public enum CampaignTaxationType
{ 
    Common = 1,
    SimplifiedIncome = 2,
    SimplifiedIncomeMinusOutcome = 3,
    SingleImputedIncome = 4,
    SingleAgricultiral = 5,
    Patent = 6,
}
