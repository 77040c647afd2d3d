/*
 * Maps CampaignMechanics to "campaign_mechanics". Each mechanic has a required code and class of
 * up to 100 characters, a required jsonb definition with its version, two required flags and an
 * optional name. Each row belongs to one campaign, and UpdatedAt is indexed.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public sealed class CampaignMechanicsDbTypeConfiguration
    : IEntityTypeConfiguration<CampaignMechanics>
{
    public void Configure(EntityTypeBuilder<CampaignMechanics> tb)
    {
        _ = tb.ToTable("campaign_mechanics");

        _ = tb.Property(x => x.Code)
            .HasMaxLength(100)
            .IsRequired();
        _ = tb.Property(x => x.Class)
            .HasMaxLength(100)
            .IsRequired();
        _ = tb.Property(x => x.Definition)
            .HasColumnType("jsonb")
            .IsRequired();
        _ = tb.Property(x => x.DefinitionVersion)
            .IsRequired();
        _ = tb.Property(x => x.IsAccumulative)
            .IsRequired();
        _ = tb.Property(x => x.IsStepped)
            .IsRequired();
        _ = tb.Property(x => x.Name)
            .HasMaxLength(100);

        _ = tb.HasKey(x => x.Id);
        _ = tb.HasOne(x => x.Campaign)
            .WithMany(x => x.CampaignMechanics)
            .HasForeignKey(x => x.CampaignId);
        // Codes are unique only within a campaign: two campaigns may each have a mechanic with the
        // same code, but one campaign cannot have two.
        _ = tb.HasIndex(x => new
        {
            x.CampaignId,
            x.Code
        }).IsUnique();
        _ = tb.HasIndex(x => x.UpdatedAt);
    }
}
