/*
 * Maps campaign exclusions by KKT list to excepted_campaign_kktlist; the composite key allows one
 * row per campaign and list pair.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class ExceptedCampaignKktListDbTypeConfiguration: IEntityTypeConfiguration<ExceptedCampaignKktList>
{
    public void Configure(EntityTypeBuilder<ExceptedCampaignKktList> builder)
    {
        builder.ToTable("excepted_campaign_kktlist");
        builder.HasKey(o => new { o.CampaignId, o.KktListId });
        // No foreign key is named here, so EF Core picks it by convention.
        builder.HasOne(o => o.Campaign)
            .WithMany(o => o.ExceptForKktLists);
    }
}
