using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20191101120000_AddReceiptPromoAndJsonImages")]
    public class AddReceiptPromoAndJsonImages : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "currency",
                table: "track_receiptitem",
                type: "character varying(10)",
                maxLength: 10,
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "promo_id",
                table: "track_receiptitem",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "currency",
                table: "track_receipt",
                type: "character varying(10)",
                maxLength: 10,
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "promo_id",
                table: "track_receipt",
                type: "uuid",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "retailer_plu",
                table: "facet",
                type: "character varying(32)",
                maxLength: 32,
                nullable: true);

            migrationBuilder.RenameColumn(
                name: "images",
                table: "campaign",
                newName: "images_old");

            migrationBuilder.AddColumn<string>(
                name: "images",
                table: "campaign",
                type: "jsonb",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "images",
                table: "campaign");

            migrationBuilder.RenameColumn(
                name: "images_old",
                table: "campaign",
                newName: "images");

            migrationBuilder.DropColumn(
                name: "currency",
                table: "track_receiptitem");

            migrationBuilder.DropColumn(
                name: "promo_id",
                table: "track_receiptitem");

            migrationBuilder.DropColumn(
                name: "currency",
                table: "track_receipt");

            migrationBuilder.DropColumn(
                name: "promo_id",
                table: "track_receipt");

            migrationBuilder.DropColumn(
                name: "retailer_plu",
                table: "facet");
        }
    }
}
