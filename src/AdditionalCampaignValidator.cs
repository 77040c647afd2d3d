/*
 * Lists the extra validators an additional campaign can apply; zero, the default value, is
 * Unknown.
 */
namespace Campaign.Storage;

public enum AdditionalCampaignValidator
{
    Unknown = 0,
    CymelioCardNumber = 1,
    Age18Plus = 2,
    DaltarenCardNumber = 3,
    VictoriaCardNumber = 4,
    PaymentType = 5,
    LorriTiaCard = 6,
    SerialNumber = 7
}
