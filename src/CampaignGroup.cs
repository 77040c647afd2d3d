/*
 * Entity and mapping for a group anchored to one campaign. It holds a JSON restrictions definition
 * and the CampaignGroupItem rows that list campaigns in the group. Its timestamps are
 * DateTimeOffset, so the context's DateTime converter is not keyed on them.
 */
using System;
using System.Collections.Generic;
using Core.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage
{
    public class CampaignGroup : IUniqueIdentifiableEntity
    {
        public Guid Id { get; set; }
        public Guid CampaignId { get; set; }
        public string RestrictionsDefinition { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset UpdatedAt { get; set; }
        public DateTimeOffset? DeletedAt { get; set; }
        public Campaign Campaign { get; set; }
        public ICollection<CampaignGroupItem> CampaignGroupItems { get; set; }
    }

    public sealed class CampaignGroupDbTypeConfiguration : IEntityTypeConfiguration<CampaignGroup>
    {
        public void Configure(EntityTypeBuilder<CampaignGroup> tb)
        {
            tb.ToTable("campaign_group");

            tb.HasKey(x => x.Id);

            // The column is required jsonb, so a null value or invalid JSON fails on save.
            tb.Property(x => x.RestrictionsDefinition)
                .HasColumnType("jsonb")
                .IsRequired();

            // One-to-one with Campaign, with CampaignId as the foreign key on this side. A
            // campaign can therefore anchor at most one CampaignGroup, reached through
            // Campaign.CampaignGroup.
            tb.HasOne(x => x.Campaign)
                .WithOne(x => x.CampaignGroup)
                .HasForeignKey<CampaignGroup>(x => x.CampaignId);
        }
    }
}
