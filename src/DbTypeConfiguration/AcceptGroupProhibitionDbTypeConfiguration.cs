/*
 * Maps AcceptGroupProhibition to "acceptgroup_prohibition", where each row pairs two accept groups
 * through separate foreign keys.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class AcceptGroupProhibitionDbTypeConfiguration
    : IEntityTypeConfiguration<AcceptGroupProhibition>
{
    public void Configure(EntityTypeBuilder<AcceptGroupProhibition> tb)
    {
        _ = tb.ToTable("acceptgroup_prohibition");

        _ = tb.HasKey(x => x.Id);

        // The two links point at the same entity, so each needs its own inverse collection; a
        // group lists the prohibitions where it is first apart from those where it is second.
        _ = tb.HasOne(x => x.FirstGroup)
            .WithMany(x => x.FirstAcceptGroupProhibitions)
            .HasForeignKey(x => x.FirstGroupId);

        _ = tb.HasOne(x => x.SecondGroup)
            .WithMany(x => x.SecondAcceptGroupProhibitions)
            .HasForeignKey(x => x.SecondGroupId);
    }
}
