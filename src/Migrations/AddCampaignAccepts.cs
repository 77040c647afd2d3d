/*
 * Adds the accept-group tables to an existing PostgreSQL schema and removes them again. Up creates
 * the acceptgroup table first. It then creates the two tables whose foreign keys point at it, and
 * adds the indexes on those keys only after all three tables exist. Down drops the dependent
 * tables before acceptgroup, so no foreign key is left pointing at a missing table. The table, key
 * and index names match the target model that the designer partial class builds for this
 * migration.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    public partial class AddCampaignAccepts : Migration
    {
        /// <summary>
        /// campaign_acceptgroup has a foreign key to the campaign table, so that table must already
        /// exist when this runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This table is created first because both of the following tables reference its id
            // column.
            migrationBuilder.CreateTable(
                name: "acceptgroup",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    name = table.Column<string>(nullable: true),
                    simultaneous_accepts_count = table.Column<long>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_acceptgroup", x => x.id);
                });

            // Each row pairs two accept groups through first_group_id and second_group_id. There
            // is no unique index on the pair, so the same pair can be stored more than once or in
            // either order.
            migrationBuilder.CreateTable(
                name: "acceptgroup_prohibition",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    first_group_id = table.Column<Guid>(nullable: false),
                    second_group_id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_acceptgroup_prohibition", x => x.id);
                    // Both foreign keys cascade, so deleting an accept group removes every
                    // prohibition row that names it in either column.
                    table.ForeignKey(
                        name: "fk_acceptgroup_prohibition_acceptgroup_first_group_id",
                        column: x => x.first_group_id,
                        principalTable: "acceptgroup",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "fk_acceptgroup_prohibition_acceptgroup_second_group_id",
                        column: x => x.second_group_id,
                        principalTable: "acceptgroup",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "campaign_acceptgroup",
                columns: table => new
                {
                    campaign_id = table.Column<Guid>(nullable: false),
                    accept_group_id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    id = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // The key is campaign_id alone, so each campaign can have at most one accept
                    // group. The id column is required but is not the key.
                    table.PrimaryKey("pk_campaign_acceptgroup", x => x.campaign_id);
                    table.ForeignKey(
                        name: "fk_campaign_acceptgroup_acceptgroup_accept_group_id",
                        column: x => x.accept_group_id,
                        principalTable: "acceptgroup",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a campaign cascades to its link row here, and deleting the accept
                    // group does the same through the previous foreign key.
                    table.ForeignKey(
                        name: "fk_campaign_acceptgroup_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each foreign-key column, plus created_at, gets its own non-unique index, named as in
            // the model.
            migrationBuilder.CreateIndex(
                name: "ix_acceptgroup_created_at",
                table: "acceptgroup",
                column: "created_at");

            migrationBuilder.CreateIndex(
                name: "ix_acceptgroup_prohibition_first_group_id",
                table: "acceptgroup_prohibition",
                column: "first_group_id");

            migrationBuilder.CreateIndex(
                name: "ix_acceptgroup_prohibition_second_group_id",
                table: "acceptgroup_prohibition",
                column: "second_group_id");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_acceptgroup_accept_group_id",
                table: "campaign_acceptgroup",
                column: "accept_group_id");
        }

        /// <summary>
        /// Up runs in reverse order here, because acceptgroup cannot be dropped while the other two
        /// tables still hold foreign keys to it.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "acceptgroup_prohibition");

            migrationBuilder.DropTable(
                name: "campaign_acceptgroup");

            migrationBuilder.DropTable(
                name: "acceptgroup");
        }
    }
}
