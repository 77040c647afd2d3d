using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190610120000_AddCustomerCampaignAndKktLists")]
    public class AddCustomerCampaignAndKktLists : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "ix_facet_name",
                table: "facet");

            migrationBuilder.AddColumn<long>(
                name: "budget_spent",
                table: "campaign",
                type: "bigint",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<bool>(
                name: "is_available_for_all",
                table: "campaign",
                type: "boolean",
                nullable: true,
                defaultValue: true);

            migrationBuilder.AddColumn<string[]>(
                name: "only_for_inns",
                table: "campaign",
                type: "text[]",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "type",
                table: "campaign",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.CreateTable(
                name: "customer_campaign",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    campaign_id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    deleted_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    permission = table.Column<int>(type: "integer", nullable: false),
                    publisher_customer_id = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    publisher_id = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_customer_campaign", x => x.id);
                    table.ForeignKey(
                        name: "fk_customer_campaign_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "kktlist",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    deleted_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    name = table.Column<string>(type: "character varying(100)", maxLength: 100, nullable: false),
                    updated_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_kktlist", x => x.id);
                });

            migrationBuilder.CreateTable(
                name: "campaign_kktlist",
                columns: table => new
                {
                    campaign_id = table.Column<Guid>(type: "uuid", nullable: false),
                    kkt_list_id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    deleted_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_campaign_kktlist", x => new { x.campaign_id, x.kkt_list_id });
                    table.ForeignKey(
                        name: "fk_campaign_kktlist_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "fk_campaign_kktlist_kktlist_kkt_list_id",
                        column: x => x.kkt_list_id,
                        principalTable: "kktlist",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateTable(
                name: "kkt",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    kkt_list_id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    deleted_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    reg_id = table.Column<string>(type: "character varying(20)", maxLength: 20, nullable: false),
                    updated_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_kkt", x => x.id);
                    table.ForeignKey(
                        name: "fk_kkt_kktlist_kkt_list_id",
                        column: x => x.kkt_list_id,
                        principalTable: "kktlist",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            migrationBuilder.CreateIndex(
                name: "ix_facet_name",
                table: "facet",
                column: "name");

            migrationBuilder.CreateIndex(
                name: "ix_facet_retailer_name",
                table: "facet",
                column: "retailer_name");

            migrationBuilder.CreateIndex(
                name: "ix_campaign_kktlist_kkt_list_id",
                table: "campaign_kktlist",
                column: "kkt_list_id");

            migrationBuilder.CreateIndex(
                name: "ix_customer_campaign_campaign_id",
                table: "customer_campaign",
                column: "campaign_id");

            migrationBuilder.CreateIndex(
                name: "ix_customer_campaign_publisher_id_publisher_customer_id",
                table: "customer_campaign",
                columns: new[] { "publisher_id", "publisher_customer_id" });

            migrationBuilder.CreateIndex(
                name: "ix_kkt_kkt_list_id",
                table: "kkt",
                column: "kkt_list_id");

            migrationBuilder.CreateIndex(
                name: "ix_kkt_reg_id",
                table: "kkt",
                column: "reg_id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "campaign_kktlist");

            migrationBuilder.DropTable(
                name: "customer_campaign");

            migrationBuilder.DropTable(
                name: "kkt");

            migrationBuilder.DropTable(
                name: "kktlist");

            migrationBuilder.DropIndex(
                name: "ix_facet_name",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_facet_retailer_name",
                table: "facet");

            migrationBuilder.DropColumn(
                name: "budget_spent",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "is_available_for_all",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "only_for_inns",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "type",
                table: "campaign");

            migrationBuilder.CreateIndex(
                name: "ix_facet_name",
                table: "facet",
                column: "name")
                .Annotation("Npgsql:IndexMethod", "gin")
                .Annotation("Npgsql:IndexOperators", new[] { "gin_trgm_ops" });
        }
    }
}
