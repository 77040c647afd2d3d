/*
 * Seeds a database shared by the class with three facets, then checks four things against it:
 * facets save with their brand, tag and group; a name search vector gets filled; brand names clash
 * regardless of case; and the query extensions filter by JSON properties and by name patterns.
 * xUnit builds a new instance for each test, so the constructor runs before every test. The
 * fixture database is shared, so the seeding is guarded to run only once. The two dairy facets
 * share one brand, tag and group.
 */
using Campaign.Storage.Queries;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Campaign.Storage.Tests;

public class FacetTests : IClassFixture<TestDatabase>
{
    private readonly TestDatabase _database;

    public FacetTests(TestDatabase database)
    {
        _database = database;

        // An existing facet means an earlier test instance already seeded this database. Seeding
        // again would insert the brand a second time, which BrandNamesAreUniqueWithoutRegardToCase
        // expects the database to reject.
        using var db = database.CreateContext();
        if (db.Facets.Any())
        {
            return;
        }

        var now = DateTime.UtcNow;
        var brand = new Brand { Name = "Простоквашино", CreatedAt = now, UpdatedAt = now };
        var tag = new Tag { Name = "dairy", CreatedAt = now };
        var group = new FacetGroup { Name = "Молочное", CreatedAt = now, UpdatedAt = now };
        // Both dairy facets get the same brand, tag and group objects, so EF tracks each object as
        // one entity and inserts it once. The bread facet gets none of them.
        db.Facets.AddRange(
            NewFacet("Молоко и сливки", "{\"fat\": 3.2, \"kind\": \"milk\"}", brand, tag, group),
            NewFacet("Кефир", "{\"fat\": 1, \"kind\": \"kefir\"}", brand, tag, group),
            NewFacet("Хлеб белый", "{\"kind\": \"bread\"}", null, null, null));
        db.SaveChanges();
    }

    [Fact]
    public void FacetIsSavedWithBrandTagsGroupAndNameTsvFromTheTrigger()
    {
        using var db = _database.CreateContext();

        var facet = db.Facets
            .Include(f => f.Brand)
            .Include(f => f.FacetTags).ThenInclude(t => t.Tag)
            .Include(f => f.FacetGroupFacets).ThenInclude(g => g.FacetGroup)
            .Single(f => f.Name == "Молоко и сливки");

        Assert.Equal("Простоквашино", facet.Brand.Name);
        Assert.Equal("dairy", facet.FacetTags.Single().Tag.Name);
        Assert.Equal("Молочное", facet.FacetGroupFacets.Single().FacetGroup.Name);
        // NewFacet never sets NameTsv, so these lexemes come from the database. "Молоко" is
        // expected lowercased and stemmed to "молок", and "и" is expected as a lexeme of its own.
        Assert.Contains(facet.NameTsv, lexeme => lexeme.Text == "и");
        Assert.Contains(facet.NameTsv, lexeme => lexeme.Text == "молок");
    }

    [Fact]
    public void BrandNamesAreUniqueWithoutRegardToCase()
    {
        using var db = _database.CreateContext();
        // Only the case differs from the seeded brand, and the test expects the failure at
        // SaveChanges, not at Add.
        db.Brands.Add(new Brand { Name = "ПРОСТОКВАШИНО", CreatedAt = DateTime.UtcNow, UpdatedAt = DateTime.UtcNow });

        Assert.Throws<DbUpdateException>(() => db.SaveChanges());
    }

    [Fact]
    public void QueriesFilterByPropertiesAndNames()
    {
        using var db = _database.CreateContext();

        // WhereIncludedProperties is expected to match facets whose properties hold the given JSON
        // pairs, and WhereExcludedProperties the rest. With {} the test expects every facet to be
        // excluded.
        Assert.Equal(new[] { "Молоко и сливки" }, Names(db.Facets.WhereIncludedProperties("{\"kind\": \"milk\"}")));
        Assert.Empty(db.Facets.WhereIncludedProperties("{\"kind\": \"cheese\"}"));
        Assert.Equal(new[] { "Кефир", "Хлеб белый" }, Names(db.Facets.WhereExcludedProperties("{\"kind\": \"milk\"}")));
        Assert.Empty(db.Facets.WhereExcludedProperties("{}"));
        // One matching pattern is enough, and case is ignored: "%ХЛЕБ%" matches "Хлеб белый" and
        // "кеф%" matches "Кефир", while "Молоко и сливки" matches neither.
        Assert.Equal(new[] { "Кефир", "Хлеб белый" }, Names(db.Facets.FilterByILikeArray(new[] { "%ХЛЕБ%", "кеф%" })));
        Assert.Empty(db.Facets.FilterByILikeArray(new[] { "сыр%" }));
        // "^МОЛОКО\\s" matches only "Молоко и сливки", because case is ignored and \s takes the
        // space after the first word.
        Assert.Equal(new[] { "Молоко и сливки" }, Names(db.Facets.FilterByRegexCaseInsensitive("^МОЛОКО\\s")));
        Assert.Empty(db.Facets.FilterByRegexCaseInsensitive("^сыр"));
    }

    private static string[] Names(IQueryable<Facet> facets)
    {
        // Names are sorted in memory with ordinal comparison, so the order doesn't depend on the
        // database collation. By code point "Кефир" comes before "Хлеб белый".
        return facets.Select(f => f.Name).AsEnumerable().OrderBy(n => n, StringComparer.Ordinal).ToArray();
    }

    /// <summary>
    /// A null tag or group yields an empty link list rather than null, and every facet gets the
    /// same fixed RetailerInn.
    /// </summary>
    private static Facet NewFacet(string name, string properties, Brand brand, Tag tag, FacetGroup group)
    {
        var now = DateTime.UtcNow;
        return new Facet
        {
            Name = name,
            RetailerInn = "7700000000",
            Properties = properties,
            Brand = brand,
            CreatedAt = now,
            UpdatedAt = now,
            FacetTags = tag == null ? new List<FacetTag>() : new List<FacetTag> { new() { Tag = tag, CreatedAt = now } },
            FacetGroupFacets = group == null
                ? new List<FacetGroupFacet>()
                : new List<FacetGroupFacet> { new() { FacetGroup = group, CreatedAt = now } },
        };
    }
}
