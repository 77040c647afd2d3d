using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190901120000_AddCampaignOwner")]
    public class AddCampaignOwner : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "fk_campaign_brand_brand_id",
                table: "campaign");

            migrationBuilder.AlterColumn<Guid>(
                name: "brand_id",
                table: "campaign",
                type: "uuid",
                nullable: true,
                oldClrType: typeof(Guid),
                oldType: "uuid");

            migrationBuilder.AddForeignKey(
                name: "fk_campaign_brand_brand_id",
                table: "campaign",
                column: "brand_id",
                principalTable: "brand",
                principalColumn: "id");

            migrationBuilder.AddColumn<Guid>(
                name: "created_by_request_id",
                table: "track_receiptitem",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "created_by_request_id",
                table: "track_receipt",
                type: "uuid",
                nullable: true);

            migrationBuilder.AlterColumn<long>(
                name: "budget_spent",
                table: "campaign",
                type: "bigint",
                nullable: true,
                oldClrType: typeof(long),
                oldType: "bigint");

            migrationBuilder.AddColumn<Guid>(
                name: "owner_id",
                table: "campaign",
                type: "uuid",
                nullable: true);

            migrationBuilder.CreateTable(
                name: "campaign_owner",
                columns: table => new
                {
                    id = table.Column<Guid>(type: "uuid", nullable: false),
                    created_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    deleted_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    name = table.Column<string>(type: "text", nullable: false),
                    updated_at = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_campaign_owner", x => x.id);
                });

            migrationBuilder.CreateIndex(
                name: "ix_campaign_owner_id",
                table: "campaign",
                column: "owner_id");

            migrationBuilder.AddForeignKey(
                name: "fk_campaign_campaign_owner_owner_id",
                table: "campaign",
                column: "owner_id",
                principalTable: "campaign_owner",
                principalColumn: "id");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "fk_campaign_campaign_owner_owner_id",
                table: "campaign");

            migrationBuilder.DropTable(
                name: "campaign_owner");

            migrationBuilder.DropIndex(
                name: "ix_campaign_owner_id",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "created_by_request_id",
                table: "track_receiptitem");

            migrationBuilder.DropColumn(
                name: "created_by_request_id",
                table: "track_receipt");

            migrationBuilder.DropColumn(
                name: "owner_id",
                table: "campaign");

            migrationBuilder.AlterColumn<long>(
                name: "budget_spent",
                table: "campaign",
                type: "bigint",
                nullable: false,
                defaultValue: 0L,
                oldClrType: typeof(long),
                oldType: "bigint",
                oldNullable: true);

            migrationBuilder.DropForeignKey(
                name: "fk_campaign_brand_brand_id",
                table: "campaign");

            migrationBuilder.AlterColumn<Guid>(
                name: "brand_id",
                table: "campaign",
                type: "uuid",
                nullable: false,
                oldClrType: typeof(Guid),
                oldType: "uuid",
                oldNullable: true);

            migrationBuilder.AddForeignKey(
                name: "fk_campaign_brand_brand_id",
                table: "campaign",
                column: "brand_id",
                principalTable: "brand",
                principalColumn: "id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
