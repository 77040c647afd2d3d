/*
 * Extension methods on the facet set that run raw PostgreSQL against the lowercased table "facet".
 * Each method returns an IQueryable that EF Core can still compose further.
 */
using Microsoft.EntityFrameworkCore;
using Npgsql;
using NpgsqlTypes;

namespace Campaign.Storage.Queries;

public static class FacetQueries
{
    public static IQueryable<Facet> WhereIncludedProperties(this DbSet<Facet> facets, string includedProperties)
    {
        var facetsTable = nameof(Facet).ToLowerInvariant();
        var propertiesColumn = nameof(Facet.Properties).ToLowerInvariant();
        // The doubled braces leave a literal {0}, which FromSqlRaw binds as a parameter rather
        // than pasting in the text. @> is jsonb containment, so '{"a":1}' matches properties
        // '{"a":1,"b":2}'. Text that is not valid JSON fails the cast.
        var query = $"SELECT * FROM {facetsTable} WHERE {propertiesColumn} @> {{0}}::jsonb";

        return facets.FromSqlRaw(query, includedProperties);
    }

    public static IQueryable<Facet> WhereExcludedProperties(this DbSet<Facet> facets, string excludedProperties)
    {
        var facetsTable = nameof(Facet).ToLowerInvariant();
        var propertiesColumn = nameof(Facet.Properties).ToLowerInvariant();
        // A row whose properties column is null gives null here, not true, so neither filter
        // returns it.
        var query = $"SELECT * FROM {facetsTable} WHERE NOT {propertiesColumn} @> {{0}}::jsonb";

        return facets.FromSqlRaw(query, excludedProperties);
    }

    public static IQueryable<Facet> FilterByILikeArray(this DbSet<Facet> facets, IEnumerable<string> strings)
    {
        // Binds the strings as a single text[] parameter, matched by the :strings placeholder
        // below.
        var strarray = new NpgsqlParameter("strings", NpgsqlDbType.Text | NpgsqlDbType.Array) { Value = strings };

        // Each entry is an ILIKE pattern using % and _. An empty array matches no rows.
        var query = $"SELECT * FROM {nameof(Facet).ToLowerInvariant()} where name ILIKE ANY(:strings)";

        return facets.FromSqlRaw(query, strarray);
    }

    public static IQueryable<Facet> FilterByRegexCaseInsensitive(this DbSet<Facet> facets, string regex)
    {
        // ~* is a case-insensitive POSIX regex match; an invalid pattern errors when the query
        // runs.
        var query = $"SELECT * FROM {nameof(Facet).ToLowerInvariant()} where name ~* ({{0}})";

        return facets.FromSqlRaw(query, regex);
    }
}
