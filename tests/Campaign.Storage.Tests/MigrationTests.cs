/*
 * Checks the migration history against the model in three ways. A migrated database must match one
 * built straight from the model, migrating back to an earlier point must run the Down steps and
 * still let migrations go forward again, and one rename migration must carry campaign data both
 * ways. Schemas are compared as sorted text lines of column facts and index definitions read from
 * the PostgreSQL catalogs. Raw SQL runs on separate Npgsql connections alongside the EF contexts.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql;
using Xunit;

namespace Campaign.Storage.Tests;

public class MigrationTests
{
    [Fact]
    public void MigrateBuildsTheSchemaOfTheModel()
    {
        using var migrated = new TestDatabase();
        // EnsureCreated builds the schema from the current model without migrations, so any drift
        // between the migrations and the model shows up in the compared text.
        using var created = TestDatabase.Create(db => db.Database.EnsureCreated());

        using (var db = migrated.CreateContext())
        {
            Assert.Empty(db.Database.GetPendingMigrations());
            // HasPendingModelChanges is true when the model has changes that no migration covers
            // yet.
            Assert.False(db.Database.HasPendingModelChanges());
        }

        Assert.Equal(ReadSchema(created), ReadSchema(migrated));
    }

    [Fact]
    public void MigratingBackRunsTheDownsAndForwardAgainSucceeds()
    {
        using var database = new TestDatabase();
        using var db = database.CreateContext();
        var migrator = db.GetService<IMigrator>();

        // Migrating to a named earlier migration reverts every later applied migration through its
        // Down method.
        migrator.Migrate("20200205151222_FixCampaignAcceptGroupPrimaryKey");

        Assert.Equal("20200205151222_FixCampaignAcceptGroupPrimaryKey", db.Database.GetAppliedMigrations().Last());
        // Each schema line starts with its table name, so the split keeps just that name. The
        // rewards table must be gone at this point.
        Assert.DoesNotContain("campaign_buyer_address_rewards", ReadSchema(database).Select(x => x.Split(' ')[0]));

        // With no argument, Migrate applies every pending migration, which shows that the Down
        // steps left a state the Up steps can build on again.
        migrator.Migrate();

        Assert.Empty(db.Database.GetPendingMigrations());
    }

    [Fact]
    public void RenamingTheConstraintsColumnKeepsTheValidatorsBothWays()
    {
        const string before = "20191218101116_AddedConstraintsColumn";
        // The database is migrated only up to the migration that adds the constraints column, so
        // the insert below uses the old schema.
        using var database = TestDatabase.Create(db => db.GetService<IMigrator>().Migrate(before));
        using var db = database.CreateContext();
        var migrator = db.GetService<IMigrator>();
        Query(database, """
            INSERT INTO campaign (id, code, created_at, updated_at, started_at, finished_at, constraints)
            VALUES (gen_random_uuid(), 'OLD', now(), now(), now(), now(), '{Age18Plus,PaymentType}')
            """);

        migrator.Migrate("20191219142319_RenameCampaignAdditionalValidators");

        // After migrating forward, the same row is read from additional_validators and must hold
        // the integer values of the same enum members, in the same order.
        Assert.Equal(
            new[] { (int)AdditionalCampaignValidator.Age18Plus, (int)AdditionalCampaignValidator.PaymentType },
            (int[])Query(database, "SELECT additional_validators FROM campaign"));

        // Migrating back must restore the names under the old column name.
        migrator.Migrate(before);

        Assert.Equal(new[] { "Age18Plus", "PaymentType" }, (string[])Query(database, "SELECT constraints FROM campaign"));
    }

    private static object Query(TestDatabase database, string sql)
    {
        using var connection = new NpgsqlConnection(database.ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        // ExecuteScalar returns the first column of the first row, which is enough here because
        // the campaign table holds only the one inserted row.
        return command.ExecuteScalar();
    }

    private static List<string> ReadSchema(TestDatabase database)
    {
        // In PostgreSQL, concatenating a NULL length or default would make the whole line NULL, so
        // coalesce turns those into empty text. The history table is left out because
        // EnsureCreated doesn't create it. ORDER BY 1 sorts the union so two lists can be compared
        // line by line.
        const string sql = """
            SELECT table_name || ' ' || column_name || ' ' || data_type || ' ' || udt_name || ' '
                || coalesce(character_maximum_length::text, '') || ' ' || is_nullable || ' ' || coalesce(column_default, '')
            FROM information_schema.columns
            WHERE table_schema = 'public' AND table_name <> '__EFMigrationsHistory'
            UNION ALL
            SELECT tablename || ' ' || indexdef
            FROM pg_indexes
            WHERE schemaname = 'public' AND tablename <> '__EFMigrationsHistory'
            ORDER BY 1
            """;

        using var connection = new NpgsqlConnection(database.ConnectionString);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        using var reader = command.ExecuteReader();
        var rows = new List<string>();
        while (reader.Read())
        {
            rows.Add(reader.GetString(0));
        }

        return rows;
    }
}
