/*
 * Moves the PostgreSQL schema behind CampaignDbContext forward by one step: it adds a nullable
 * array column except_for_inns to campaign and a new link table excepted_campaign_kktlist that
 * pairs campaign rows with kktlist rows. EF Core runs Up when the migration is applied and Down
 * when it is rolled back, each as an ordered list of schema operations. BuildTargetModel sends
 * nothing to the database; it describes the whole entity model as it stands once Up has run,
 * including the new ExceptedCampaignKktList entity and the Campaign.ExceptForInns property. Up
 * needs the campaign and kktlist tables, with their id columns, to exist already, because the new
 * foreign keys point at them.
 */
using System;
using Campaign.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// Binds the migration to CampaignDbContext, so it is picked up only when that context is
    /// migrated. The id string fixes its place in the ordered chain of migrations and is what EF
    /// records in its history table once applied, so it must not change after the migration has run
    /// against any database, or EF will treat it as a new, unapplied one.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190916083216_CampaignInnAndKktExceptions")]
    public class CampaignInnAndKktExceptions : Migration
    {
        /// <summary>
        /// Applies the change in three ordered steps: add the column, create the link table with
        /// its key and both foreign keys, then index it. The index has to come after CreateTable
        /// because it names a table that does not exist before that step; the column step is
        /// independent of the other two.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Npgsql maps string[] to a PostgreSQL text[] column by default. Existing campaign
            // rows get NULL here, not an empty array, so code reading ExceptForInns has to handle
            // null as well as an empty array.
            migrationBuilder.AddColumn<string[]>(
                name: "except_for_inns",
                table: "campaign",
                nullable: true);

            // Each row pairs one campaign with one kktlist. created_at is NOT NULL and has no
            // database default, so every insert has to carry a value. deleted_at is nullable,
            // which allows a row to be marked deleted without being removed.
            migrationBuilder.CreateTable(
                name: "excepted_campaign_kktlist",
                columns: table => new
                {
                    campaign_id = table.Column<Guid>(nullable: false),
                    kkt_list_id = table.Column<Guid>(nullable: false),
                    deleted_at = table.Column<DateTime>(nullable: true),
                    created_at = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Composite key on (campaign_id, kkt_list_id): a pair can be stored only once.
                    // A row whose deleted_at is set still holds its pair, so inserting the same
                    // pair again fails while that row exists. The key's index leads with
                    // campaign_id, so it serves lookups by campaign.
                    table.PrimaryKey("pk_excepted_campaign_kktlist", x => new { x.campaign_id, x.kkt_list_id });
                    // Cascade: deleting a campaign row in the database removes its exception rows
                    // along with it. Setting deleted_at on a campaign is an update, not a delete,
                    // so it triggers no cascade and the exception rows stay.
                    table.ForeignKey(
                        name: "fk_excepted_campaign_kktlist_campaign_campaign_id",
                        column: x => x.campaign_id,
                        principalTable: "campaign",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade on this side too: deleting a kktlist row removes every exception row
                    // that names it, so the delete goes through instead of being refused, and each
                    // campaign that excluded that list no longer does.
                    table.ForeignKey(
                        name: "fk_excepted_campaign_kktlist_kktlist_kkt_list_id",
                        column: x => x.kkt_list_id,
                        principalTable: "kktlist",
                        principalColumn: "id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Separate index on kkt_list_id because the primary-key index leads with campaign_id
            // and cannot serve filters on kkt_list_id alone, such as finding every campaign that
            // excludes one list, or the lookup PostgreSQL makes on this table when a kktlist row
            // is deleted and the cascade must find matching rows.
            migrationBuilder.CreateIndex(
                name: "ix_excepted_campaign_kktlist_kkt_list_id",
                table: "excepted_campaign_kktlist",
                column: "kkt_list_id");
        }

        /// <summary>
        /// Reverses Up. Dropping the table also drops its primary key, both foreign keys and the
        /// index, so they need no steps of their own. Every exception row and every value stored in
        /// except_for_inns is lost, and a later Up brings back only empty structures.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "excepted_campaign_kktlist");

            // Runs after the table drop only to mirror Up in reverse; neither step depends on the
            // other.
            migrationBuilder.DropColumn(
                name: "except_for_inns",
                table: "campaign");
        }

        /// <summary>
        /// Declares every entity's columns, keys and indexes first, then the relationships in a
        /// second pass over the same entities. EF reads this as the migration's target model; it
        /// issues no SQL, so editing it changes nothing in the database, and it has to agree with
        /// the schema the migration chain actually builds.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide settings for the Npgsql provider. The limit of 63 matches PostgreSQL,
            // which truncates longer identifiers; the longest name here,
            // ix_customer_campaign_publisher_id_publisher_customer_id, has 55 characters, so it is
            // kept as written. The serial strategy applies only to integer keys, and every key in
            // this model is a Guid, so no column here uses it.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Brand rows. For a Guid key marked ValueGeneratedOnAdd with no database default, EF
            // creates the value on the client when the property still holds Guid.Empty, so callers
            // may leave Id unset.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // citext compares text without regard to case, so together with the unique
                    // index ix_brand_name, "Milk" and "MILK" count as the same name and the second
                    // insert fails. The column type needs PostgreSQL's citext extension to be
                    // installed in the database.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    b.ToTable("brand");
                });

            // Campaign rows, the principal of most relationships declared further down. BrandId
            // and OwnerId are nullable, so a campaign can exist with no brand and no owner.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // Nullable 64-bit amounts, so a missing budget (null) and a budget of 0 are
                    // different states for any code that reads them.
                    b.Property<long?>("Budget")
                        .HasColumnName("budget");

                    b.Property<long?>("BudgetSpent")
                        .HasColumnName("budget_spent");

                    // Required, at most 100 characters, and unique through ix_campaign_code. It
                    // has no citext type, unlike Brand.Name, so uniqueness is case-sensitive:
                    // "abc" and "ABC" can both exist.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasMaxLength(10);

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    // The property that Up adds. It names no column type, so the provider's
                    // default array mapping applies; Images and Retailers spell out text[], and
                    // both routes end at the same PostgreSQL type.
                    b.Property<string[]>("ExceptForInns")
                        .HasColumnName("except_for_inns");

                    b.Property<DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    b.Property<string[]>("Images")
                        .HasColumnName("images")
                        .HasColumnType("text[]");

                    // Nullable bool with a database default of true and generation on add: when a
                    // new Campaign carries null here, EF leaves the column out of the INSERT and
                    // the database stores true, while an explicit false is sent and kept. This
                    // only affects inserts; an update can still write null.
                    b.Property<bool?>("IsAvailableForAll")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("is_available_for_all")
                        .HasDefaultValue(true);

                    // jsonb held as a plain string: EF passes the text through unchanged, and
                    // PostgreSQL rejects the write if the text is not valid JSON.
                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    // Mapped like ExceptForInns: a string[] with no explicit column type,
                    // nullable, so null and an empty array are both possible.
                    b.Property<string[]>("OnlyForInns")
                        .HasColumnName("only_for_inns");

                    b.Property<Guid?>("OwnerId")
                        .HasColumnName("owner_id");

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description");

                    b.Property<string>("ProductsTitle")
                        .HasColumnName("products_title");

                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    // Status and Type are stored as plain integers; the model sets no check on
                    // their range, so the database accepts any int.
                    b.Property<int>("Status")
                        .HasColumnName("status");

                    b.Property<int>("Type")
                        .HasColumnName("type");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    b.HasIndex("BrandId")
                        .HasName("ix_campaign_brand_id");

                    b.HasIndex("Code")
                        .IsUnique()
                        .HasName("ix_campaign_code");

                    // Non-unique B-tree indexes on FinishedAt here and StartedAt below, each
                    // serving range filters on that date on its own.
                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("OwnerId")
                        .HasName("ix_campaign_owner_id");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    b.ToTable("campaign");
                });

            // Links a campaign to a facet group through its own Guid key, not a composite one, and
            // no unique index covers the pair, so the same campaign and facet group can be linked
            // more than once.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<string>("Code")
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // Optional jsonb stored as a string, like MarkupTags; null is allowed.
                    b.Property<string>("FacetCriteria")
                        .HasColumnName("facet_criteria")
                        .HasColumnType("jsonb");

                    b.Property<Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    // The only UpdatedAt in this model with a database default. On insert, if the
                    // property still holds default(DateTime), EF omits it and PostgreSQL stores
                    // the current UTC time; any other value is written as given. The default plays
                    // no part in updates, so later changes to the row leave updated_at as the
                    // entity sets it.
                    b.Property<DateTime>("UpdatedAt")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("updated_at")
                        .HasDefaultValueSql("(now() at time zone 'utc')");

                    b.HasKey("Id")
                        .HasName("pk_campaign_facetgroup");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_facetgroup_campaign_id");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_campaign_facetgroup_facet_group_id");

                    b.ToTable("campaign_facetgroup");
                });

            // Same shape as ExceptedCampaignKktList: composite key of the two ids, an index on
            // KktListId, and a deleted_at column. This one feeds Campaign.OnlyForKktLists while
            // the excepted table feeds Campaign.ExceptForKktLists; no constraint ties the two
            // tables together, so one campaign and list pair may appear in both.
            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<Guid>("KktListId")
                        .HasColumnName("kkt_list_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_campaign_kktlist");

                    b.HasIndex("KktListId")
                        .HasName("ix_campaign_kktlist_kkt_list_id");

                    b.ToTable("campaign_kktlist");
                });

            // A campaign can own several mechanics rows. Class and Definition are required, and
            // Definition is jsonb text. DefinitionVersion and Version are plain ints with no
            // default and no concurrency setting in this model, so EF writes whatever the entity
            // holds.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<string>("Class")
                        .IsRequired()
                        .HasColumnName("class")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<string>("Definition")
                        .IsRequired()
                        .HasColumnName("definition")
                        .HasColumnType("jsonb");

                    b.Property<int>("DefinitionVersion")
                        .HasColumnName("definition_version");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("IsAccumulative")
                        .HasColumnName("is_accumulative");

                    b.Property<bool>("IsStepped")
                        .HasColumnName("is_stepped");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.Property<int>("Version")
                        .HasColumnName("version");

                    b.HasKey("Id")
                        .HasName("pk_campaign_mechanics");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_mechanics_campaign_id");

                    b.ToTable("campaign_mechanics");
                });

            modelBuilder.Entity("Campaign.Storage.CampaignOwner", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // Required but with no maximum length, so it maps to unbounded text; there is
                    // no index on it, so two owners can share a name.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign_owner");

                    b.ToTable("campaign_owner");
                });

            // Per-customer permission rows for a campaign. Several rows may exist for the same
            // campaign, since only Id is unique.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<int>("Permission")
                        .HasColumnName("permission");

                    b.Property<string>("PublisherCustomerId")
                        .IsRequired()
                        .HasColumnName("publisher_customer_id")
                        .HasMaxLength(100);

                    b.Property<Guid>("PublisherId")
                        .HasColumnName("publisher_id");

                    b.HasKey("Id")
                        .HasName("pk_customer_campaign");

                    b.HasIndex("CampaignId")
                        .HasName("ix_customer_campaign_campaign_id");

                    // Not unique, so nothing stops duplicate rows for the same publisher and
                    // customer. Because PublisherId is the leading column, this index also serves
                    // filters on PublisherId alone, but not on PublisherCustomerId alone.
                    b.HasIndex("PublisherId", "PublisherCustomerId")
                        .HasName("ix_customer_campaign_publisher_id_publisher_customer_id");

                    b.ToTable("customer_campaign");
                });

            // Entity for the table created in Up. Its column names, composite key name and index
            // name have to stay identical to the CreateTable and CreateIndex calls there, because
            // this description is what EF takes to be the schema after the migration.
            modelBuilder.Entity("Campaign.Storage.ExceptedCampaignKktList", b =>
                {
                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<Guid>("KktListId")
                        .HasColumnName("kkt_list_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_excepted_campaign_kktlist");

                    b.HasIndex("KktListId")
                        .HasName("ix_excepted_campaign_kktlist_kkt_list_id");

                    b.ToTable("excepted_campaign_kktlist");
                });

            // Keyed by Guid but unique on (Name, RetailerInn) through ix_facet_name_retailer_inn:
            // the same name may repeat under different retailer_inn values, never under one. Name
            // has no citext type, so "Milk" and "milk" under one retailer_inn are two distinct
            // rows.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode");

                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    b.Property<string>("BrandName")
                        .HasColumnName("brand_name")
                        .HasMaxLength(30);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid?>("FirstPublisherId")
                        .HasColumnName("first_publisher_id");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(256);

                    // tsvector column with a GIN index, the index kind PostgreSQL uses to speed
                    // full-text match queries with the @@ operator. It is an ordinary mapped
                    // column here, not marked as computed.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // When a new Facet has null Properties, EF omits the column on insert and the
                    // database stores an empty JSON object, so a row inserted through EF holds {}
                    // rather than NULL. The GIN index on this column serves jsonb containment and
                    // key-existence operators.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("properties")
                        .HasColumnType("jsonb")
                        .HasDefaultValueSql("jsonb('{}')");

                    // Required and at most 12 characters; it is the second half of the unique pair
                    // with Name.
                    b.Property<string>("RetailerInn")
                        .IsRequired()
                        .HasColumnName("retailer_inn")
                        .HasMaxLength(12);

                    b.Property<string>("RetailerName")
                        .HasColumnName("retailer_name")
                        .HasMaxLength(50);

                    // Each array element is a varchar(30), so PostgreSQL refuses any tag longer
                    // than 30 characters on write. The GIN index serves array operators such as @>
                    // and &&. This array is stored separately from the facet_tag link table.
                    b.Property<string[]>("Tags")
                        .HasColumnName("tags")
                        .HasColumnType("varchar(30)[]");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_facet");

                    b.HasIndex("BrandId")
                        .HasName("ix_facet_brand_id");

                    b.HasIndex("CreatedAt")
                        .HasName("ix_facet_created_at");

                    b.HasIndex("FirstPublisherId")
                        .HasName("ix_facet_first_publisher_id");

                    b.HasIndex("Name")
                        .HasName("ix_facet_name");

                    b.HasIndex("NameTsv")
                        .HasName("ix_facet_name_tsv")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("Properties")
                        .HasName("ix_facet_properties")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("RetailerName")
                        .HasName("ix_facet_retailer_name");

                    b.HasIndex("Tags")
                        .HasName("ix_facet_tags")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("UpdatedAt")
                        .HasName("ix_facet_updated_at");

                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // Named collections of facets. Name is required but not indexed or unique, so two
            // groups may share a name.
            modelBuilder.Entity("Campaign.Storage.FacetGroup", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_facetgroup");

                    b.ToTable("facetgroup");
                });

            // Like CampaignFacetGroup, it has its own Guid key and no unique index on the pair, so
            // a facet can be placed in the same group more than once.
            modelBuilder.Entity("Campaign.Storage.FacetGroupFacet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    b.Property<Guid>("FacetId")
                        .HasColumnName("facet_id");

                    b.HasKey("Id")
                        .HasName("pk_facetgroup_facet");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_facetgroup_facet_facet_group_id");

                    b.HasIndex("FacetId")
                        .HasName("ix_facetgroup_facet_facet_id");

                    b.ToTable("facetgroup_facet");
                });

            // Composite key (FacetId, TagId), so a tag is attached to a facet at most once. It has
            // no deleted_at column, unlike the other link tables here, so detaching a tag removes
            // the row.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    b.Property<Guid>("FacetId")
                        .HasColumnName("facet_id");

                    b.Property<Guid>("TagId")
                        .HasColumnName("tag_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.HasKey("FacetId", "TagId")
                        .HasName("pk_facet_tag");

                    b.HasIndex("TagId")
                        .HasName("ix_facet_tag_tag_id");

                    b.ToTable("facet_tag");
                });

            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid>("KktListId")
                        .HasColumnName("kkt_list_id");

                    // Required and at most 20 characters. Its index is not unique, so the same
                    // RegId can appear in several lists, or more than once in one.
                    b.Property<string>("RegId")
                        .IsRequired()
                        .HasColumnName("reg_id")
                        .HasMaxLength(20);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_kkt");

                    b.HasIndex("KktListId")
                        .HasName("ix_kkt_kkt_list_id");

                    b.HasIndex("RegId")
                        .HasName("ix_kkt_reg_id");

                    b.ToTable("kkt");
                });

            // Principal for three dependents declared later: Kkt, CampaignKktList and
            // ExceptedCampaignKktList, each linked by kkt_list_id with cascade delete.
            modelBuilder.Entity("Campaign.Storage.KktList", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_kktlist");

                    b.ToTable("kktlist");
                });

            // Its campaign and publisher indexes are separate and non-unique, so the same campaign
            // and publisher pair can be stored more than once.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid>("PublisherId")
                        .HasColumnName("publisher_id");

                    b.HasKey("Id")
                        .HasName("pk_publisher_campaign");

                    b.HasIndex("CampaignId")
                        .HasName("ix_publisher_campaign_campaign_id");

                    b.HasIndex("PublisherId")
                        .HasName("ix_publisher_campaign_publisher_id");

                    b.ToTable("publisher_campaign");
                });

            // Case-insensitive unique names through citext, as with Brand. Tags have no
            // deleted_at, so they cannot be marked deleted the way most entities here can.
            modelBuilder.Entity("Campaign.Storage.Tag", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.HasKey("Id")
                        .HasName("pk_tag");

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_tag_name");

                    b.ToTable("tag");
                });

            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // Decimal maps to PostgreSQL numeric, which keeps exact values.
                    b.Property<decimal>("AverageObjectsAmount")
                        .HasColumnName("average_objects_amount");

                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("IsActive")
                        .HasColumnName("is_active");

                    b.Property<string>("PublisherCustomerId")
                        .HasColumnName("publisher_customer_id");

                    b.Property<Guid>("PublisherId")
                        .HasColumnName("publisher_id");

                    b.Property<int>("ReceiptsCount")
                        .HasColumnName("receipts_count");

                    b.Property<int>("Stage")
                        .HasColumnName("stage");

                    b.Property<long>("TotalCashback")
                        .HasColumnName("total_cashback");

                    b.Property<long>("TotalObjectsAmount")
                        .HasColumnName("total_objects_amount");

                    // Stored as a single-precision float, unlike the 64-bit totals around it; a
                    // float holds every whole number only up to 16,777,216, so 16,777,217 is
                    // stored as 16,777,216.
                    b.Property<float>("TotalObjectsCount")
                        .HasColumnName("total_objects_count");

                    b.Property<long>("TotalObjectsLimitedAmount")
                        .HasColumnName("total_objects_limited_amount");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_track");

                    b.HasIndex("CampaignId")
                        .HasName("ix_track_campaign_id");

                    b.HasIndex("PublisherId")
                        .HasName("ix_track_publisher_id");

                    b.ToTable("track");
                });

            // ReceiptId is indexed but has no relationship in this model, so the database does not
            // check that it refers to any row; only TrackId is enforced, through the foreign key
            // declared further down.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<Guid?>("CreatedByRequestId")
                        .HasColumnName("created_by_request_id");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid>("ReceiptId")
                        .HasColumnName("receipt_id");

                    b.Property<Guid>("TrackId")
                        .HasColumnName("track_id");

                    b.HasKey("Id")
                        .HasName("pk_track_receipt");

                    b.HasIndex("ReceiptId")
                        .HasName("ix_track_receipt_receipt_id");

                    b.HasIndex("TrackId")
                        .HasName("ix_track_receipt_track_id");

                    b.ToTable("track_receipt");
                });

            // Like TrackReceipt, but per receipt item; ReceiptId and ReceiptItemId are indexed
            // without foreign keys, and Position is a plain int with no uniqueness rule.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<Guid?>("CreatedByRequestId")
                        .HasColumnName("created_by_request_id");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<int>("Position")
                        .HasColumnName("position");

                    b.Property<Guid>("ReceiptId")
                        .HasColumnName("receipt_id");

                    b.Property<Guid>("ReceiptItemId")
                        .HasColumnName("receipt_item_id");

                    b.Property<Guid>("TrackId")
                        .HasColumnName("track_id");

                    b.HasKey("Id")
                        .HasName("pk_track_receiptitem");

                    b.HasIndex("ReceiptId")
                        .HasName("ix_track_receiptitem_receipt_id");

                    b.HasIndex("ReceiptItemId")
                        .HasName("ix_track_receiptitem_receipt_item_id");

                    b.HasIndex("TrackId")
                        .HasName("ix_track_receiptitem_track_id");

                    b.ToTable("track_receiptitem");
                });

            // Relationships are declared here, in a second pass, after every entity's properties
            // and keys. Both links are optional because BrandId and OwnerId are nullable, and
            // neither names a delete behavior, unlike the cascading links below. Brand has no
            // inverse collection; on the owner side it is Campaigns.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany()
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_campaign_brand_brand_id");

                    b.HasOne("Campaign.Storage.CampaignOwner", "Owner")
                        .WithMany("Campaigns")
                        .HasForeignKey("OwnerId")
                        .HasConstraintName("fk_campaign_campaign_owner_owner_id");
                });

            // Cascades from both sides: deleting a campaign or a facet group removes the link rows
            // that point at it.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignFacetGroups")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_facetgroup_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Campaign.Storage.FacetGroup", "FacetGroup")
                        .WithMany("CampaignFacetGroups")
                        .HasForeignKey("FacetGroupId")
                        .HasConstraintName("fk_campaign_facetgroup_facetgroup_facet_group_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // KktList.Campaigns is the inverse of this link, and Campaign.OnlyForKktLists the
            // other.
            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("OnlyForKktLists")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_kktlist_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Campaigns")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_campaign_kktlist_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_customer_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Matches the two foreign keys created in Up. The campaign side has the inverse
            // collection ExceptForKktLists. The kktlist side is WithMany() with no name, so a
            // KktList exposes no collection of the campaigns that exclude it, and such lookups go
            // through this entity, where the kkt_list_id index helps.
            modelBuilder.Entity("Campaign.Storage.ExceptedCampaignKktList", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("ExceptForKktLists")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany()
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Optional, with no delete behavior set; Brand.Facets is the inverse.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            modelBuilder.Entity("Campaign.Storage.FacetGroupFacet", b =>
                {
                    b.HasOne("Campaign.Storage.FacetGroup", "FacetGroup")
                        .WithMany("FacetGroupFacets")
                        .HasForeignKey("FacetGroupId")
                        .HasConstraintName("fk_facetgroup_facet_facetgroup_facet_group_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Campaign.Storage.Facet", "Facet")
                        .WithMany("FacetGroupFacets")
                        .HasForeignKey("FacetId")
                        .HasConstraintName("fk_facetgroup_facet_facet_facet_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // No navigation name on the FacetTag side, so a FacetTag can reach its Facet only
            // through FacetId; Facet.FacetTags is the inverse. Tag has no inverse collection.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    b.HasOne("Campaign.Storage.Facet")
                        .WithMany("FacetTags")
                        .HasForeignKey("FacetId")
                        .HasConstraintName("fk_facet_tag_facet_facet_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("Campaign.Storage.Tag", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .HasConstraintName("fk_facet_tag_tag_tag_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting one kktlist row removes its kkt rows here as well as its campaign_kktlist
            // and excepted_campaign_kktlist rows.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Kkts")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_kkt_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascades chain through Track: deleting one campaign with 2 tracks, each holding 3
            // track_receipt and 5 track_receiptitem rows, removes 2 + 6 + 10 = 18 rows on those
            // levels, on top of the campaign's other dependents.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Last link in the chain: a track's receipt items are removed with the track.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceiptItems")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receiptitem_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
