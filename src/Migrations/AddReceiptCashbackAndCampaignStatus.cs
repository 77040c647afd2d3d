using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190205120000_AddReceiptCashbackAndCampaignStatus")]
    public class AddReceiptCashbackAndCampaignStatus : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<long>(
                name: "cashback",
                table: "track_receiptitem",
                type: "bigint",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AddColumn<long>(
                name: "cashback",
                table: "track_receipt",
                type: "bigint",
                nullable: false,
                defaultValue: 0L);

            migrationBuilder.AlterColumn<long>(
                name: "total_objects_limited_amount",
                table: "track",
                type: "bigint",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "numeric");

            migrationBuilder.AlterColumn<float>(
                name: "total_objects_count",
                table: "track",
                type: "real",
                nullable: false,
                oldClrType: typeof(int),
                oldType: "integer");

            migrationBuilder.AlterColumn<long>(
                name: "total_objects_amount",
                table: "track",
                type: "bigint",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "numeric");

            migrationBuilder.AlterColumn<long>(
                name: "total_cashback",
                table: "track",
                type: "bigint",
                nullable: false,
                oldClrType: typeof(decimal),
                oldType: "numeric");

            migrationBuilder.AlterColumn<string>(
                name: "retailer_inn",
                table: "facet",
                type: "character varying(12)",
                maxLength: 12,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "char(12)",
                oldMaxLength: 12);

            migrationBuilder.AddColumn<string>(
                name: "code",
                table: "campaign_facetgroup",
                type: "character varying(100)",
                maxLength: 100,
                nullable: true);

            migrationBuilder.AlterColumn<string>(
                name: "code",
                table: "campaign",
                type: "character varying(100)",
                maxLength: 100,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "char(100)",
                oldMaxLength: 100);

            migrationBuilder.AlterColumn<long>(
                name: "budget",
                table: "campaign",
                type: "bigint",
                nullable: false,
                defaultValue: 0L,
                oldClrType: typeof(decimal),
                oldType: "numeric",
                oldNullable: true);

            migrationBuilder.AddColumn<string>(
                name: "products_title",
                table: "campaign",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "status",
                table: "campaign",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.Sql("CREATE TRIGGER tr_facet_name_tsv BEFORE INSERT OR UPDATE ON facet FOR EACH ROW EXECUTE PROCEDURE tsvector_update_trigger(name_tsv, 'pg_catalog.russian', name)");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql("DROP TRIGGER tr_facet_name_tsv ON facet");

            migrationBuilder.DropColumn(
                name: "cashback",
                table: "track_receiptitem");

            migrationBuilder.DropColumn(
                name: "cashback",
                table: "track_receipt");

            migrationBuilder.DropColumn(
                name: "code",
                table: "campaign_facetgroup");

            migrationBuilder.DropColumn(
                name: "products_title",
                table: "campaign");

            migrationBuilder.DropColumn(
                name: "status",
                table: "campaign");

            migrationBuilder.AlterColumn<decimal>(
                name: "total_objects_limited_amount",
                table: "track",
                type: "numeric",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "bigint");

            migrationBuilder.AlterColumn<int>(
                name: "total_objects_count",
                table: "track",
                type: "integer",
                nullable: false,
                oldClrType: typeof(float),
                oldType: "real");

            migrationBuilder.AlterColumn<decimal>(
                name: "total_objects_amount",
                table: "track",
                type: "numeric",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "bigint");

            migrationBuilder.AlterColumn<decimal>(
                name: "total_cashback",
                table: "track",
                type: "numeric",
                nullable: false,
                oldClrType: typeof(long),
                oldType: "bigint");

            migrationBuilder.AlterColumn<string>(
                name: "retailer_inn",
                table: "facet",
                type: "char(12)",
                maxLength: 12,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "character varying(12)",
                oldMaxLength: 12);

            migrationBuilder.AlterColumn<string>(
                name: "code",
                table: "campaign",
                type: "char(100)",
                maxLength: 100,
                nullable: false,
                oldClrType: typeof(string),
                oldType: "character varying(100)",
                oldMaxLength: 100);

            migrationBuilder.AlterColumn<decimal>(
                name: "budget",
                table: "campaign",
                type: "numeric",
                nullable: true,
                oldClrType: typeof(long),
                oldType: "bigint");
        }
    }
}
