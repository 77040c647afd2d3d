using System.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Core.Storage.EntityFrameworkCore;

public static class ModelBuilderExtensions
{
    public static ModelBuilder UseEntityTypeConfiguration<TContext>(this ModelBuilder mb)
        where TContext : DbContext
    {
        return mb.ApplyConfigurationsFromAssembly(typeof(TContext).Assembly);
    }

    public static ModelBuilder UseSnakeCaseNamingConvention(this ModelBuilder mb)
    {
        var entityTypes = mb.Model.GetEntityTypes().ToList();
        var tables = entityTypes.Where(e => e.GetViewName() == null).ToList();

        foreach (var entityType in tables)
        {
            entityType.SetTableName(ToSnakeCase(entityType.GetTableName()));
        }

        foreach (var property in entityTypes.SelectMany(e => e.GetProperties()))
        {
            property.SetColumnName(ToSnakeCase(property.GetColumnName()));
        }

        foreach (var entityType in tables)
        {
            foreach (var key in entityType.GetKeys())
            {
                key.SetName(key.GetDefaultName().ToLowerInvariant());
            }

            foreach (var foreignKey in entityType.GetForeignKeys())
            {
                foreignKey.SetConstraintName(foreignKey.GetDefaultName().ToLowerInvariant());
            }

            foreach (var index in entityType.GetIndexes())
            {
                index.SetDatabaseName(index.GetDefaultDatabaseName().ToLowerInvariant());
            }
        }

        return mb;
    }

    public static ModelBuilder UseValueConverterForType<T>(this ModelBuilder mb, ValueConverter converter)
        where T : struct
    {
        var properties = mb.Model.GetEntityTypes()
            .SelectMany(e => e.GetProperties())
            .Where(p => p.ClrType == typeof(T) || p.ClrType == typeof(T?));

        foreach (var property in properties)
        {
            property.SetValueConverter(converter);
        }

        return mb;
    }

    private static string ToSnakeCase(string name)
    {
        var builder = new StringBuilder(name.Length + 8);

        for (var i = 0; i < name.Length; i++)
        {
            var c = name[i];

            if (char.IsUpper(c) && i > 0 && name[i - 1] != '_'
                && (!char.IsUpper(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]))))
            {
                builder.Append('_');
            }

            builder.Append(char.ToLowerInvariant(c));
        }

        return builder.ToString();
    }
}
