/*
 * Registers a keyless query type; its view name is a message, so it must be read through FromSql,
 * not queried directly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Campaign.Storage.DbTypeConfiguration;

public class PublisherAndCustomerIdDbTypeConfiguration: IEntityTypeConfiguration<PublisherAndCustomerId>
{
    public void Configure(EntityTypeBuilder<PublisherAndCustomerId> builder)
    {
        builder.HasNoKey().ToView("Query type. You forgot to use FromSql.");
    }
}
