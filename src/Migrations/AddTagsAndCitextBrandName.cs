/*
 * Moves the campaign schema forward by one migration. Up enables PostgreSQL's citext type, adds a
 * nullable first_publisher_id column to facet, and switches brand.name to case-insensitive citext.
 * It also creates a tag table and a facet_tag join table, together with their indexes. Down
 * reverses these steps, dropping dependents before the things they depend on. The DbContext and
 * Migration attributes tie the class to CampaignDbContext and give the ID that EF Core records in
 * its migrations history and uses to order migrations.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190410120000_AddTagsAndCitextBrandName")]
    public class AddTagsAndCitextBrandName : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The extension must exist before any column below is given the citext type; IF NOT
            // EXISTS lets the statement run on a database where it is already installed.
            migrationBuilder.Sql("CREATE EXTENSION IF NOT EXISTS citext");

            // Nullable, so existing facet rows simply get NULL and no default value is needed.
            migrationBuilder.AddColumn<Guid>(
                name: "first_publisher_id",
                table: "facet",
                type: "uuid",
                nullable: true);

            // citext compares case-insensitively, so after this change 'Brand' and 'BRAND' count
            // as equal, while stored values keep their original letters.
            migrationBuilder.AlterColumn<string>(
                name: "name",
                table: "brand",
                type: "citext",
                maxLength: 100,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "character varying(100)",
                oldMaxLength: 100);

            migrationBuilder.CreateTable(
                name: "tag",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    name = table.Column<string>(type: "citext", maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_tag", x => x.id);
                });

            // Join table linking facets and tags many-to-many; the composite primary key allows
            // each facet–tag pair at most once.
            migrationBuilder.CreateTable(
                name: "facet_tag",
                columns: table => new
                {
                    facet_id = table.Column<Guid>(type: "uuid", nullable: false),
                    tag_id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_facet_tag", x => new { x.facet_id, x.tag_id });
                    // Cascade deletes a facet's link rows when the facet is deleted, and the
                    // foreign key below does the same when a tag is deleted.
                    table.ForeignKey(
                        name: "fk_facet_tag_facet_facet_id",
                        column: x => x.facet_id,
                        principalTable: "facet",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "fk_facet_tag_tag_tag_id",
                        column: x => x.tag_id,
                        principalTable: "tag",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "ix_facet_first_publisher_id",
                table: "facet",
                column: "first_publisher_id");

            // Created after the citext change, so uniqueness is checked case-insensitively; if
            // brand already holds names differing only in case, creating this index fails and the
            // migration stops.
            migrationBuilder.CreateIndex(
                name: "ix_brand_name",
                table: "brand",
                column: "name",
                unique: true);

            // The primary key begins with facet_id, so finding rows by tag_id alone needs this
            // separate index.
            migrationBuilder.CreateIndex(
                name: "ix_facet_tag_tag_id",
                table: "facet_tag",
                column: "tag_id");

            // Unique on a citext column, so a second tag whose name differs from an existing one
            // only in letter case is rejected.
            migrationBuilder.CreateIndex(
                name: "ix_tag_name",
                table: "tag",
                column: "name",
                unique: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // facet_tag goes first because its foreign key references tag, and PostgreSQL refuses
            // to drop a referenced table.
            migrationBuilder.DropTable(
                name: "facet_tag");

            migrationBuilder.DropTable(
                name: "tag");

            // The index is removed before the column it covers is dropped.
            migrationBuilder.DropIndex(
                name: "ix_facet_first_publisher_id",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_brand_name",
                table: "brand");

            migrationBuilder.DropColumn(
                name: "first_publisher_id",
                table: "facet");

            // Back to varchar(100), so name comparisons become case-sensitive again.
            migrationBuilder.AlterColumn<string>(
                name: "name",
                table: "brand",
                type: "character varying(100)",
                maxLength: 100,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "citext",
                oldMaxLength: 100);
        }
    }
}
