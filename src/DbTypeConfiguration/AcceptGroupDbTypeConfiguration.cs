/*
 * Maps the AcceptGroup entity to the "acceptgroup" table, keyed by Id, with a non-unique index on
 * CreatedAt.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class AcceptGroupDbTypeConfiguration
    : IEntityTypeConfiguration<AcceptGroup>
{
    public void Configure(EntityTypeBuilder<AcceptGroup> tb)
    {
        _ = tb.ToTable("acceptgroup");

        _ = tb.HasKey(x => x.Id);
        _ = tb.HasIndex(x => x.CreatedAt);
    }
}
