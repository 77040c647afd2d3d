/*
 * Reverses the initial schema by dropping twelve tables, one call each, strictly in the listed
 * order.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Campaign.Storage.Migrations
{
    public partial class Initial : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // PostgreSQL will not drop a table that another table's foreign key still points to,
            // so any table referencing another must stay earlier in this list than the table it
            // references.
            migrationBuilder.DropTable("campaign_facetgroup");

            migrationBuilder.DropTable("campaign_mechanics");

            migrationBuilder.DropTable("facetgroup_facet");

            migrationBuilder.DropTable("publisher_campaign");

            migrationBuilder.DropTable("track_receipt");

            migrationBuilder.DropTable("track_receiptitem");

            migrationBuilder.DropTable("facetgroup");

            migrationBuilder.DropTable("facet");

            migrationBuilder.DropTable("track");

            migrationBuilder.DropTable("brand");

            migrationBuilder.DropTable("campaign");

            migrationBuilder.DropTable("manufacturer");
        }
    }
}
