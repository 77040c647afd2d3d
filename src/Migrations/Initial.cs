/*
 * Builds the first database schema for CampaignDbContext by creating twelve tables and their
 * indexes in one Up pass. Tables are created so that each one named as a principal in a foreign
 * key already exists. Manufacturer, brand and facet form a product catalogue, facet groups gather
 * facets, and a campaign owns its mechanics, publisher links, facet-group links and tracks. Each
 * track owns rows for receipts and receipt items. The column types jsonb, text[] and char(n)[]
 * used here are PostgreSQL types.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations {
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190110120000_Initial")]
    public partial class Initial: Migration {
        /// <summary>
        /// EF Core calls Up when this migration is applied, after any migrations whose ids sort
        /// before the one in the Migration attribute. The statements run in written order, so a
        /// CreateTable whose foreign key names another table must stay below that table's
        /// CreateTable.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Manufacturer is a root table with no foreign keys, so it comes first. Like every
            // table here it has a non-null Guid id, a non-null created_at and a nullable
            // deleted_at. No database default is declared for any column, so each insert must
            // supply id and the timestamps.
            migrationBuilder.CreateTable(
                name: "manufacturer",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    name = table.Column<string>(maxLength: 100, nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key names are given explicitly in lower snake case, matching the
                    // table and column names, rather than taking the provider's generated names.
                    table.PrimaryKey("pk_manufacturer", x => x.id);
                });

            // Brand must follow manufacturer because its required manufacturer_id references
            // manufacturer.id.
            migrationBuilder.CreateTable(
                name: "brand",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    manufacturer_id = table.Column<Guid>(nullable: false),
                    name = table.Column<string>(maxLength: 100, nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_brand", x => x.id);
                    // Cascade means deleting a manufacturer row deletes its brands. That delete
                    // can still fail, because facet references brand with Restrict. Example: if
                    // manufacturer M has brand B and facet F has brand_id = B, deleting M tries to
                    // cascade to B, the Restrict on F blocks it, and the whole delete is rejected.
                    table.ForeignKey(
                        name: "fk_brand_manufacturer_manufacturer_id",
                        column: x => x.manufacturer_id,
                        principalTable: "manufacturer",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Campaign has a required brand_id but no foreign key to brand, so the database does
            // not check that the value exists, and deleting a brand never touches campaigns. The
            // started_at and finished_at columns are both non-null. Budget, description, images,
            // retailers and markup_tags may be null.
            migrationBuilder.CreateTable(
                name: "campaign",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    brand_id = table.Column<Guid>(nullable: false),
                    budget = table.Column<decimal>(nullable: true),
                    code = table.Column<string>(type: "char(100)", maxLength: 100, nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    description = table.Column<string>(nullable: true),
                    finished_at = table.Column<DateTime>(nullable: false),
                    images = table.Column<string[]>(type: "text[]", nullable: true),
                    markup_tags = table.Column<string>(type: "jsonb", nullable: true),
                    name = table.Column<string>(maxLength: 100, nullable: false),
                    products_description = table.Column<string>(nullable: true),
                    retailers = table.Column<string[]>(type: "text[]", nullable: true),
                    started_at = table.Column<DateTime>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Campaign's only constraint is its primary key. Every later table with a
                    // campaign_id hangs off this key and is removed with it.
                    table.PrimaryKey("pk_campaign", x => x.id);
                });

            // On facet, brand_id is nullable, so a facet may exist with no brand. Inns is a
            // PostgreSQL array of fixed-width char(12) values, and shorter entries are padded with
            // spaces to twelve characters.
            migrationBuilder.CreateTable(
                name: "facet",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    bar_code = table.Column<string>(nullable: true),
                    brand_id = table.Column<Guid>(nullable: true),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    inns = table.Column<string[]>(type: "char(12)[]", nullable: true),
                    name = table.Column<string>(maxLength: 255, nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_facet", x => x.id);
                    // With Restrict, a brand cannot be deleted while any facet still points to it.
                    // Facets whose brand_id is null are not covered by this constraint.
                    table.ForeignKey(
                        name: "fk_facet_brand_brand_id",
                        column: x => x.brand_id,
                        principalTable: "brand",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Facetgroup has no foreign keys of its own. It is created here so that the two link
            // tables below can reference it.
            migrationBuilder.CreateTable(
                name: "facetgroup",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    description = table.Column<string>(nullable: true),
                    name = table.Column<string>(maxLength: 100, nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_facetgroup", x => x.id);
                });

            // Campaign_mechanics stores a required jsonb definition together with
            // definition_version and version integers. The C# name @class uses the verbatim prefix
            // because class is a keyword, and the column is created as plain class.
            migrationBuilder.CreateTable(
                name: "campaign_mechanics",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    campaign_id = table.Column<Guid>(nullable: false),
                    @class = table.Column<string>(maxLength: 100, nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    definition = table.Column<string>(type: "jsonb", nullable: false),
                    definition_version = table.Column<int>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    is_accumulative = table.Column<bool>(nullable: false),
                    is_stepped = table.Column<bool>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false),
                    version = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Campaign_mechanics rows are keyed by their own Guid id. Nothing at this
                    // level limits how many mechanics one campaign may have.
                    table.PrimaryKey("pk_campaign_mechanics", x => x.id);
                    table.ForeignKey(
                        name: "fk_campaign_mechanics_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Publisher_campaign links a campaign to a publisher_id. Only campaign_id has a
            // foreign key, so publisher_id values are not checked by the database. Like the other
            // link and receipt tables, it has no updated_at column.
            migrationBuilder.CreateTable(
                name: "publisher_campaign",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    campaign_id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    publisher_id = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_publisher_campaign", x => x.id);
                    // Cascade removes a campaign's publisher links when the campaign row is
                    // deleted.
                    table.ForeignKey(
                        name: "fk_publisher_campaign_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The track totals and counters (receipts_count, total_cashback, total_objects_* and
            // average_objects_amount) are all non-null with no database default. Each track
            // therefore starts with explicit values, such as zeros, supplied by the caller. Stage
            // is stored as a plain int.
            migrationBuilder.CreateTable(
                name: "track",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    average_objects_amount = table.Column<decimal>(nullable: false),
                    campaign_id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    is_active = table.Column<bool>(nullable: false),
                    publisher_customer_id = table.Column<string>(nullable: true),
                    publisher_id = table.Column<Guid>(nullable: false),
                    receipts_count = table.Column<int>(nullable: false),
                    stage = table.Column<int>(nullable: false),
                    total_cashback = table.Column<decimal>(nullable: false),
                    total_objects_amount = table.Column<decimal>(nullable: false),
                    total_objects_count = table.Column<int>(nullable: false),
                    total_objects_limited_amount = table.Column<decimal>(nullable: false),
                    updated_at = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_track", x => x.id);
                    // Deleting a campaign cascades to its tracks, and from there to track_receipt
                    // and track_receiptitem. One campaign delete can therefore remove rows two
                    // levels down.
                    table.ForeignKey(
                        name: "fk_track_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Campaign_facetgroup is a link table with its own id rather than a composite key. No
            // unique index covers (campaign_id, facet_group_id), so the same pair can be stored
            // more than once.
            migrationBuilder.CreateTable(
                name: "campaign_facetgroup",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    campaign_id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    facet_group_id = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_campaign_facetgroup", x => x.id);
                    // Campaign_facetgroup rows are removed when their campaign is deleted.
                    table.ForeignKey(
                        name: "fk_campaign_facetgroup_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    // They are also removed when their facet group is deleted, so either side of
                    // the link can clear it.
                    table.ForeignKey(
                        name: "fk_campaign_facetgroup_facetgroup_facet_group_id",
                        column: x => x.facet_group_id,
                        principalTable: "facetgroup",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Facetgroup_facet links facet groups to facets in the same way. It also has no unique
            // constraint on the pair of foreign keys.
            migrationBuilder.CreateTable(
                name: "facetgroup_facet",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    facet_group_id = table.Column<Guid>(nullable: false),
                    facet_id = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_facetgroup_facet", x => x.id);
                    table.ForeignKey(
                        name: "fk_facetgroup_facet_facetgroup_facet_group_id",
                        column: x => x.facet_group_id,
                        principalTable: "facetgroup",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    // Unlike brand's Restrict rule, deleting a facet is never blocked by its group
                    // memberships. Those rows are simply cascaded away.
                    table.ForeignKey(
                        name: "fk_facetgroup_facet_facet_facet_id",
                        column: x => x.facet_id,
                        principalTable: "facet",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Track_receipt ties a receipt_id to a track. Only track_id is a foreign key, and
            // receipt_id is indexed further down but not constrained.
            migrationBuilder.CreateTable(
                name: "track_receipt",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    receipt_id = table.Column<Guid>(nullable: false),
                    track_id = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_track_receipt", x => x.id);
                    // Track_receipt rows are removed together with their track.
                    table.ForeignKey(
                        name: "fk_track_receipt_track_track_id",
                        column: x => x.track_id,
                        principalTable: "track",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Track_receiptitem records a receipt_item_id together with its receipt_id, track_id
            // and an integer position. As with track_receipt, only track_id is enforced as a
            // foreign key.
            migrationBuilder.CreateTable(
                name: "track_receiptitem",
                columns: table => new
                {
                    id = table.Column<Guid>(nullable: false),
                    created_at = table.Column<DateTime>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    position = table.Column<int>(nullable: false),
                    receipt_id = table.Column<Guid>(nullable: false),
                    receipt_item_id = table.Column<Guid>(nullable: false),
                    track_id = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("pk_track_receiptitem", x => x.id);
                    // Track_receiptitem rows are also cascaded from their track, so they are
                    // removed in the same delete as the track's track_receipt rows.
                    table.ForeignKey(
                        name: "fk_track_receiptitem_track_track_id",
                        column: x => x.track_id,
                        principalTable: "track",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The indexes come after all tables so that every table they name exists. PostgreSQL
            // does not index the referencing column of a foreign key by itself, so each foreign
            // key column gets an explicit index here.
            migrationBuilder.CreateIndex("ix_brand_manufacturer_id", "brand", "manufacturer_id");
            // Campaign code is indexed without unique, so two campaigns may share a code. Because
            // the column is char(100), stored values are space-padded to a hundred characters.
            migrationBuilder.CreateIndex("ix_campaign_code", "campaign", "code");
            // The start and end timestamps get separate single-column indexes, so filters on
            // either one alone can use an index.
            migrationBuilder.CreateIndex("ix_campaign_finished_at", "campaign", "finished_at");
            migrationBuilder.CreateIndex("ix_campaign_started_at", "campaign", "started_at");
            migrationBuilder.CreateIndex("ix_campaign_facetgroup_campaign_id", "campaign_facetgroup", "campaign_id");
            migrationBuilder.CreateIndex("ix_campaign_facetgroup_facet_group_id", "campaign_facetgroup", "facet_group_id");
            migrationBuilder.CreateIndex("ix_campaign_mechanics_campaign_id", "campaign_mechanics", "campaign_id");
            migrationBuilder.CreateIndex("ix_facet_brand_id", "facet", "brand_id");
            // This is the only unique index in the migration. It has no filter, so a facet with
            // deleted_at set still holds its name, and inserting another facet with that name
            // fails.
            migrationBuilder.CreateIndex("ix_facet_name", "facet", "name", unique: true);
            migrationBuilder.CreateIndex("ix_facetgroup_facet_facet_group_id", "facetgroup_facet", "facet_group_id");
            migrationBuilder.CreateIndex("ix_facetgroup_facet_facet_id", "facetgroup_facet", "facet_id");
            migrationBuilder.CreateIndex("ix_publisher_campaign_campaign_id", "publisher_campaign", "campaign_id");
            // Publisher_id has no foreign key, but this index lets lookups by publisher avoid a
            // full scan of publisher_campaign.
            migrationBuilder.CreateIndex("ix_publisher_campaign_publisher_id", "publisher_campaign", "publisher_id");
            migrationBuilder.CreateIndex("ix_track_campaign_id", "track", "campaign_id");
            migrationBuilder.CreateIndex("ix_track_publisher_id", "track", "publisher_id");
            // Receipt_id is indexed on track_receipt even though it references no table in this
            // schema.
            migrationBuilder.CreateIndex("ix_track_receipt_receipt_id", "track_receipt", "receipt_id");
            migrationBuilder.CreateIndex("ix_track_receipt_track_id", "track_receipt", "track_id");
            // On track_receiptitem, receipt_id and receipt_item_id each get their own index
            // instead of one composite index.
            migrationBuilder.CreateIndex("ix_track_receiptitem_receipt_id", "track_receiptitem", "receipt_id");
            migrationBuilder.CreateIndex("ix_track_receiptitem_receipt_item_id", "track_receiptitem", "receipt_item_id");
            // Like the two indexes above it, this one covers a single column, so a query filtering
            // on several of these columns uses them separately.
            migrationBuilder.CreateIndex("ix_track_receiptitem_track_id", "track_receiptitem", "track_id");
        }
    }
}
