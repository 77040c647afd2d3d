/*
 * Maps tags to the tag table, keyed by Id, with a required name of at most 100 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class TagDbTypeConfiguration : IEntityTypeConfiguration<Tag>
{
    public void Configure(EntityTypeBuilder<Tag> builder)
    {
        builder.ToTable("tag");
        // citext compares case-insensitively, so with the unique index below, names differing only
        // in case collide.
        builder.Property(o => o.Name).HasMaxLength(100).IsRequired()
            .HasColumnType("citext");
        builder.HasKey(x => new { x.Id });
        builder.HasIndex(o => o.Name).IsUnique();
        builder.HasIndex(x => x.CreatedAt);
    }
}
