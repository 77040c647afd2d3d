/*
 * Saves a campaign with its mechanics, track period, a customer track and related customer,
 * publisher and reward rows, then reads them back to check relations, numeric and time values, and
 * a raw SQL query. A second test checks that a duplicate buyer address reward is refused. Both
 * tests share the class's database, and each builds its own campaign with a distinct code. Writes
 * and reads use separate contexts, so the values read come from the database and not from the
 * change tracker.
 */
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Campaign.Storage.Tests;

public class TrackingTests : IClassFixture<TestDatabase>
{
    private readonly TestDatabase _database;

    public TrackingTests(TestDatabase database)
    {
        _database = database;
    }

    [Fact]
    public void CustomerProgressIsSavedAndRead()
    {
        var now = DateTime.UtcNow;
        var publisherId = Guid.NewGuid();
        var mechanics = new CampaignMechanics { Code = "base", Class = "Cashback", Definition = "{}", CreatedAt = now, UpdatedAt = now };
        var period = new CampaignTrackPeriod { CreatedAt = now };
        var campaign = NewCampaign(mechanics, period);
        // One receipt with cashback 500 and two items at positions 1 and 2. Only the first item
        // has a product code.
        var track = new Track
        {
            Campaign = campaign,
            CampaignMechanics = mechanics,
            CampaignTrackPeriod = period,
            PublisherId = publisherId,
            PublisherCustomerId = "customer-1",
            IsActive = true,
            ReceiptsCount = 1,
            TotalObjectsCount = 2.5f,
            AverageObjectsAmount = 12.34m,
            TotalCashback = 500,
            Blocks = "{\"limit\": 1}",
            LastDocumentDateTime = DateTimeOffset.UtcNow,
            CreatedAt = now,
            UpdatedAt = now,
            TrackReceipts = new List<TrackReceipt> { new() { ReceiptId = Guid.NewGuid(), Currency = "RUB", Cashback = 500, CreatedAt = now, UpdatedAt = now } },
            TrackReceiptItems = new List<TrackReceiptItem>
            {
                new() { ReceiptId = Guid.NewGuid(), ReceiptItemId = Guid.NewGuid(), Position = 1, CampaignProductCode = "milk", Cashback = 300, CreatedAt = now, UpdatedAt = now },
                new() { ReceiptId = Guid.NewGuid(), ReceiptItemId = Guid.NewGuid(), Position = 2, Cashback = 200, CreatedAt = now, UpdatedAt = now },
            },
        };

        using (var db = _database.CreateContext())
        {
            // Adding the track also adds its campaign, mechanics and period through its
            // navigations. The rows added after it reuse those same instances, so they point at
            // the same rows, which are inserted only once.
            db.Tracks.Add(track);
            // Two rows name "customer-2", and one of them has no mechanics, period or permission.
            // The table therefore holds three rows for two distinct publisher and customer pairs.
            db.CustomerCampaigns.AddRange(
                NewCustomerCampaign(campaign, mechanics, period, publisherId, "customer-1", CustomerCampaignPermission.Allowed),
                NewCustomerCampaign(campaign, mechanics, period, publisherId, "customer-2", CustomerCampaignPermission.Denied),
                NewCustomerCampaign(campaign, null, null, publisherId, "customer-2", null));
            db.PublisherCampaigns.Add(new PublisherCampaign { Campaign = campaign, PublisherId = publisherId, CreatedAt = now });
            // TotalReward is set to 700 by hand. The increments of 500 and 200 are inserted
            // separately, and the test later only checks that they sum to it.
            db.CampaignBuyerAddressRewards.Add(new CampaignBuyerAddressReward { Campaign = campaign, CampaignMechanics = mechanics, BuyerAddress = "buyer@example.com", TotalReward = 700, CreatedAt = now, UpdatedAt = now });
            db.CampaignBuyerAddressRewardIncrements.AddRange(
                NewIncrement(campaign, mechanics, publisherId, 500),
                NewIncrement(campaign, mechanics, publisherId, 200));
            db.SaveChanges();
        }

        using (var db = _database.CreateContext())
        {
            // SaveChanges filled in track.Id, so this finds the row just written.
            var loaded = db.Tracks
                .Include(t => t.TrackReceipts)
                .Include(t => t.TrackReceiptItems)
                .Include(t => t.CampaignMechanics)
                .Include(t => t.CampaignTrackPeriod)
                .Single(t => t.Id == track.Id);

            Assert.Equal(500, loaded.TrackReceipts.Single().Cashback);
            // Positions are sorted before comparing because the loaded order isn't fixed.
            Assert.Equal(new[] { 1, 2 }, loaded.TrackReceiptItems.Select(i => i.Position).OrderBy(p => p));
            Assert.Equal(500, loaded.TrackReceipts.Sum(r => r.Cashback));
            Assert.Equal(12.34m, loaded.AverageObjectsAmount);
            Assert.Equal(2.5f, loaded.TotalObjectsCount);
            Assert.Equal("base", loaded.CampaignMechanics.Code);
            Assert.Equal(period.Id, loaded.CampaignTrackPeriod.Id);
            // The timestamp must come back with Utc kind.
            Assert.Equal(DateTimeKind.Utc, loaded.TrackReceiptItems.First().UpdatedAt.Kind);

            // Single works because only one row has customer id "customer-1".
            var allowed = db.CustomerCampaigns
                .Include(c => c.CampaignMechanics)
                .Include(c => c.CampaignTrackPeriod)
                .Single(c => c.PublisherCustomerId == "customer-1");
            Assert.Equal(CustomerCampaignPermission.Allowed, allowed.Permission);
            Assert.Equal(mechanics.Id, allowed.CampaignMechanics.Id);
            Assert.Equal(period.Id, allowed.CampaignTrackPeriod.Id);

            Assert.Equal(publisherId, db.PublisherCampaigns.Single(p => p.CampaignId == campaign.Id).PublisherId);
            Assert.Equal(700, db.CampaignBuyerAddressRewards.Single(r => r.BuyerAddress == "buyer@example.com").TotalReward);
            Assert.Equal(700, db.CampaignBuyerAddressRewardIncrements.Where(i => i.CampaignId == campaign.Id).Sum(i => i.Increment));

            // EF turns {0} in FromSqlRaw into a parameter holding campaign.Id. DISTINCT folds the
            // two "customer-2" rows into one, and the pairs are sorted on the client before
            // comparing.
            var customers = db.PublisherAndCustomerIdsQuery
                .FromSqlRaw("SELECT DISTINCT publisher_id, publisher_customer_id FROM customer_campaign WHERE campaign_id = {0}", campaign.Id)
                .AsEnumerable()
                .Select(c => (c.PublisherId, c.PublisherCustomerId))
                .OrderBy(c => c.PublisherCustomerId)
                .ToArray();
            Assert.Equal(new[] { (publisherId, "customer-1"), (publisherId, "customer-2") }, customers);
        }
    }

    [Fact]
    public void BuyerAddressRewardIsOneForItsCompositeKey()
    {
        var now = DateTime.UtcNow;
        var mechanics = new CampaignMechanics { Code = "base", Class = "Cashback", Definition = "{}", CreatedAt = now, UpdatedAt = now };
        var campaign = NewCampaign(mechanics, new CampaignTrackPeriod { CreatedAt = now });

        using (var db = _database.CreateContext())
        {
            // The first row is saved together with its campaign and mechanics.
            db.CampaignBuyerAddressRewards.Add(new CampaignBuyerAddressReward { Campaign = campaign, CampaignMechanics = mechanics, BuyerAddress = "same", CreatedAt = now, UpdatedAt = now });
            db.SaveChanges();
        }

        using (var db = _database.CreateContext())
        {
            // A fresh context that tracks nothing repeats the same campaign, mechanics and buyer
            // address by id alone. The test expects the database to reject this row on save.
            db.CampaignBuyerAddressRewards.Add(new CampaignBuyerAddressReward { CampaignId = campaign.Id, CampaignMechanicsId = mechanics.Id, BuyerAddress = "same", CreatedAt = now, UpdatedAt = now });

            Assert.Throws<DbUpdateException>(() => db.SaveChanges());
        }
    }

    /// <summary>
    /// The GUID gives each campaign a distinct code. The campaign starts at midnight of the current
    /// UTC date and finishes 30 days later. Mechanics and period are attached through its
    /// collections, so saving the campaign saves them too.
    /// </summary>
    private static Campaign NewCampaign(CampaignMechanics mechanics, CampaignTrackPeriod period)
    {
        var now = DateTime.UtcNow;
        return new Campaign
        {
            Code = "TRACK-" + Guid.NewGuid().ToString("N"),
            CreatedAt = now,
            UpdatedAt = now,
            StartedAt = now.Date,
            FinishedAt = now.Date.AddDays(30),
            CampaignMechanics = new List<CampaignMechanics> { mechanics },
            TrackPeriods = new List<CampaignTrackPeriod> { period },
        };
    }

    /// <summary>
    /// A null mechanics, period or permission is stored as given. CreatedAt and StartedAt take the
    /// current UTC time.
    /// </summary>
    private static CustomerCampaign NewCustomerCampaign(
        Campaign campaign, CampaignMechanics mechanics, CampaignTrackPeriod period, Guid publisherId, string customerId, CustomerCampaignPermission? permission)
    {
        return new CustomerCampaign
        {
            Campaign = campaign,
            CampaignMechanics = mechanics,
            CampaignTrackPeriod = period,
            PublisherId = publisherId,
            PublisherCustomerId = customerId,
            Permission = permission,
            CreatedAt = DateTime.UtcNow,
            StartedAt = DateTime.UtcNow,
        };
    }

    /// <summary>
    /// Every increment uses the buyer address and customer of the reward row in the first test,
    /// with a fresh DocumentId, so only the amount differs between them.
    /// </summary>
    private static CampaignBuyerAddressRewardIncrement NewIncrement(Campaign campaign, CampaignMechanics mechanics, Guid publisherId, long increment)
    {
        return new CampaignBuyerAddressRewardIncrement
        {
            Campaign = campaign,
            CampaignMechanics = mechanics,
            BuyerAddress = "buyer@example.com",
            PublisherId = publisherId,
            CustomerId = "customer-1",
            DocumentId = Guid.NewGuid(),
            Increment = increment,
            CreatedAt = DateTimeOffset.UtcNow,
            UpdatedAt = DateTimeOffset.UtcNow,
        };
    }
}
