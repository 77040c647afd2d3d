/*
 * Holds a reward rule as nested objects: a condition with a threshold on total campaign cashback,
 * and an issuance that names an artifact pool by Id and Name. CompareCondition is generic, so the
 * threshold type is set where it is used, here as long.
 */
namespace Campaign.Storage.AdditionalRewards;

public sealed class AdditionalReward
{
    public OnCondition On { get; set; }
    public Issuance Issue { get; set; }
}

public sealed class Issuance
{
    public ArtifactIssuance Artifact { get; set; }
}

public sealed class ArtifactIssuance
{
    public ArtifactIssuanceArtifactPool FromArtifactPool { get; set; }
}

public sealed class ArtifactIssuanceArtifactPool
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}


public sealed class OnCondition
{
    public CompareCondition<long> TotalCampaignCashback { get; set; }
}

public sealed class CompareCondition<T>
{
    public T MoreOrEqualTo { get; set; }
}
