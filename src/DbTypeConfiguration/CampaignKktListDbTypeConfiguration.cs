/*
 * Maps CampaignKktList to "campaign_kktlist", keyed on the CampaignId and KktListId pair so a list
 * is attached to a campaign only once; a campaign reaches these rows through OnlyForKktLists.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class CampaignKktListDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignKktList>
{
    public void Configure(EntityTypeBuilder<CampaignKktList> builder)
    {
        _ = builder.ToTable("campaign_kktlist");

        _ = builder.HasKey(o => new
        {
            o.CampaignId,
            o.KktListId
        });

        _ = builder.HasOne(o => o.Campaign)
            .WithMany(o => o.OnlyForKktLists);
    }
}
