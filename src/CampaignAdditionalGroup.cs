/*
 * Entity and mapping for a coded criteria group that belongs to one campaign. The configuration
 * class sets the campaign_additional_group table, the Id key, a 100-character limit on Code, a
 * jsonb column for Criteria, and the many-to-one link to Campaign through CampaignId. Its
 * timestamps are DateTimeOffset, not DateTime.
 */
using System;
using Core.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage
{
    public class CampaignAdditionalGroup : IUniqueIdentifiableEntity
    {
        public Guid Id { get; set; }

        public Guid CampaignId { get; set; }

        public string Code { get; set; }

        public string Criteria { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset UpdatedAt { get; set; }

        public DateTimeOffset? DeletedAt { get; set; }

        public Campaign Campaign { get; set; }
    }

    public sealed class CampaignAdditionalGroupDbTypeConfiguration : IEntityTypeConfiguration<CampaignAdditionalGroup>
    {
        public void Configure(EntityTypeBuilder<CampaignAdditionalGroup> tb)
        {
            tb.ToTable("campaign_additional_group");

            tb.HasKey(x => x.Id);

            tb.Property(o => o.Code)
                .HasMaxLength(100);

            // PostgreSQL jsonb accepts only valid JSON text, so a malformed Criteria string fails
            // on save.
            tb.Property(x => x.Criteria)
                .HasColumnType("jsonb");

            tb.HasOne(x => x.Campaign)
                .WithMany(x => x.CampaignAdditionalGroups)
                .HasForeignKey(x => x.CampaignId);
        }
    }
}
