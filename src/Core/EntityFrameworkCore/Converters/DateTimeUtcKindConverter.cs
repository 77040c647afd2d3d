using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Core.Storage.EntityFrameworkCore.Converters;

/// <summary>
/// Stores a DateTime as UTC and reads it back with Kind Utc.
/// </summary>
public sealed class DateTimeUtcKindConverter : ValueConverter<DateTime, DateTime>
{
    public DateTimeUtcKindConverter()
        : base(
            v => v.Kind == DateTimeKind.Local ? v.ToUniversalTime() : DateTime.SpecifyKind(v, DateTimeKind.Utc),
            v => DateTime.SpecifyKind(v, DateTimeKind.Utc))
    {
    }
}
