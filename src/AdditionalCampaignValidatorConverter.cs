using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Campaign.Storage;

public sealed class AdditionalCampaignValidatorConverter : ValueConverter<AdditionalCampaignValidator[], int[]>
{
    public AdditionalCampaignValidatorConverter()
        : base(
            v => v.Select(x => (int)x).ToArray(),
            v => v.Select(x => (AdditionalCampaignValidator)x).ToArray())
    {
    }
}
