/*
 * Shared shape for entities that carry a currency string and a cashback amount as long.
 */
namespace Campaign.Storage;

public interface IHaveCurrencyAndCashback
{
    string Currency { get; set; }
    long Cashback { get; set; }
}
