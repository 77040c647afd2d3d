/*
 * Adds a partial index on the track table over campaign_id and publisher_customer_id that holds
 * only rows whose deleted_at is null, and drops it again on rollback. Up and Down are a pair: both
 * name the same index on the same table, so Down removes exactly what Up created. BuildTargetModel
 * records the entire entity model for CampaignDbContext as it stands once Up has run. That covers
 * every table, column type, default, key, index and foreign key. EF Core compares against this
 * model when working out later schema changes, so it has to agree with what Up leaves in the
 * database, including the new filtered index declared on Track.
 */
using Campaign.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// Binds the migration to CampaignDbContext, so it is listed and applied only for that context.
    /// The Migration id string fixes its place in the ordered sequence of migrations. The same
    /// string is written to the migrations history table once the migration runs. If it were
    /// changed after being applied, EF would treat the migration as not yet applied and try to
    /// create the index a second time.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20200824162234_AddAdditionalTrackIndicies")]
    public class AddAdditionalTrackIndicies : Migration
    {
        /// <summary>
        /// Creates a non-unique B-tree index. The filter becomes the WHERE clause of a PostgreSQL
        /// partial index, so only rows with deleted_at IS NULL get entries and soft-deleted tracks
        /// take no space in it. The planner can use the index only when a query's own conditions
        /// imply deleted_at IS NULL. A lookup by campaign and customer that leaves that condition
        /// out cannot use this index. Because the index is not unique, two live tracks with the
        /// same pair are both accepted.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Column order matters here. With campaign_id leading, the index can serve a filter on
            // campaign_id alone or on both columns. It does not help a filter on
            // publisher_customer_id alone. Rows whose publisher_customer_id is null are still
            // stored, since PostgreSQL B-tree indexes keep nulls.
            migrationBuilder.CreateIndex(
                name: "ix_track_campaign_id_publisher_customer_id",
                table: "track",
                columns: new[] { "campaign_id", "publisher_customer_id" },
                filter: "deleted_at IS NULL");
        }

        /// <summary>
        /// Reverts Up by dropping the index by name; no table rows are touched. The name and table
        /// given here must stay identical to those in Up, because DropIndex looks the index up by
        /// that name. Any mismatch would make the rollback fail on a missing index.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the index named here is removed. ix_track_campaign_id and the other track
            // indexes stay in place.
            migrationBuilder.DropIndex(
                name: "ix_track_campaign_id_publisher_customer_id",
                table: "track");
        }

        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Model-wide settings. IdentityByDefaultColumn would turn integer keys into identity
            // columns. Every key in this model is a uuid or a pair of uuids, though, so it applies
            // to none of them. MaxIdentifierLength 63 is the PostgreSQL limit on identifier
            // length; longer constraint or index names are cut to fit, as the track period
            // constraint on customer_campaign shows.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn)
                .HasAnnotation("ProductVersion", "3.1.3")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // acceptgroup follows the layout shared by most tables below. It has a uuid key,
            // created_at and updated_at stamps, and a nullable deleted_at that stays null while
            // the row is live. Apart from the key, its only index is on created_at, which supports
            // range filters and ordering by creation time.
            modelBuilder.Entity("Campaign.Storage.AcceptGroup", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key makes EF Core create a new Guid when an
                    // entity with an empty Id is added. The column has no database default, so
                    // rows inserted outside EF must supply the id themselves.
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    // CreatedAt and UpdatedAt are non-nullable timestamp without time zone columns
                    // with no database default. Whatever saves the row must set them. An unset
                    // DateTime is written as DateTime.MinValue, and the stored value carries no
                    // offset or zone.
                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    // A nullable DeletedAt maps to a nullable column. Null means the group is
                    // live, and a value marks it as soft-deleted while the row stays in the table.
                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasColumnType("text");

                    // A long maps to a non-null bigint with no default, so a count that is never
                    // set is stored as 0.
                    b.Property<long>("SimultaneousAcceptsCount")
                        .HasColumnName("simultaneous_accepts_count")
                        .HasColumnType("bigint");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_acceptgroup");

                    b.HasIndex("CreatedAt")
                        .HasName("ix_acceptgroup_created_at");

                    b.ToTable("acceptgroup");
                });

            // Links two accept groups through first_group_id and second_group_id. Each column has
            // its own index, so lookups starting from either group can use an index. The foreign
            // keys to acceptgroup are declared in the relationship block further down. No unique
            // index covers the two columns, so the same pair, or the pair in reverse order, can be
            // stored more than once.
            modelBuilder.Entity("Campaign.Storage.AcceptGroupProhibition", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid>("FirstGroupId")
                        .HasColumnName("first_group_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("SecondGroupId")
                        .HasColumnName("second_group_id")
                        .HasColumnType("uuid");

                    b.HasKey("Id")
                        .HasName("pk_acceptgroup_prohibition");

                    b.HasIndex("FirstGroupId")
                        .HasName("ix_acceptgroup_prohibition_first_group_id");

                    b.HasIndex("SecondGroupId")
                        .HasName("ix_acceptgroup_prohibition_second_group_id");

                    b.ToTable("acceptgroup_prohibition");
                });

            // Brand names use citext, so the unique ix_brand_name compares without regard to case:
            // with "Blue" stored, inserting "BLUE" violates the index. The index has no filter, so
            // a brand with deleted_at set still holds its name against new rows.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    // HasMaxLength(100) exists only in the model. The column type is citext, which
                    // carries no length bound of its own, so the database itself accepts longer
                    // names.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    b.ToTable("brand");
                });

            // campaign is the hub that most link tables and track rows point to through
            // campaign_id. Its columns mix scalar values, PostgreSQL arrays and jsonb documents.
            // brand_id and owner_id are nullable, so a campaign can exist without a brand or an
            // owner.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    // int[] and string[] map straight to PostgreSQL integer[] and text[] columns.
                    // A null array and an empty array are distinct values in the database.
                    b.Property<int[]>("AdditionalValidators")
                        .HasColumnName("additional_validators")
                        .HasColumnType("integer[]");

                    b.Property<System.Guid?>("BrandId")
                        .HasColumnName("brand_id")
                        .HasColumnType("uuid");

                    // Budget and BudgetSpent are nullable bigint, so null and 0 are different
                    // stored states.
                    b.Property<long?>("Budget")
                        .HasColumnName("budget")
                        .HasColumnType("bigint");

                    b.Property<long?>("BudgetSpent")
                        .HasColumnName("budget_spent")
                        .HasColumnType("bigint");

                    // Code is required and limited to 100 characters by character varying(100), so
                    // a longer value is rejected by the database. Its unique index
                    // ix_campaign_code is case-sensitive because the type is not citext: "SUMMER"
                    // and "summer" can both exist.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasColumnType("character varying(10)")
                        .HasMaxLength(10);

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Description")
                        .HasColumnName("description")
                        .HasColumnType("text");

                    // ExceptForInns and OnlyForInns are separate nullable text arrays. They are
                    // not indexed, so filtering campaigns by their contents scans the table.
                    b.Property<string[]>("ExceptForInns")
                        .HasColumnName("except_for_inns")
                        .HasColumnType("text[]");

                    // FinishedAt and StartedAt are non-nullable and each has its own index, so
                    // range filters on either bound can use an index. An unset value is stored as
                    // DateTime.MinValue.
                    b.Property<System.DateTime>("FinishedAt")
                        .HasColumnName("finished_at")
                        .HasColumnType("timestamp without time zone");

                    // jsonb columns are mapped as plain strings. EF passes the text through
                    // unchanged, and PostgreSQL rejects any value that is not valid JSON when it
                    // is written.
                    b.Property<string>("Images")
                        .HasColumnName("images")
                        .HasColumnType("jsonb");

                    b.Property<string>("ImagesOld")
                        .HasColumnName("images_old")
                        .HasColumnType("jsonb");

                    // With HasDefaultValue(true) and ValueGeneratedOnAdd, EF leaves the column out
                    // of the INSERT when the property holds its CLR default, null. The database
                    // then stores true. For example, a campaign added with IsAvailableForAll unset
                    // reads back as true, not null.
                    b.Property<bool?>("IsAvailableForAll")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("is_available_for_all")
                        .HasColumnType("boolean")
                        .HasDefaultValue(true);

                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    b.Property<string>("MechanicsSwitchDefinition")
                        .HasColumnName("mechanics_switch_definition")
                        .HasColumnType("text");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    // The same rule applies to a non-nullable int. If ObjectType is left at 0, EF
                    // omits it from the INSERT and the database writes 2. So 0 can only be stored
                    // by an explicit update after the insert.
                    b.Property<int>("ObjectType")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("object_type")
                        .HasColumnType("integer")
                        .HasDefaultValue(2);

                    b.Property<string[]>("OnlyForInns")
                        .HasColumnName("only_for_inns")
                        .HasColumnType("text[]");

                    b.Property<System.Guid?>("OwnerId")
                        .HasColumnName("owner_id")
                        .HasColumnType("uuid");

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description")
                        .HasColumnType("text");

                    b.Property<string>("ProductsTitle")
                        .HasColumnName("products_title")
                        .HasColumnType("text");

                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<System.DateTime>("StartedAt")
                        .HasColumnName("started_at")
                        .HasColumnType("timestamp without time zone");

                    // Status and Type are plain integers with no default, so an unset value is
                    // stored as 0.
                    b.Property<int>("Status")
                        .HasColumnName("status")
                        .HasColumnType("integer");

                    b.Property<string>("SwitchPeriod")
                        .HasColumnName("switch_period")
                        .HasColumnType("text");

                    // TaxationTypes is required and defaults to an empty integer array through raw
                    // SQL. A new campaign that leaves it unset gets an empty array rather than
                    // null.
                    b.Property<int[]>("TaxationTypes")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("taxation_types")
                        .HasColumnType("integer[]")
                        .HasDefaultValueSql("array[]::integer[]");

                    b.Property<int>("Type")
                        .HasColumnName("type")
                        .HasColumnType("integer");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    b.HasIndex("BrandId")
                        .HasName("ix_campaign_brand_id");

                    // Unique over every row, soft-deleted ones included. A deleted campaign's code
                    // therefore cannot be reused by a new campaign.
                    b.HasIndex("Code")
                        .IsUnique()
                        .HasName("ix_campaign_code");

                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("OwnerId")
                        .HasName("ix_campaign_owner_id");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    b.ToTable("campaign");
                });

            // campaign_acceptgroup has its own uuid key instead of a composite key. Nothing at the
            // key level stops the same campaign and group being linked twice. The two
            // single-column indexes support lookups from either side.
            modelBuilder.Entity("Campaign.Storage.CampaignAcceptGroup", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("AcceptGroupId")
                        .HasColumnName("accept_group_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_campaign_acceptgroup");

                    b.HasIndex("AcceptGroupId")
                        .HasName("ix_campaign_acceptgroup_accept_group_id");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_acceptgroup_campaign_id");

                    b.ToTable("campaign_acceptgroup");
                });

            // The key is the pair (campaign_id, campaign_tag_id), so each tag can be attached to a
            // campaign at most once. That key's index already leads with campaign_id. The separate
            // index on campaign_tag_id covers lookups by tag alone, which the composite key cannot
            // serve. With no deleted_at, a link is removed only by deleting its row.
            modelBuilder.Entity("Campaign.Storage.CampaignCampaignTag", b =>
                {
                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("CampaignTagId")
                        .HasColumnName("campaign_tag_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("CampaignId", "CampaignTagId")
                        .HasName("pk_campaign_campaign_tag");

                    b.HasIndex("CampaignTagId")
                        .HasName("ix_campaign_campaign_tag_campaign_tag_id");

                    b.ToTable("campaign_campaign_tag");
                });

            // Links a campaign to a facet group and adds a code and facet_criteria jsonb per link.
            // There is no unique index over campaign_id and facet_group_id, so one pair can have
            // several rows.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<string>("Code")
                        .HasColumnName("code")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("FacetCriteria")
                        .HasColumnName("facet_criteria")
                        .HasColumnType("jsonb");

                    b.Property<System.Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id")
                        .HasColumnType("uuid");

                    // Unlike other tables, updated_at has a database default: now() at time zone
                    // 'utc' yields the current UTC time with no zone attached. EF omits the column
                    // on insert while the DateTime still holds its default value, so new rows get
                    // the server's UTC time. Updates do not touch this default.
                    b.Property<System.DateTime>("UpdatedAt")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone")
                        .HasDefaultValueSql("(now() at time zone 'utc')");

                    b.HasKey("Id")
                        .HasName("pk_campaign_facetgroup");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_facetgroup_campaign_id");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_campaign_facetgroup_facet_group_id");

                    b.ToTable("campaign_facetgroup");
                });

            // The composite key (campaign_id, kkt_list_id) sits beside a deleted_at column. A
            // soft-deleted link still occupies the key, so adding the same pair again must clear
            // deleted_at on the existing row; inserting a new one would violate
            // pk_campaign_kktlist.
            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("KktListId")
                        .HasColumnName("kkt_list_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_campaign_kktlist");

                    b.HasIndex("KktListId")
                        .HasName("ix_campaign_kktlist_kkt_list_id");

                    b.ToTable("campaign_kktlist");
                });

            // Holds named mechanics per campaign. The unique index on (campaign_id, code) lets the
            // code "base" appear in two different campaigns but only once within one campaign. The
            // index has no filter, so soft-deleted mechanics still count toward that rule.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<string>("Class")
                        .IsRequired()
                        .HasColumnName("class")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    // Definition is a required jsonb string, with DefinitionVersion and Version as
                    // plain integers beside it. None of these columns is indexed or has a default,
                    // so unset integers are stored as 0.
                    b.Property<string>("Definition")
                        .IsRequired()
                        .HasColumnName("definition")
                        .HasColumnType("jsonb");

                    b.Property<int>("DefinitionVersion")
                        .HasColumnName("definition_version")
                        .HasColumnType("integer");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    // These three flags are non-nullable booleans with no default, so an unset
                    // flag is stored as false.
                    b.Property<bool>("IsAccumulative")
                        .HasColumnName("is_accumulative")
                        .HasColumnType("boolean");

                    b.Property<bool>("IsDefault")
                        .HasColumnName("is_default")
                        .HasColumnType("boolean");

                    b.Property<bool>("IsStepped")
                        .HasColumnName("is_stepped")
                        .HasColumnType("boolean");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<int>("Version")
                        .HasColumnName("version")
                        .HasColumnType("integer");

                    b.HasKey("Id")
                        .HasName("pk_campaign_mechanics");

                    b.HasIndex("CampaignId", "Code")
                        .IsUnique()
                        .HasName("ix_campaign_mechanics_campaign_id_code");

                    b.ToTable("campaign_mechanics");
                });

            // Owners have a required name with no unique index. Two owners may share a name, and
            // lookups by name scan the table.
            modelBuilder.Entity("Campaign.Storage.CampaignOwner", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("text");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_campaign_owner");

                    b.ToTable("campaign_owner");
                });

            // Tags for campaigns: citext names with a unique index make "Promo" and "promo" the
            // same tag. There is no deleted_at or updated_at, so a tag is either present or
            // removed.
            modelBuilder.Entity("Campaign.Storage.CampaignTag", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.HasKey("Id")
                        .HasName("pk_campaign_tag");

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_campaign_tag_name");

                    b.ToTable("campaign_tag");
                });

            // A track period row carries only its campaign and timestamps. Tracks and
            // customer_campaign rows refer to it through optional foreign keys declared further
            // down.
            modelBuilder.Entity("Campaign.Storage.CampaignTrackPeriod", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_campaign_track_period");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_track_period_campaign_id");

                    b.HasIndex("CreatedAt")
                        .HasName("ix_campaign_track_period_created_at");

                    b.ToTable("campaign_track_period");
                });

            // customer_campaign ties a publisher's customer to a campaign. Optional links point to
            // a mechanics row and a track period. The indexes cover each foreign key, created_at,
            // and the publisher-and-customer pair.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid?>("CampaignMechanicsId")
                        .HasColumnName("campaign_mechanics_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid?>("CampaignTrackPeriodId")
                        .HasColumnName("campaign_track_period_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<int?>("Permission")
                        .HasColumnName("permission")
                        .HasColumnType("integer");

                    // publisher_customer_id is required and capped at 100 characters here. In the
                    // track table the same-named column is nullable text without a length, so
                    // values are not constrained alike in the two tables.
                    b.Property<string>("PublisherCustomerId")
                        .IsRequired()
                        .HasColumnName("publisher_customer_id")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    b.Property<System.Guid>("PublisherId")
                        .HasColumnName("publisher_id")
                        .HasColumnType("uuid");

                    b.HasKey("Id")
                        .HasName("pk_customer_campaign");

                    b.HasIndex("CampaignId")
                        .HasName("ix_customer_campaign_campaign_id");

                    b.HasIndex("CampaignMechanicsId")
                        .HasName("ix_customer_campaign_campaign_mechanics_id");

                    b.HasIndex("CampaignTrackPeriodId")
                        .HasName("ix_customer_campaign_campaign_track_period_id");

                    b.HasIndex("CreatedAt")
                        .HasName("ix_customer_campaign_created_at");

                    // The index leads with publisher_id, so it serves lookups by publisher alone
                    // or by publisher and customer together, but not by customer alone. It is not
                    // unique, so one customer can have several rows under one publisher.
                    b.HasIndex("PublisherId", "PublisherCustomerId")
                        .HasName("ix_customer_campaign_publisher_id_publisher_customer_id");

                    b.ToTable("customer_campaign");
                });

            // Same shape as campaign_kktlist, with a composite key and soft-delete column, but its
            // rows list kkt lists a campaign excludes. The two tables are independent, so one list
            // can appear in both for the same campaign.
            modelBuilder.Entity("Campaign.Storage.ExceptedCampaignKktList", b =>
                {
                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("KktListId")
                        .HasColumnName("kkt_list_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_excepted_campaign_kktlist");

                    b.HasIndex("KktListId")
                        .HasName("ix_excepted_campaign_kktlist_kkt_list_id");

                    b.ToTable("excepted_campaign_kktlist");
                });

            // facet rows describe items tied to a retailer_inn, with optional brand and publisher
            // links. They carry several specialised indexes for text, JSON and array search.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode")
                        .HasColumnType("text");

                    b.Property<System.Guid?>("BrandId")
                        .HasColumnName("brand_id")
                        .HasColumnType("uuid");

                    // The length caps differ per column: brand_name 30, name 256, retailer_inn 12,
                    // retailer_name 50, retailer_plu 32. A value over its cap is rejected by the
                    // varchar column.
                    b.Property<string>("BrandName")
                        .HasColumnName("brand_name")
                        .HasColumnType("character varying(30)")
                        .HasMaxLength(30);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid?>("FirstPublisherId")
                        .HasColumnName("first_publisher_id")
                        .HasColumnType("uuid");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("character varying(256)")
                        .HasMaxLength(256);

                    // name_tsv is a PostgreSQL tsvector for full-text search. Its gin index,
                    // ix_facet_name_tsv, lets @@ text-search queries avoid a full scan.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv")
                        .HasColumnType("tsvector");

                    // Properties defaults to an empty JSON object through jsonb('{}'). A facet
                    // added with Properties left null is stored as {}, not null. The gin index
                    // ix_facet_properties supports jsonb containment and key-existence operators
                    // such as @>.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("properties")
                        .HasColumnType("jsonb")
                        .HasDefaultValueSql("jsonb('{}')");

                    b.Property<string>("RetailerInn")
                        .IsRequired()
                        .HasColumnName("retailer_inn")
                        .HasColumnType("character varying(12)")
                        .HasMaxLength(12);

                    b.Property<string>("RetailerName")
                        .HasColumnName("retailer_name")
                        .HasColumnType("character varying(50)")
                        .HasMaxLength(50);

                    b.Property<string>("RetailerPlu")
                        .HasColumnName("retailer_plu")
                        .HasColumnType("character varying(32)")
                        .HasMaxLength(32);

                    // Each element of tags is limited to 30 characters by varchar(30)[]. The gin
                    // index ix_facet_tags serves array operators such as @> (contains) and &&
                    // (overlaps).
                    b.Property<string[]>("Tags")
                        .HasColumnName("tags")
                        .HasColumnType("varchar(30)[]");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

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

                    // Unique over the pair, so one name can repeat across retailers but only once
                    // per retailer_inn. As with other unfiltered unique indexes, soft-deleted
                    // facets still take part.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // Facet groups have a required name, capped at 100 characters, but it is not unique.
            // Facets join groups through facetgroup_facet and campaigns join them through
            // campaign_facetgroup.
            modelBuilder.Entity("Campaign.Storage.FacetGroup", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Description")
                        .HasColumnName("description")
                        .HasColumnType("text");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_facetgroup");

                    b.ToTable("facetgroup");
                });

            // Links a facet group to a facet under its own uuid key. Without a unique index over
            // the pair, the same facet can be linked to a group more than once.
            modelBuilder.Entity("Campaign.Storage.FacetGroupFacet", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("FacetId")
                        .HasColumnName("facet_id")
                        .HasColumnType("uuid");

                    b.HasKey("Id")
                        .HasName("pk_facetgroup_facet");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_facetgroup_facet_facet_group_id");

                    b.HasIndex("FacetId")
                        .HasName("ix_facetgroup_facet_facet_id");

                    b.ToTable("facetgroup_facet");
                });

            // Composite key (facet_id, tag_id) with no soft delete, so each tag is attached to a
            // facet at most once. The extra index on tag_id serves lookups by tag.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    b.Property<System.Guid>("FacetId")
                        .HasColumnName("facet_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("TagId")
                        .HasColumnName("tag_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("FacetId", "TagId")
                        .HasName("pk_facet_tag");

                    b.HasIndex("TagId")
                        .HasName("ix_facet_tag_tag_id");

                    b.ToTable("facet_tag");
                });

            // Each kkt row belongs to one kkt list. reg_id is required, capped at 20 characters
            // and indexed, but not unique, so the same reg_id can appear in several lists.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid>("KktListId")
                        .HasColumnName("kkt_list_id")
                        .HasColumnType("uuid");

                    b.Property<string>("RegId")
                        .IsRequired()
                        .HasColumnName("reg_id")
                        .HasColumnType("character varying(20)")
                        .HasMaxLength(20);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_kkt");

                    b.HasIndex("KktListId")
                        .HasName("ix_kkt_kkt_list_id");

                    b.HasIndex("RegId")
                        .HasName("ix_kkt_reg_id");

                    b.ToTable("kkt");
                });

            // A named list grouping kkt rows. Campaigns refer to lists through campaign_kktlist
            // and excepted_campaign_kktlist.
            modelBuilder.Entity("Campaign.Storage.KktList", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("character varying(100)")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_kktlist");

                    b.ToTable("kktlist");
                });

            // Links a publisher to a campaign. publisher_id is only a column with an index; no
            // relationship for it is declared in this model. Nothing at the database level stops
            // the same pair being linked twice.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid>("PublisherId")
                        .HasColumnName("publisher_id")
                        .HasColumnType("uuid");

                    b.HasKey("Id")
                        .HasName("pk_publisher_campaign");

                    b.HasIndex("CampaignId")
                        .HasName("ix_publisher_campaign_campaign_id");

                    b.HasIndex("PublisherId")
                        .HasName("ix_publisher_campaign_publisher_id");

                    b.ToTable("publisher_campaign");
                });

            // Facet tags: citext name with a unique index, so names are compared without regard to
            // case. This table is separate from campaign_tag, so the same name can exist in both.
            modelBuilder.Entity("Campaign.Storage.Tag", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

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

            // track holds running totals per campaign and publisher customer, with optional links
            // to mechanics and a track period. Its receipts and receipt items cascade from it.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    // numeric without precision or scale stores a decimal exactly, with no fixed
                    // bound on digits.
                    b.Property<decimal>("AverageObjectsAmount")
                        .HasColumnName("average_objects_amount")
                        .HasColumnType("numeric");

                    b.Property<decimal>("AverageRewardObjectsAmount")
                        .HasColumnName("average_reward_objects_amount")
                        .HasColumnType("numeric");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid?>("CampaignMechanicsId")
                        .HasColumnName("campaign_mechanics_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid?>("CampaignTrackPeriodId")
                        .HasColumnName("campaign_track_period_id")
                        .HasColumnType("uuid");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<bool>("IsActive")
                        .HasColumnName("is_active")
                        .HasColumnType("boolean");

                    // Nullable text with no length cap. This is the second column of the filtered
                    // index that Up adds.
                    b.Property<string>("PublisherCustomerId")
                        .HasColumnName("publisher_customer_id")
                        .HasColumnType("text");

                    b.Property<System.Guid>("PublisherId")
                        .HasColumnName("publisher_id")
                        .HasColumnType("uuid");

                    b.Property<int>("ReceiptsCount")
                        .HasColumnName("receipts_count")
                        .HasColumnType("integer");

                    b.Property<long>("RewardObjectsAmount")
                        .HasColumnName("reward_objects_amount")
                        .HasColumnType("bigint");

                    // float maps to real, which holds about 6 to 7 significant decimal digits. For
                    // example, 16777217 cannot be stored exactly and reads back as 16777216. The
                    // bigint amount columns beside it keep exact integers.
                    b.Property<float>("RewardObjectsCount")
                        .HasColumnName("reward_objects_count")
                        .HasColumnType("real");

                    b.Property<long>("RewardObjectsLimitedAmount")
                        .HasColumnName("reward_objects_limited_amount")
                        .HasColumnType("bigint");

                    b.Property<int>("Stage")
                        .HasColumnName("stage")
                        .HasColumnType("integer");

                    b.Property<long>("TotalCashback")
                        .HasColumnName("total_cashback")
                        .HasColumnType("bigint");

                    b.Property<long>("TotalObjectsAmount")
                        .HasColumnName("total_objects_amount")
                        .HasColumnType("bigint");

                    b.Property<float>("TotalObjectsCount")
                        .HasColumnName("total_objects_count")
                        .HasColumnType("real");

                    b.Property<long>("TotalObjectsLimitedAmount")
                        .HasColumnName("total_objects_limited_amount")
                        .HasColumnType("bigint");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at")
                        .HasColumnType("timestamp without time zone");

                    b.HasKey("Id")
                        .HasName("pk_track");

                    b.HasIndex("CampaignId")
                        .HasName("ix_track_campaign_id");

                    b.HasIndex("CampaignMechanicsId")
                        .HasName("ix_track_campaign_mechanics_id");

                    b.HasIndex("CampaignTrackPeriodId")
                        .HasName("ix_track_campaign_track_period_id");

                    b.HasIndex("PublisherId")
                        .HasName("ix_track_publisher_id");

                    // Mirrors the index that Up creates, with the same name, columns and filter
                    // text. Keeping them identical means the next model comparison sees no
                    // difference for this index.
                    b.HasIndex("CampaignId", "PublisherCustomerId")
                        .HasName("ix_track_campaign_id_publisher_customer_id")
                        .HasFilter("deleted_at IS NULL");

                    b.ToTable("track");
                });

            // track_receipt rows belong to a track through track_id. receipt_id is indexed, but no
            // relationship is declared for it here, so the database does not check it against
            // another table in this model. promo_id and created_by_request_id are nullable and not
            // indexed.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback")
                        .HasColumnType("bigint");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid?>("CreatedByRequestId")
                        .HasColumnName("created_by_request_id")
                        .HasColumnType("uuid");

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasColumnType("character varying(10)")
                        .HasMaxLength(10);

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid?>("PromoId")
                        .HasColumnName("promo_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("ReceiptId")
                        .HasColumnName("receipt_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("TrackId")
                        .HasColumnName("track_id")
                        .HasColumnType("uuid");

                    b.HasKey("Id")
                        .HasName("pk_track_receipt");

                    b.HasIndex("ReceiptId")
                        .HasName("ix_track_receipt_receipt_id");

                    b.HasIndex("TrackId")
                        .HasName("ix_track_receipt_track_id");

                    b.ToTable("track_receipt");
                });

            // Receipt items repeat the receipt-level columns and add receipt_item_id and position.
            // They are indexed by receipt, receipt item and track, and cascade from track in the
            // same way as track_receipt.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id")
                        .HasColumnType("uuid");

                    b.Property<string>("CampaignProductCode")
                        .HasColumnName("campaign_product_code")
                        .HasColumnType("text");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback")
                        .HasColumnType("bigint");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<System.Guid?>("CreatedByRequestId")
                        .HasColumnName("created_by_request_id")
                        .HasColumnType("uuid");

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasColumnType("character varying(10)")
                        .HasMaxLength(10);

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at")
                        .HasColumnType("timestamp without time zone");

                    b.Property<int>("Position")
                        .HasColumnName("position")
                        .HasColumnType("integer");

                    b.Property<System.Guid?>("PromoId")
                        .HasColumnName("promo_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("ReceiptId")
                        .HasColumnName("receipt_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("ReceiptItemId")
                        .HasColumnName("receipt_item_id")
                        .HasColumnType("uuid");

                    b.Property<System.Guid>("TrackId")
                        .HasColumnName("track_id")
                        .HasColumnType("uuid");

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

            // The second pass declares relationships only, each a HasOne to WithMany pair naming
            // the navigation on each side where one exists. A HasOne given null has no navigation
            // on the dependent. A WithMany() without a name has no collection on the principal.
            modelBuilder.Entity("Campaign.Storage.AcceptGroupProhibition", b =>
                {
                    // Both keys point to acceptgroup with cascade delete. Deleting one group
                    // removes every prohibition where it appears as either the first or the second
                    // group. A soft delete through deleted_at triggers no cascade, because the row
                    // stays.
                    b.HasOne("Campaign.Storage.AcceptGroup", "FirstGroup")
                        .WithMany("FirstAcceptGroupProhibitions")
                        .HasForeignKey("FirstGroupId")
                        .HasConstraintName("fk_acceptgroup_prohibition_acceptgroup_first_group_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.AcceptGroup", "SecondGroup")
                        .WithMany("SecondAcceptGroupProhibitions")
                        .HasForeignKey("SecondGroupId")
                        .HasConstraintName("fk_acceptgroup_prohibition_acceptgroup_second_group_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // BrandId and OwnerId are optional and have no OnDelete. So deleting a brand or owner
            // does not cascade to its campaigns. Brand has no collection back to campaigns, while
            // owner exposes Campaigns.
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

            // Both sides cascade. Deleting either the accept group or the campaign removes the
            // link rows, while the other end stays.
            modelBuilder.Entity("Campaign.Storage.CampaignAcceptGroup", b =>
                {
                    b.HasOne("Campaign.Storage.AcceptGroup", "AcceptGroup")
                        .WithMany("CampaignAcceptGroups")
                        .HasForeignKey("AcceptGroupId")
                        .HasConstraintName("fk_campaign_acceptgroup_acceptgroup_accept_group_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignAcceptGroups")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_acceptgroup_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The campaign side has no navigation on the link entity; it is reached only through
            // Campaign.CampaignCampaignTags. The tag side exposes Tag, but CampaignTag has no
            // collection back. Both cascade.
            modelBuilder.Entity("Campaign.Storage.CampaignCampaignTag", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", null)
                        .WithMany("CampaignCampaignTags")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_campaign_tag_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.CampaignTag", "Tag")
                        .WithMany()
                        .HasForeignKey("CampaignTagId")
                        .HasConstraintName("fk_campaign_campaign_tag_campaign_tag_campaign_tag_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignFacetGroups")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_facetgroup_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.FacetGroup", "FacetGroup")
                        .WithMany("CampaignFacetGroups")
                        .HasForeignKey("FacetGroupId")
                        .HasConstraintName("fk_campaign_facetgroup_facetgroup_facet_group_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Campaign sees these rows as OnlyForKktLists. Deleting a kkt list or a campaign
            // removes the matching link rows.
            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("OnlyForKktLists")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_kktlist_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Campaigns")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_campaign_kktlist_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting a campaign cascades to its mechanics rows.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Track periods are deleted with their campaign.
            modelBuilder.Entity("Campaign.Storage.CampaignTrackPeriod", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("TrackPeriods")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_track_period_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The campaign link is required and cascades. The mechanics and track period links are
            // optional with no cascade, so those rows are not removed by deleting a
            // customer_campaign.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_customer_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.CampaignMechanics", "CampaignMechanics")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignMechanicsId")
                        .HasConstraintName("fk_customer_campaign_campaign_mechanics_campaign_mechanics_id");

                    // The constraint name is cut to the 63-character limit and ends in "~".
                    // Counting it through,
                    // "fk_customer_campaign_campaign_track_period_campaign_track_peri" is 62
                    // characters, and the tilde makes 63. Any later migration that refers to this
                    // constraint must use the shortened name exactly.
                    b.HasOne("Campaign.Storage.CampaignTrackPeriod", "CampaignTrackPeriod")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignTrackPeriodId")
                        .HasConstraintName("fk_customer_campaign_campaign_track_period_campaign_track_peri~");
                });

            // Campaign sees these rows as ExceptForKktLists. KktList has no collection back,
            // unlike campaign_kktlist, but deleting the list still cascades here.
            modelBuilder.Entity("Campaign.Storage.ExceptedCampaignKktList", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("ExceptForKktLists")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany()
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // BrandId is optional with no cascade, so deleting a brand does not remove its facets.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // Both keys cascade, so deleting a facet or a facet group removes their link rows.
            modelBuilder.Entity("Campaign.Storage.FacetGroupFacet", b =>
                {
                    b.HasOne("Campaign.Storage.FacetGroup", "FacetGroup")
                        .WithMany("FacetGroupFacets")
                        .HasForeignKey("FacetGroupId")
                        .HasConstraintName("fk_facetgroup_facet_facetgroup_facet_group_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.Facet", "Facet")
                        .WithMany("FacetGroupFacets")
                        .HasForeignKey("FacetId")
                        .HasConstraintName("fk_facetgroup_facet_facet_facet_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // The facet side has no navigation on FacetTag; it is reached through Facet.FacetTags.
            // Deleting a facet or a tag removes the link.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    b.HasOne("Campaign.Storage.Facet", null)
                        .WithMany("FacetTags")
                        .HasForeignKey("FacetId")
                        .HasConstraintName("fk_facet_tag_facet_facet_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.Tag", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .HasConstraintName("fk_facet_tag_tag_tag_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting a kkt list removes all its kkt rows. Through campaign_kktlist and
            // excepted_campaign_kktlist, it also removes the list's links to campaigns.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Kkts")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_kkt_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Deleting a campaign removes its publisher links.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Cascade chain, traced: deleting a campaign removes its tracks, and each removed
            // track removes its track_receipt and track_receiptitem rows. Mechanics and track
            // period links here are optional with no cascade.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.HasOne("Campaign.Storage.CampaignMechanics", "CampaignMechanics")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignMechanicsId")
                        .HasConstraintName("fk_track_campaign_mechanics_campaign_mechanics_id");

                    b.HasOne("Campaign.Storage.CampaignTrackPeriod", "CampaignTrackPeriod")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignTrackPeriodId")
                        .HasConstraintName("fk_track_campaign_track_period_campaign_track_period_id");
                });

            // Receipts are owned by their track and deleted with it.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Receipt items are owned by their track and deleted with it, alongside track_receipt
            // rows.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceiptItems")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receiptitem_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });
#pragma warning restore 612, 618
        }
    }
}
