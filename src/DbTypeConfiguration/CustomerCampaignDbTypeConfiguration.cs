/*
 * Maps customer campaigns to the customer_campaign table with Entity Framework Core, linking each
 * row to one campaign and one campaign mechanics, with indexes for lookups by publisher customer
 * and by start or creation time.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CustomerCampaignDbTypeConfiguration : IEntityTypeConfiguration<CustomerCampaign>
{
    public void Configure(EntityTypeBuilder<CustomerCampaign> tb)
    {
        tb.ToTable("customer_campaign");
        tb.Property(x => x.PublisherCustomerId).IsRequired().HasMaxLength(100);
        tb.HasKey(x => new { x.Id });
        // Column order matters: this index serves lookups by PublisherId alone or with
        // PublisherCustomerId, but not by PublisherCustomerId alone.
        tb.HasIndex(x => new { x.PublisherId, x.PublisherCustomerId });
        tb.HasIndex(x => new { x.StartedAt });
        tb.HasIndex(x => new { x.CreatedAt });

        tb.HasOne(x => x.Campaign)
            .WithMany(x => x.CustomerCampaigns)
            .HasForeignKey(x => x.CampaignId);
        
        tb.HasOne(x => x.CampaignMechanics)
            .WithMany(x => x.CustomerCampaigns)
            .HasForeignKey(x => x.CampaignMechanicsId);
    }
}
