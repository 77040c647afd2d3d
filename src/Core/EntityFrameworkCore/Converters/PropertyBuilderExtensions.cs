using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Core.Storage.EntityFrameworkCore.Converters;

public static class PropertyBuilderExtensions
{
    /// <summary>
    /// Stores the value as JSON in a jsonb column; a change inside a loaded value is found by its JSON.
    /// </summary>
    public static PropertyBuilder<T> HasJsonConversion<T>(this PropertyBuilder<T> builder)
    {
        var comparer = new ValueComparer<T>(
            (a, b) => ToJson(a) == ToJson(b),
            v => ToJson(v).GetHashCode(),
            v => FromJson<T>(ToJson(v)));

        return builder
            .HasColumnType("jsonb")
            .HasConversion(v => ToJson(v), v => FromJson<T>(v), comparer);
    }

    private static string ToJson<T>(T value) => JsonSerializer.Serialize(value);

    private static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json);
}
