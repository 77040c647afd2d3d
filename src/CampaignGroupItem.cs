/*
 * Entity and mapping for one campaign's membership in a CampaignGroup. Its timestamps are
 * DateTimeOffset, and it implements IDeletedEntityOffset for its soft-delete time.
 */
using System;
using Core.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage
{
    public class CampaignGroupItem : IUniqueIdentifiableEntity, IDeletedEntityOffset
    {
        public Guid Id { get; set; }
        public Guid CampaignId { get; set; }
        public Guid CampaignGroupId { get; set; }
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset UpdatedAt { get; set; }
        public DateTimeOffset? DeletedAt { get; set; }
        public Campaign Campaign { get; set; }
        public CampaignGroup CampaignGroup { get; set; }
    }

    public sealed class CampaignGroupItemDbTypeConfiguration : IEntityTypeConfiguration<CampaignGroupItem>
    {
        public void Configure(EntityTypeBuilder<CampaignGroupItem> tb)
        {
            tb.ToTable("campaign_group_item");

            tb.HasKey(x => x.Id);

            // Many-to-one: a group collects many items through CampaignGroupId, exposed as
            // CampaignGroup.CampaignGroupItems.
            tb.HasOne(x => x.CampaignGroup)
                .WithMany(x => x.CampaignGroupItems)
                .HasForeignKey(x => x.CampaignGroupId);

            // One-to-one with Campaign through CampaignId, reached as Campaign.CampaignGroupItem.
            // A campaign can have at most one item row, so it sits in at most one group as a
            // member.
            tb.HasOne(x => x.Campaign)
                .WithOne(x => x.CampaignGroupItem)
                .HasForeignKey<CampaignGroupItem>(x => x.CampaignId);
        }
    }
}
