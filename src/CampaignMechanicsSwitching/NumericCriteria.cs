/*
 * Holds an optional lower and upper bound over a comparable value type; either may be null.
 */
namespace Campaign.Storage.CampaignMechanicsSwitching;

public class NumericCriteria<T> 
    where T : struct, IEquatable<T>, IComparable<T>
{
    public T? MoreOrEqualTo { get; set; }
    public T? LessOrEqualTo { get; set; }
}
