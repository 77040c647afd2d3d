/*
 * Checks that a campaign with its many related entities survives being saved to and loaded from
 * the test database, and that edits inside its nested and array-valued properties are saved too.
 * The test builds one object graph in memory and saves it with one context. It reloads the graph
 * through LoadCampaign in a second context and checks each part, then edits two values and saves.
 * A third context reads the row again to confirm the edits. Each step uses a new context, so the
 * checked values come from the database rather than from objects an earlier context already
 * tracks.
 */
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Campaign.Storage.Tests;

/// <summary>
/// The xUnit class fixture creates one TestDatabase and shares it among all tests in this class.
/// </summary>
public class CampaignTests : IClassFixture<TestDatabase>
{
    private readonly TestDatabase _database;

    public CampaignTests(TestDatabase database)
    {
        _database = database;
    }

    [Fact]
    public void CampaignWithItsPartsSurvivesTheRoundTripAndChanges()
    {
        var now = DateTime.UtcNow;
        // SimultaneousAcceptsCount is later compared with 2u, so it holds an unsigned value.
        var firstAcceptGroup = new AcceptGroup { Name = "first", SimultaneousAcceptsCount = 2, CreatedAt = now, UpdatedAt = now };
        // Nothing in the campaign points to this group; it reaches the database only through the
        // prohibition added beside the campaign.
        var secondAcceptGroup = new AcceptGroup { Name = "second", CreatedAt = now, UpdatedAt = now };
        // The same instance serves as CampaignGroup and inside CampaignGroupItem, so both must
        // resolve to one saved row, which the CampaignGroupId check confirms.
        var group = new CampaignGroup { RestrictionsDefinition = "{\"max\": 1}", CreatedAt = DateTimeOffset.UtcNow, UpdatedAt = DateTimeOffset.UtcNow };
        // The dates mix three DateTimeKind values: CreatedAt is local time, StartedAt is
        // Unspecified and FinishedAt is UTC, and the checks after reloading expect all of them
        // back as UTC.
        var campaign = new Campaign
        {
            Code = "SPRING",
            Name = "Spring",
            Currency = "RUB",
            CreatedAt = DateTime.Now,
            UpdatedAt = now,
            StartedAt = new DateTime(2024, 3, 1),
            FinishedAt = new DateTime(2024, 5, 31, 0, 0, 0, DateTimeKind.Utc),
            Status = CampaignStatus.Draft,
            ObjectType = CampaignObjectType.Receipt,
            Images = "[\"a.png\"]",
            MarkupTags = "{\"color\": \"green\"}",
            Retailers = new[] { "Shop" },
            OnlyForInns = new[] { "7700000000" },
            IncludeRetailerIds = new[] { Guid.NewGuid() },
            ExcludeRetailNames = new[] { "Other shop" },
            Constraints = new CampaignConstraints { MaxTracksCount = 10, MaximumDaysBetweenRequestAndReceiptDate = 3 },
            AdditionalValidators = new[] { AdditionalCampaignValidator.Age18Plus, AdditionalCampaignValidator.PaymentType },
            TaxationTypes = new[] { CampaignTaxationType.Common, CampaignTaxationType.Patent },
            Owner = new CampaignOwner { Name = "Owner", CreatedAt = now, UpdatedAt = now },
            Brand = new Brand { Name = "Brand", CreatedAt = now, UpdatedAt = now },
            CampaignMechanics = new List<CampaignMechanics>
            {
                new() { Code = "base", Class = "Cashback", Definition = "{\"percent\": 5}", IsDefault = true, CreatedAt = now, UpdatedAt = now },
                new() { Code = "step", Class = "Stepped", Definition = "{\"steps\": [1, 2]}", IsStepped = true, CreatedAt = now, UpdatedAt = now },
            },
            CampaignFacetGroups = new List<CampaignFacetGroup>
            {
                new()
                {
                    FacetGroup = new FacetGroup { Name = "Milk", CreatedAt = now, UpdatedAt = now },
                    FacetCriteria = "{\"all\": true}",
                    IncludeClassIds = new[] { Guid.NewGuid() },
                    CreatedAt = now,
                    UpdatedAt = now,
                },
            },
            CampaignAdditionalGroups = new List<CampaignAdditionalGroup>
            {
                new() { Code = "extra", Criteria = "{\"any\": true}", CreatedAt = DateTimeOffset.UtcNow, UpdatedAt = DateTimeOffset.UtcNow },
            },
            CampaignAcceptGroups = new List<CampaignAcceptGroup>
            {
                new() { AcceptGroup = firstAcceptGroup, CreatedAt = now },
            },
            CampaignCampaignTags = new List<CampaignCampaignTag>
            {
                new() { Tag = new CampaignTag { Name = "summer", CreatedAt = now }, CreatedAt = now },
            },
            TrackPeriods = new List<CampaignTrackPeriod> { new() { CreatedAt = now } },
            OnlyForKktLists = new List<CampaignKktList> { new() { KktListId = Guid.NewGuid(), CreatedAt = now } },
            ExceptForKktLists = new List<ExceptedCampaignKktList> { new() { KktListId = Guid.NewGuid(), CreatedAt = now } },
            CampaignGroup = group,
            CampaignGroupItem = new CampaignGroupItem { CampaignGroup = group, CreatedAt = DateTimeOffset.UtcNow, UpdatedAt = DateTimeOffset.UtcNow },
        };

        using (var db = _database.CreateContext())
        {
            db.Campaigns.Add(campaign);
            // The prohibition cannot be reached from the campaign, so it is added through its own
            // set to be saved in the same call.
            db.AcceptGroupProhibitions.Add(new AcceptGroupProhibition { FirstGroup = firstAcceptGroup, SecondGroup = secondAcceptGroup, CreatedAt = now });
            db.SaveChanges();
        }

        using (var db = _database.CreateContext())
        {
            // campaign.Id is filled in by the time the first save completes, so it identifies the
            // saved row.
            var loaded = LoadCampaign(db, campaign.Id);

            Assert.Equal("SPRING", loaded.Code);
            // DateTime equality compares ticks and ignores Kind, so this passes for the
            // Unspecified value only if the stored time did not shift; the Kind itself is checked
            // next.
            Assert.Equal(new DateTime(2024, 3, 1), loaded.StartedAt);
            Assert.Equal(new DateTime(2024, 5, 31), loaded.FinishedAt);
            Assert.All(new[] { loaded.CreatedAt, loaded.UpdatedAt, loaded.StartedAt, loaded.FinishedAt, loaded.TrackPeriods.Single().CreatedAt },
                d => Assert.Equal(DateTimeKind.Utc, d.Kind));
            // CreatedAt was local time, so comparing with its UTC form checks that it was
            // converted on save. The 1 ms tolerance allows the database timestamp to keep fewer
            // fractional digits than DateTime's 100 ns ticks.
            Assert.Equal(campaign.CreatedAt.ToUniversalTime(), loaded.CreatedAt, TimeSpan.FromMilliseconds(1));
            Assert.Equal(CampaignStatus.Draft, loaded.Status);
            Assert.Equal(CampaignObjectType.Receipt, loaded.ObjectType);
            Assert.Equal(10, loaded.Constraints.MaxTracksCount);
            Assert.Equal(3, loaded.Constraints.MaximumDaysBetweenRequestAndReceiptDate);
            Assert.Equal(campaign.AdditionalValidators, loaded.AdditionalValidators);
            Assert.Equal(campaign.TaxationTypes, loaded.TaxationTypes);
            Assert.Equal(campaign.Retailers, loaded.Retailers);
            Assert.Equal(campaign.OnlyForInns, loaded.OnlyForInns);
            Assert.Equal(campaign.IncludeRetailerIds, loaded.IncludeRetailerIds);
            Assert.Equal(campaign.ExcludeRetailNames, loaded.ExcludeRetailNames);
            // Compares one parsed property instead of the raw text, so the check still holds if
            // the stored JSON comes back with different spacing or key order.
            Assert.Equal("green", System.Text.Json.JsonDocument.Parse(loaded.MarkupTags).RootElement.GetProperty("color").GetString());
            // Sorted first, because the order in which a loaded collection is filled is not
            // guaranteed.
            Assert.Equal(new[] { "base", "step" }, loaded.CampaignMechanics.Select(m => m.Code).OrderBy(c => c));
            Assert.Equal("Milk", loaded.CampaignFacetGroups.Single().FacetGroup.Name);
            Assert.Equal(campaign.CampaignFacetGroups.Single().IncludeClassIds, loaded.CampaignFacetGroups.Single().IncludeClassIds);
            Assert.Equal("extra", loaded.CampaignAdditionalGroups.Single().Code);
            var acceptGroup = loaded.CampaignAcceptGroups.Single().AcceptGroup;
            Assert.Equal(2u, acceptGroup.SimultaneousAcceptsCount);
            // Reached from the first group's prohibition list, which shows that the separately
            // added prohibition was linked to both groups.
            Assert.Equal("second", acceptGroup.FirstAcceptGroupProhibitions.Single().SecondGroup.Name);
            Assert.Equal("summer", loaded.CampaignCampaignTags.Single().Tag.Name);
            Assert.Equal("Owner", loaded.Owner.Name);
            Assert.Equal("Brand", loaded.Brand.Name);
            Assert.Single(loaded.OnlyForKktLists);
            Assert.Single(loaded.ExceptForKktLists);
            Assert.Equal(loaded.CampaignGroup.Id, loaded.CampaignGroupItem.CampaignGroupId);

            // Both edits change existing objects in place rather than assigning new ones, so
            // saving them depends on EF Core detecting changes inside Constraints and to a single
            // array element.
            loaded.Constraints.MaxTracksCount = 20;
            loaded.AdditionalValidators[1] = AdditionalCampaignValidator.SerialNumber;
            db.SaveChanges();
        }

        using (var db = _database.CreateContext())
        {
            // No Include here, so Constraints and AdditionalValidators are expected to load with
            // the campaign row itself.
            var changed = db.Campaigns.Single(c => c.Id == campaign.Id);

            Assert.Equal(20, changed.Constraints.MaxTracksCount);
            Assert.Equal(new[] { AdditionalCampaignValidator.Age18Plus, AdditionalCampaignValidator.SerialNumber }, changed.AdditionalValidators);
        }
    }

    /// <summary>
    /// Eagerly loads every navigation the test checks, including the chain from accept group
    /// through its prohibitions to the second group. AsSplitQuery runs a separate SQL query for
    /// each collection include instead of one join whose rows multiply with every collection.
    /// Single throws unless exactly one campaign has the id.
    /// </summary>
    private static Campaign LoadCampaign(CampaignDbContext db, Guid id)
    {
        return db.Campaigns
            .Include(c => c.CampaignMechanics)
            .Include(c => c.CampaignFacetGroups).ThenInclude(g => g.FacetGroup)
            .Include(c => c.CampaignAdditionalGroups)
            .Include(c => c.CampaignAcceptGroups).ThenInclude(g => g.AcceptGroup).ThenInclude(g => g.FirstAcceptGroupProhibitions).ThenInclude(p => p.SecondGroup)
            .Include(c => c.CampaignCampaignTags).ThenInclude(t => t.Tag)
            .Include(c => c.Owner)
            .Include(c => c.Brand)
            .Include(c => c.TrackPeriods)
            .Include(c => c.OnlyForKktLists)
            .Include(c => c.ExceptForKktLists)
            .Include(c => c.CampaignGroup)
            .Include(c => c.CampaignGroupItem)
            .AsSplitQuery()
            .Single(c => c.Id == id);
    }
}
