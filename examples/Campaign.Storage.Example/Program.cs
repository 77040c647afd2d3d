// Migrates the database that the connection string names, saves a campaign with a mechanic and a facet,
// and prints the facets that one of the FacetQueries finds.
using Campaign.Storage;
using Campaign.Storage.Queries;
using Microsoft.EntityFrameworkCore;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: Campaign.Storage.Example \"Host=...;Username=...;Database=...\"");
    return 1;
}

var options = new DbContextOptionsBuilder<CampaignDbContext>().UseNpgsql(args[0]).Options;
using var db = new CampaignDbContext(options);
db.Database.Migrate();

var now = DateTime.UtcNow;
db.Campaigns.Add(new Campaign.Storage.Campaign
{
    Code = $"MILK-{now:yyyyMMddHHmmssfff}",
    Name = "Milk week",
    CreatedAt = now,
    UpdatedAt = now,
    StartedAt = now.Date,
    FinishedAt = now.Date.AddDays(7),
    CampaignMechanics = new List<CampaignMechanics>
    {
        new() { Code = "cashback", Class = "Cashback", Definition = "{\"percent\": 10}", IsDefault = true, CreatedAt = now, UpdatedAt = now },
    },
});

if (!db.Facets.Any(f => f.Name == "Молоко 3,2%" && f.RetailerInn == "7700000000"))
{
    db.Facets.Add(new Facet
    {
        Name = "Молоко 3,2%",
        RetailerInn = "7700000000",
        Properties = "{\"kind\": \"milk\"}",
        CreatedAt = now,
        UpdatedAt = now,
    });
}

db.SaveChanges();

foreach (var facet in db.Facets.WhereIncludedProperties("{\"kind\": \"milk\"}").AsNoTracking())
{
    Console.WriteLine($"{facet.Name}: {facet.Properties}");
}

return 0;
