using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190301120000_AddCampaignCurrencyAndFacetCriteria")]
    public class AddCampaignCurrencyAndFacetCriteria : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql("CREATE EXTENSION IF NOT EXISTS pg_trgm");

            migrationBuilder.DropIndex(
                name: "ix_facet_name",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_campaign_code",
                table: "campaign");

            migrationBuilder.AddColumn<string>(
                name: "facet_criteria",
                table: "campaign_facetgroup",
                type: "jsonb",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "updated_at",
                table: "campaign_facetgroup",
                type: "timestamp with time zone",
                nullable: false,
                defaultValueSql: "(now() at time zone 'utc')");

            migrationBuilder.AddColumn<string>(
                name: "currency",
                table: "campaign",
                type: "character varying(10)",
                maxLength: 10,
                nullable: false,
                defaultValue: "RUB");

            migrationBuilder.CreateIndex(
                name: "ix_facet_name",
                table: "facet",
                column: "name")
                .Annotation("Npgsql:IndexMethod", "gin")
                .Annotation("Npgsql:IndexOperators", new[] { "gin_trgm_ops" });

            migrationBuilder.CreateIndex(
                name: "ix_campaign_code",
                table: "campaign",
                column: "code",
                unique: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "ix_facet_name",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_campaign_code",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "facet_criteria",
                table: "campaign_facetgroup");

            migrationBuilder.DropColumn(
                name: "updated_at",
                table: "campaign_facetgroup");

            migrationBuilder.DropColumn(
                name: "currency",
                table: "campaign");

            migrationBuilder.CreateIndex(
                name: "ix_facet_name",
                table: "facet",
                column: "name");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_code",
                table: "campaign",
                column: "code");
        }
    }
}
