/*
 * Moves the campaign_acceptgroup primary key from campaign_id to id, while a unique index on
 * campaign_id still allows at most one accept group per campaign; Down puts the key back on
 * campaign_id.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    public partial class FixCampaignAcceptGroupPrimaryKey : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A table holds only one primary key, so the old key must be dropped before one with
            // the same name is added.
            migrationBuilder.DropPrimaryKey(
                name: "pk_campaign_acceptgroup",
                table: "campaign_acceptgroup");

            migrationBuilder.AddPrimaryKey(
                name: "pk_campaign_acceptgroup",
                table: "campaign_acceptgroup",
                column: "id");

            // Unique, to keep the one-row-per-campaign rule that the old key enforced.
            migrationBuilder.CreateIndex(
                name: "ix_campaign_acceptgroup_campaign_id",
                table: "campaign_acceptgroup",
                column: "campaign_id",
                unique: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "pk_campaign_acceptgroup",
                table: "campaign_acceptgroup");

            // Dropped because the restored key on campaign_id enforces uniqueness itself.
            migrationBuilder.DropIndex(
                name: "ix_campaign_acceptgroup_campaign_id",
                table: "campaign_acceptgroup");

            migrationBuilder.AddPrimaryKey(
                name: "pk_campaign_acceptgroup",
                table: "campaign_acceptgroup",
                column: "campaign_id");
        }
    }
}
