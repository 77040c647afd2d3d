using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20200601120000_AddCampaignTrackPeriodsAndTags")]
    public class AddCampaignTrackPeriodsAndTags : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "ix_campaign_mechanics_campaign_id",
                table: "campaign_mechanics");

            migrationBuilder.DropIndex(
                name: "ix_campaign_acceptgroup_campaign_id",
                table: "campaign_acceptgroup");

            migrationBuilder.AddColumn<Guid>(
                name: "campaign_mechanics_id",
                table: "track",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "campaign_track_period_id",
                table: "track",
                type: "uuid",
                nullable: true);

            migrationBuilder.AlterColumn<int>(
                name: "permission",
                table: "customer_campaign",
                type: "integer",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "integer");

            migrationBuilder.AddColumn<Guid>(
                name: "campaign_mechanics_id",
                table: "customer_campaign",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "campaign_track_period_id",
                table: "customer_campaign",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "code",
                table: "campaign_mechanics",
                type: "character varying(100)",
                maxLength: 100,
                nullable: false,
                defaultValue: "");

            migrationBuilder.AddColumn<bool>(
                name: "is_default",
                table: "campaign_mechanics",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "mechanics_switch_definition",
                table: "campaign",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "switch_period",
                table: "campaign",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<int[]>(
                name: "taxation_types",
                table: "campaign",
                type: "integer[]",
                nullable: false,
                defaultValueSql: "array[]::integer[]");

            migrationBuilder.CreateTable(
                name: "campaign_tag",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    name = table.Column<string>(type: "citext", maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_campaign_tag", x => x.id);
                });

            migrationBuilder.CreateTable(
                name: "campaign_track_period",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    campaign_id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp without time zone", nullable: false),
                    deleted_at = table.Column<DateTime>(type: "timestamp without time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_campaign_track_period", x => x.id);
                    table.ForeignKey(
                        name: "fk_campaign_track_period_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "campaign_campaign_tag",
                columns: table => new
                {
                    campaign_id = table.Column<Guid>(type: "uuid", nullable: false),
                    campaign_tag_id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp without time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_campaign_campaign_tag", x => new { x.campaign_id, x.campaign_tag_id });
                    table.ForeignKey(
                        name: "fk_campaign_campaign_tag_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "fk_campaign_campaign_tag_campaign_tag_campaign_tag_id",
                        column: x => x.campaign_tag_id,
                        principalTable: "campaign_tag",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "ix_track_campaign_mechanics_id",
                table: "track",
                column: "campaign_mechanics_id");

            migrationBuilder.CreateIndex(
                name: "ix_track_campaign_track_period_id",
                table: "track",
                column: "campaign_track_period_id");

            migrationBuilder.CreateIndex(
                name: "ix_customer_campaign_campaign_mechanics_id",
                table: "customer_campaign",
                column: "campaign_mechanics_id");

            migrationBuilder.CreateIndex(
                name: "ix_customer_campaign_campaign_track_period_id",
                table: "customer_campaign",
                column: "campaign_track_period_id");

            migrationBuilder.CreateIndex(
                name: "ix_customer_campaign_created_at",
                table: "customer_campaign",
                column: "created_at");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_mechanics_campaign_id_code",
                table: "campaign_mechanics",
                columns: new[] { "campaign_id", "code" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "ix_campaign_acceptgroup_campaign_id",
                table: "campaign_acceptgroup",
                column: "campaign_id");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_campaign_tag_campaign_tag_id",
                table: "campaign_campaign_tag",
                column: "campaign_tag_id");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_tag_name",
                table: "campaign_tag",
                column: "name",
                unique: true);

            migrationBuilder.CreateIndex(
                name: "ix_campaign_track_period_campaign_id",
                table: "campaign_track_period",
                column: "campaign_id");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_track_period_created_at",
                table: "campaign_track_period",
                column: "created_at");

            migrationBuilder.AddForeignKey(
                name: "fk_customer_campaign_campaign_mechanics_campaign_mechanics_id",
                table: "customer_campaign",
                column: "campaign_mechanics_id",
                principalTable: "campaign_mechanics",
                principalColumn: "id");

            migrationBuilder.AddForeignKey(
                name: "fk_customer_campaign_campaign_track_period_campaign_track_peri~",
                table: "customer_campaign",
                column: "campaign_track_period_id",
                principalTable: "campaign_track_period",
                principalColumn: "id");

            migrationBuilder.AddForeignKey(
                name: "fk_track_campaign_mechanics_campaign_mechanics_id",
                table: "track",
                column: "campaign_mechanics_id",
                principalTable: "campaign_mechanics",
                principalColumn: "id");

            migrationBuilder.AddForeignKey(
                name: "fk_track_campaign_track_period_campaign_track_period_id",
                table: "track",
                column: "campaign_track_period_id",
                principalTable: "campaign_track_period",
                principalColumn: "id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "fk_customer_campaign_campaign_mechanics_campaign_mechanics_id",
                table: "customer_campaign");

            migrationBuilder.DropForeignKey(
                name: "fk_customer_campaign_campaign_track_period_campaign_track_peri~",
                table: "customer_campaign");

            migrationBuilder.DropForeignKey(
                name: "fk_track_campaign_mechanics_campaign_mechanics_id",
                table: "track");

            migrationBuilder.DropForeignKey(
                name: "fk_track_campaign_track_period_campaign_track_period_id",
                table: "track");

            migrationBuilder.DropTable(
                name: "campaign_campaign_tag");

            migrationBuilder.DropTable(
                name: "campaign_track_period");

            migrationBuilder.DropTable(
                name: "campaign_tag");

            migrationBuilder.DropIndex(
                name: "ix_track_campaign_mechanics_id",
                table: "track");

            migrationBuilder.DropIndex(
                name: "ix_track_campaign_track_period_id",
                table: "track");

            migrationBuilder.DropIndex(
                name: "ix_customer_campaign_campaign_mechanics_id",
                table: "customer_campaign");

            migrationBuilder.DropIndex(
                name: "ix_customer_campaign_campaign_track_period_id",
                table: "customer_campaign");

            migrationBuilder.DropIndex(
                name: "ix_customer_campaign_created_at",
                table: "customer_campaign");

            migrationBuilder.DropIndex(
                name: "ix_campaign_mechanics_campaign_id_code",
                table: "campaign_mechanics");

            migrationBuilder.DropIndex(
                name: "ix_campaign_acceptgroup_campaign_id",
                table: "campaign_acceptgroup");

            migrationBuilder.DropColumn(
                name: "campaign_mechanics_id",
                table: "track");

            migrationBuilder.DropColumn(
                name: "campaign_track_period_id",
                table: "track");

            migrationBuilder.DropColumn(
                name: "campaign_mechanics_id",
                table: "customer_campaign");

            migrationBuilder.DropColumn(
                name: "campaign_track_period_id",
                table: "customer_campaign");

            migrationBuilder.DropColumn(
                name: "code",
                table: "campaign_mechanics");

            migrationBuilder.DropColumn(
                name: "is_default",
                table: "campaign_mechanics");

            migrationBuilder.DropColumn(
                name: "mechanics_switch_definition",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "switch_period",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "taxation_types",
                table: "campaign");

            migrationBuilder.AlterColumn<int>(
                name: "permission",
                table: "customer_campaign",
                type: "integer",
                nullable: false,
                defaultValue: 0,
                oldClrType: typeof(int),
                oldType: "integer",
                oldNullable: true);

            migrationBuilder.CreateIndex(
                name: "ix_campaign_mechanics_campaign_id",
                table: "campaign_mechanics",
                column: "campaign_id");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_acceptgroup_campaign_id",
                table: "campaign_acceptgroup",
                column: "campaign_id",
                unique: true);
        }
    }
}
