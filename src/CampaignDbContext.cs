/*
 * Entity Framework Core context that exposes DbSets for the storage entities and builds their
 * model. OnModelCreating applies entity type configurations first. It then applies the snake-case
 * naming convention and a DateTime value converter. Last, it maps Campaign start and finish dates
 * to PostgreSQL date columns. Later steps in that method can override settings made by earlier
 * ones.
 */
using System;
using Core.Storage.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Campaign.Storage
{
    public class CampaignDbContext : DbContext
    {
        public DbSet<Campaign> Campaigns { get; set; }

        public DbSet<CampaignMechanics> CampaignMechanics { get; set; }

        public DbSet<CampaignFacetGroup> CampaignFacetGroups { get; set; }

        public DbSet<CampaignAdditionalGroup> CampaignAdditionalGroups { get; set; }

        public DbSet<Track> Tracks { get; set; }

        public DbSet<TrackReceipt> TrackReceipts { get; set; }

        public DbSet<TrackReceiptItem> TrackReceiptItems { get; set; }

        public DbSet<Facet> Facets { get; set; }

        public DbSet<FacetGroup> FacetGroups { get; set; }

        public DbSet<FacetGroupFacet> FacetGroupFacets { get; set; }

        public DbSet<Brand> Brands { get; set; }

        public DbSet<PublisherCampaign> PublisherCampaigns { get; set; }

        public DbSet<Tag> Tags { get; set; }

        public DbSet<FacetTag> FacetTags { get; set; }

        public DbSet<CampaignKktList> CampaignKktLists { get; set; }

        public DbSet<CustomerCampaign> CustomerCampaigns { get; set; }

        public DbSet<CampaignOwner> CampaignOwners { get; set; }

        public DbSet<ExceptedCampaignKktList> ExceptedCampaignKktLists { get; set; }

        public DbSet<AcceptGroup> AcceptGroups { get; set; }

        public DbSet<CampaignAcceptGroup> CampaignAcceptGroups { get; set; }

        public DbSet<AcceptGroupProhibition> AcceptGroupProhibitions { get; set; }

        public DbSet<CampaignTag> CampaignTags { get; set; }

        public DbSet<CampaignCampaignTag> CampaignCampaignTags { get; set; }
        public DbSet<CampaignTrackPeriod> CampaignTrackPeriods { get; set; }

        public DbSet<CampaignBuyerAddressReward> CampaignBuyerAddressRewards { get; set; }
        public DbSet<CampaignBuyerAddressRewardIncrement> CampaignBuyerAddressRewardIncrements { get; set; }

        public DbSet<PublisherAndCustomerId> PublisherAndCustomerIdsQuery { get; set; }
        public DbSet<CampaignGroup> CampaignGroup { get; set; }
        public DbSet<CampaignGroupItem> CampaignGroupItems { get; set; }

        /// <summary>
        /// Provider and connection settings arrive only through the options, because this context
        /// declares no OnConfiguring of its own.
        /// </summary>
        public CampaignDbContext(DbContextOptions<CampaignDbContext> options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder mb)
        {
            mb.UseEntityTypeConfiguration<CampaignDbContext>();

            // Gives tables and columns snake-case names. The explicit ToTable names in the
            // configuration classes, such as campaign_group and campaign_group_item, already
            // follow that form.
            mb.UseSnakeCaseNamingConvention();

            // Registers a converter keyed on the DateTime type. The DateTimeOffset properties on
            // CampaignGroup, CampaignGroupItem, CampaignAdditionalGroup and
            // CampaignBuyerAddressRewardIncrement are of a different type.
            mb.UseValueConverterForType<DateTime>(new Core.Storage.EntityFrameworkCore.Converters.DateTimeUtcKindConverter());

            // Sets the PostgreSQL date type after the convention steps, so StartedAt and
            // FinishedAt are stored as calendar dates without a time of day.
            mb.Entity<Campaign>()
                .Property(e => e.StartedAt)
                .HasColumnType("date");

            mb.Entity<Campaign>()
                .Property(e => e.FinishedAt)
                .HasColumnType("date");
        }
    }
}
