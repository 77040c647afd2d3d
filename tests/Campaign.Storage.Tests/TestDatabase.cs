/*
 * Gives each user a throwaway PostgreSQL database with a unique name, builds its schema with the
 * initializer passed in, and drops it on Dispose.
 */
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Campaign.Storage.Tests;

/// <summary>
/// A database of its own for each test class, made on the server that CAMPAIGN_STORAGE_DB names
/// and dropped when the class is done.
/// </summary>
public sealed class TestDatabase : IDisposable
{
    /// <summary>
    /// The default initializer applies every migration.
    /// </summary>
    public TestDatabase()
        : this(db => db.Database.Migrate())
    {
    }

    private TestDatabase(Action<CampaignDbContext> create)
    {
        var server = Environment.GetEnvironmentVariable("CAMPAIGN_STORAGE_DB");
        if (string.IsNullOrEmpty(server))
        {
            throw new InvalidOperationException("CAMPAIGN_STORAGE_DB must hold a PostgreSQL connection string.");
        }

        // The server settings come from the environment, and only the database name is replaced.
        // The 32-hex-digit GUID suffix keeps concurrent instances apart.
        ConnectionString = new NpgsqlConnectionStringBuilder(server)
        {
            Database = "campaign_storage_test_" + Guid.NewGuid().ToString("N"),
        }.ConnectionString;

        // Migrate and EnsureCreated both create the database when it doesn't exist, so the
        // initializer makes it as well as its schema.
        using var db = CreateContext();
        create(db);
    }

    public string ConnectionString { get; }

    /// <summary>
    /// Lets callers choose another initializer, such as EnsureCreated or migrating only up to a
    /// given migration.
    /// </summary>
    public static TestDatabase Create(Action<CampaignDbContext> create)
    {
        return new TestDatabase(create);
    }

    public CampaignDbContext CreateContext()
    {
        // Each call returns a new context, which the caller owns and must dispose.
        return new CampaignDbContext(new DbContextOptionsBuilder<CampaignDbContext>()
            .UseNpgsql(ConnectionString)
            .Options);
    }

    public void Dispose()
    {
        using var db = CreateContext();
        // EnsureDeleted drops the whole database, so nothing from one fixture outlives it.
        db.Database.EnsureDeleted();
    }
}
