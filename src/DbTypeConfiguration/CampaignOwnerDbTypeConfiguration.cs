/*
 * Maps CampaignOwner to "campaign_owner" and makes Name non-null; the link to campaigns is set up
 * from the Campaign side.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignOwnerDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignOwner>
{
    public void Configure(EntityTypeBuilder<CampaignOwner> builder)
    {
        _ = builder.ToTable("campaign_owner");

        _ = builder.Property(o => o.Name)
            .IsRequired();
    }
}
