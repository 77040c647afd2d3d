using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Campaign.Storage;

public sealed class CampaignTaxationTypeConverter : ValueConverter<CampaignTaxationType[], int[]>
{
    public CampaignTaxationTypeConverter()
        : base(
            v => v.Select(x => (int)x).ToArray(),
            v => v.Select(x => (CampaignTaxationType)x).ToArray())
    {
    }
}
