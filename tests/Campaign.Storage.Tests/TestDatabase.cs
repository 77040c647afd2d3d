using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Campaign.Storage.Tests;

/// <summary>
/// A database of its own for each test class, made on the server that CAMPAIGN_STORAGE_DB names
/// and dropped when the class is done.
/// </summary>
public sealed class TestDatabase : IDisposable
{
    public TestDatabase()
    {
        var server = Environment.GetEnvironmentVariable("CAMPAIGN_STORAGE_DB");
        if (string.IsNullOrEmpty(server))
        {
            throw new InvalidOperationException("CAMPAIGN_STORAGE_DB must hold a PostgreSQL connection string.");
        }

        ConnectionString = new NpgsqlConnectionStringBuilder(server)
        {
            Database = "campaign_storage_test_" + Guid.NewGuid().ToString("N"),
        }.ConnectionString;

        using (var admin = new NpgsqlConnection(server))
        {
            admin.Open();
            using var create = new NpgsqlCommand($"CREATE DATABASE {new NpgsqlConnectionStringBuilder(ConnectionString).Database}", admin);
            create.ExecuteNonQuery();
        }

        using (var conn = new NpgsqlConnection(ConnectionString))
        {
            conn.Open();
            using var extension = new NpgsqlCommand("CREATE EXTENSION citext", conn);
            extension.ExecuteNonQuery();
        }

        using var db = CreateContext();
        db.Database.EnsureCreated();
    }

    public string ConnectionString { get; }

    public CampaignDbContext CreateContext()
    {
        return new CampaignDbContext(new DbContextOptionsBuilder<CampaignDbContext>()
            .UseNpgsql(ConnectionString)
            .Options);
    }

    public void Dispose()
    {
        using var db = CreateContext();
        db.Database.EnsureDeleted();
    }
}
