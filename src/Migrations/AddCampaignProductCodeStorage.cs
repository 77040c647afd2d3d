/*
 * Adds a nullable campaign_product_code column to the track_receiptitem table, and Down drops it
 * again. EF Core runs Up when the database moves forward past this migration and Down when it is
 * rolled back to the migration before it, so the two must stay exact mirrors: a round trip should
 * leave the schema as it was. BuildTargetModel describes the whole entity model as it stands once
 * Up has run, and EF Core reads it as this migration's target model, separate from any later
 * DbContext configuration. It first declares every entity's columns, keys and indexes, then makes
 * a second pass that adds the foreign keys, so every referenced entity is declared before a
 * relationship names it.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using System;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// Binds the migration to CampaignDbContext, so the migrations tooling only applies it to
    /// databases managed through that context and skips it for any other context in the assembly.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20191203182455_AddCampaignProductCodeStorage")]
    public class AddCampaignProductCodeStorage : Migration
    {
        /// <summary>
        /// Adds the column without a default value, so existing track_receiptitem rows are not
        /// given a value and read back as NULL. Code reading CampaignProductCode must therefore
        /// allow null for rows written before this column existed, as well as for rows whose writer
        /// leaves it unset.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No max length is given, so Npgsql maps the string to PostgreSQL text. This matches
            // the CampaignProductCode property in BuildTargetModel, which has no HasMaxLength
            // either; if one side gains a length, the other must change with it or the next model
            // diff reports a spurious alteration.
            migrationBuilder.AddColumn<string>(
                name: "campaign_product_code",
                table: "track_receiptitem",
                nullable: true);
        }

        /// <summary>
        /// Reverts Up by removing the column, which permanently discards every value stored in it;
        /// a later Up brings the column back empty, with NULL in every row.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The name and table must match the AddColumn call exactly, or the rollback fails
            // because the column it tries to drop does not exist.
            migrationBuilder.DropColumn(
                name: "campaign_product_code",
                table: "track_receiptitem");
        }

        /// <summary>
        /// Builds the full model snapshot for this point in the migration chain, using string
        /// entity names and shadow-style Property calls instead of CLR types. Because of this, the
        /// snapshot stays valid even if the entity classes are later renamed or removed.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Npgsql SerialColumn is the model-wide default for generated integer keys; every key
            // declared below is a Guid, so it only affects integer keys added later without their
            // own strategy. MaxIdentifierLength 63 is PostgreSQL's identifier limit, and EF Core
            // shortens longer key, index and constraint names to fit. For example,
            // ix_customer_campaign_publisher_id_publisher_customer_id has 55 characters, so it is
            // kept as written.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Entity blocks in this first pass only declare columns, keys, indexes and table
            // names; the relationships between them are added in the second pass further down.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    // ValueGeneratedOnAdd on a Guid key with no default SQL means EF Core creates
                    // the Guid on the client when the entity is inserted, so the database column
                    // has no server default.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // citext compares values without regard to case, so the unique ix_brand_name
                    // index below treats "Acme" and "ACME" as the same name, and the second insert
                    // fails. The column type depends on the PostgreSQL citext extension being
                    // installed in the database.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    // Naming the primary key explicitly keeps the constraint name pk_brand stable,
                    // so later migrations can refer to it by name.
                    b.HasKey("Id")
                        .HasName("pk_brand");

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    b.ToTable("brand");
                });

            // Campaign is the root that most other tables point at. Its CampaignFacetGroups,
            // OnlyForKktLists, ExceptForKktLists, CampaignMechanics, CustomerCampaigns,
            // PublisherCampaigns and Tracks navigations are wired in the relationship pass below.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // BrandId and OwnerId are nullable, which makes the Brand and Owner
                    // relationships optional. A campaign can exist with neither set.
                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // Budget and BudgetSpent are nullable 64-bit integers, so "no budget" is
                    // stored as NULL and is distinct from a budget of 0.
                    b.Property<long?>("Budget")
                        .HasColumnName("budget");

                    b.Property<long?>("BudgetSpent")
                        .HasColumnName("budget_spent");

                    // Code is required and covered by the unique ix_campaign_code index. Two
                    // campaigns can never share a code, and because the column is not citext,
                    // codes that differ only in letter case count as different.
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

                    // Unannotated string[] properties map to PostgreSQL arrays of text under
                    // Npgsql, so ExceptForInns and OnlyForInns each hold a list of values in a
                    // single column rather than in a child table.
                    b.Property<string[]>("ExceptForInns")
                        .HasColumnName("except_for_inns");

                    b.Property<DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // jsonb columns are carried as raw strings in the model. Serializing and
                    // parsing the JSON happens outside EF Core, and PostgreSQL rejects any string
                    // that is not valid JSON when it is written.
                    b.Property<string>("Images")
                        .HasColumnName("images")
                        .HasColumnType("jsonb");

                    b.Property<string>("ImagesOld")
                        .HasColumnName("images_old")
                        .HasColumnType("jsonb");

                    // With ValueGeneratedOnAdd and a default of true, EF Core leaves the column
                    // out of the INSERT when the property holds its CLR default (null for bool?).
                    // A campaign inserted with IsAvailableForAll unset therefore stores true, and
                    // null can only be stored by updating the row afterwards.
                    b.Property<bool?>("IsAvailableForAll")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("is_available_for_all")
                        .HasDefaultValue(true);

                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    // The same rule applies to a non-nullable int: when ObjectType is 0, its CLR
                    // default, EF Core omits it and the database writes 2. A value of 0 therefore
                    // cannot be stored through an insert, while 1 or 3 are sent as given.
                    b.Property<int>("ObjectType")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("object_type")
                        .HasDefaultValue(2);

                    b.Property<string[]>("OnlyForInns")
                        .HasColumnName("only_for_inns");

                    b.Property<Guid?>("OwnerId")
                        .HasColumnName("owner_id");

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description");

                    b.Property<string>("ProductsTitle")
                        .HasColumnName("products_title");

                    // Retailers states text[] explicitly; it stores the same kind of array as
                    // ExceptForInns and OnlyForInns, which reach text[] by default mapping.
                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    b.Property<int>("Status")
                        .HasColumnName("status");

                    b.Property<int>("Type")
                        .HasColumnName("type");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    // Besides the primary key, the indexes on BrandId, OwnerId, StartedAt and
                    // FinishedAt are non-unique. They speed up filtering by owner, by brand and by
                    // date range without limiting how many campaigns share a value.
                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    // PostgreSQL does not index foreign key columns on its own, so these explicit
                    // indexes are what keep joins and cascade deletes on brand_id and owner_id
                    // from scanning the whole table.
                    b.HasIndex("BrandId")
                        .HasName("ix_campaign_brand_id");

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

            // Links a campaign to a facet group, with optional filtering rules held in
            // FacetCriteria. Nothing stops the same campaign and facet group from being linked
            // twice, since the key is a separate Id and neither index is unique.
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

                    // FacetCriteria is nullable jsonb, so a link may carry no criteria at all.
                    b.Property<string>("FacetCriteria")
                        .HasColumnName("facet_criteria")
                        .HasColumnType("jsonb");

                    b.Property<Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    // When UpdatedAt holds default(DateTime), EF Core omits it on insert and
                    // PostgreSQL fills it from now() at time zone 'utc', which yields the current
                    // UTC time without a time zone offset. The default only applies on insert;
                    // updates must set UpdatedAt themselves. Other tables' UpdatedAt columns have
                    // no such default.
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

            // Join table between campaigns and KktList rows, with no surrogate Id column.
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

                    // The composite primary key allows each (CampaignId, KktListId) pair only
                    // once. Its index leads with campaign_id, which is why only kkt_list_id gets a
                    // separate index below.
                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_campaign_kktlist");

                    // Needed for lookups and cascade deletes that start from a KktList, because
                    // the composite key index cannot serve a search on its second column alone.
                    b.HasIndex("KktListId")
                        .HasName("ix_campaign_kktlist_kkt_list_id");

                    b.ToTable("campaign_kktlist");
                });

            // Each mechanics row belongs to one campaign. A campaign may have several of these
            // rows, because the campaign_id index is not unique.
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

                    // Definition is required jsonb whose shape is tracked separately by
                    // DefinitionVersion. The Version column is a separate integer, and none of
                    // these columns is configured as a concurrency token here.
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

            // Owners carry only a required, non-unique name; different owners may share the same
            // name.
            modelBuilder.Entity("Campaign.Storage.CampaignOwner", b =>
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
                        .HasColumnName("name");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign_owner");

                    b.ToTable("campaign_owner");
                });

            // Records a campaign permission for one customer of one publisher. The customer is
            // identified by the pair (PublisherId, PublisherCustomerId), not by a global Id.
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

                    // PublisherCustomerId is a required string of at most 100 characters; it is
                    // the publisher's own identifier for the customer, so it is only meaningful
                    // together with PublisherId.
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

                    // The composite index serves lookups by publisher alone or by publisher and
                    // customer together, but not by PublisherCustomerId alone. It is not unique,
                    // so one customer can hold several rows, for example one per campaign.
                    b.HasIndex("PublisherId", "PublisherCustomerId")
                        .HasName("ix_customer_campaign_publisher_id_publisher_customer_id");

                    b.ToTable("customer_campaign");
                });

            // Has the same shape as CampaignKktList but is stored in its own table, so a KktList
            // can be attached to a campaign as an exclusion independently of any inclusion.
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

                    // As with campaign_kktlist, the composite key prevents duplicate pairs and its
                    // leading campaign_id column already serves per-campaign lookups.
                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_excepted_campaign_kktlist");

                    b.HasIndex("KktListId")
                        .HasName("ix_excepted_campaign_kktlist_kkt_list_id");

                    b.ToTable("excepted_campaign_kktlist");
                });

            // Facet is the most heavily indexed entity: btree indexes for exact matches and
            // sorting, plus GIN indexes for full-text, JSON and array searches.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode");

                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // BrandName is a separate 30-character column next to the optional BrandId;
                    // these stored limits are enforced by the database, which rejects any longer
                    // value on insert or update.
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

                    // NameTsv holds an NpgsqlTsVector for PostgreSQL full-text search. This model
                    // only stores the column and indexes it; nothing here computes it from Name.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // When Properties is null on insert, EF Core omits it and the database writes
                    // an empty JSON object, so queries can rely on a non-null value for new rows.
                    // An explicit update can still set it to null, since the column is not marked
                    // required.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("properties")
                        .HasColumnType("jsonb")
                        .HasDefaultValueSql("jsonb('{}')");

                    // RetailerInn is required and at most 12 characters long, and it is half of
                    // the unique key with Name further down.
                    b.Property<string>("RetailerInn")
                        .IsRequired()
                        .HasColumnName("retailer_inn")
                        .HasMaxLength(12);

                    b.Property<string>("RetailerName")
                        .HasColumnName("retailer_name")
                        .HasMaxLength(50);

                    b.Property<string>("RetailerPlu")
                        .HasColumnName("retailer_plu")
                        .HasMaxLength(32);

                    // Tags is stored directly as an array of varchar(30), so each element may hold
                    // at most 30 characters. It exists alongside the FacetTag join table, which
                    // links facets to Tag rows separately.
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

                    // A GIN index is the index type that serves full-text match queries on a
                    // tsvector; a btree index could not answer them.
                    b.HasIndex("NameTsv")
                        .HasName("ix_facet_name_tsv")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    // The GIN index on the jsonb column serves containment and key-existence
                    // queries against Properties.
                    b.HasIndex("Properties")
                        .HasName("ix_facet_properties")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("RetailerName")
                        .HasName("ix_facet_retailer_name");

                    // The GIN index on the array column serves queries for facets whose Tags
                    // contain or overlap given values.
                    b.HasIndex("Tags")
                        .HasName("ix_facet_tags")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("UpdatedAt")
                        .HasName("ix_facet_updated_at");

                    // Uniqueness is per retailer: two facets may have the same Name when their
                    // RetailerInn differs, but the same name twice for one retailer is rejected.
                    // The separate ix_facet_name index still serves searches by name across all
                    // retailers.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // A named grouping of facets; membership is stored in facetgroup_facet and campaign
            // links in campaign_facetgroup.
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

            // Join entity between facet groups and facets with its own Id key. Neither index is
            // unique, so the same facet can appear twice in one group.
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

            // Links facets to Tag rows. The composite key (FacetId, TagId) stops the same tag from
            // being attached to one facet twice.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    b.Property<Guid>("FacetId")
                        .HasColumnName("facet_id");

                    b.Property<Guid>("TagId")
                        .HasColumnName("tag_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // The key index leads with facet_id, so only tag_id needs its own index, for
                    // lookups by tag and for cascades from Tag.
                    b.HasKey("FacetId", "TagId")
                        .HasName("pk_facet_tag");

                    b.HasIndex("TagId")
                        .HasName("ix_facet_tag_tag_id");

                    b.ToTable("facet_tag");
                });

            // Each Kkt row belongs to exactly one KktList through a required KktListId.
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

                    // RegId is required and indexed but not unique, so the same RegId can appear
                    // in several lists or more than once within one.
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

            // KktList names are required but not unique.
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

            // Links a publisher to a campaign. With a surrogate key and non-unique indexes,
            // duplicate pairs are not prevented at the database level.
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

            // Tag has no UpdatedAt or DeletedAt column, unlike most other entities here.
            modelBuilder.Entity("Campaign.Storage.Tag", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // Like Brand.Name, this citext column with a unique index makes tag names
                    // unique without regard to letter case.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.HasKey("Id")
                        .HasName("pk_tag");

                    // The unique index applies to the citext value, so inserting "sale" when
                    // "Sale" already exists raises a unique violation.
                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_tag_name");

                    b.ToTable("tag");
                });

            // A Track stores running totals for one publisher's participation in a campaign, and
            // its receipts and receipt items hang off it.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // AverageObjectsAmount is a decimal, which Npgsql maps to numeric, while the
                    // money-like totals below are 64-bit integers.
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

                    // TotalCashback and the other amount totals are long, so they hold whole units
                    // only; fractional values would have to be scaled to integers by the code that
                    // writes them.
                    b.Property<long>("TotalCashback")
                        .HasColumnName("total_cashback");

                    b.Property<long>("TotalObjectsAmount")
                        .HasColumnName("total_objects_amount");

                    // TotalObjectsCount is a float (PostgreSQL real), so fractional counts are
                    // allowed, but large values lose precision beyond about seven significant
                    // digits.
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

            // A receipt credited to a track, with its own cashback and currency. Deleting the
            // parent Track cascades to these rows.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // Cashback is a non-nullable long, so an unset value is stored as 0, not NULL.
                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<Guid?>("CreatedByRequestId")
                        .HasColumnName("created_by_request_id");

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasMaxLength(10);

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid?>("PromoId")
                        .HasColumnName("promo_id");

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

            // Per-line counterpart of TrackReceipt. It carries a Position within the receipt and,
            // after this migration, the optional CampaignProductCode.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // This is the property that Up creates: nullable, unlimited text, with no
                    // index. Queries filtering on it will scan the table unless a later migration
                    // adds an index.
                    b.Property<string>("CampaignProductCode")
                        .HasColumnName("campaign_product_code");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<Guid?>("CreatedByRequestId")
                        .HasColumnName("created_by_request_id");

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasMaxLength(10);

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // Position is a non-nullable int, so an unset value is stored as 0.
                    b.Property<int>("Position")
                        .HasColumnName("position");

                    b.Property<Guid?>("PromoId")
                        .HasColumnName("promo_id");

                    b.Property<Guid>("ReceiptId")
                        .HasColumnName("receipt_id");

                    b.Property<Guid>("ReceiptItemId")
                        .HasColumnName("receipt_item_id");

                    b.Property<Guid>("TrackId")
                        .HasColumnName("track_id");

                    b.HasKey("Id")
                        .HasName("pk_track_receiptitem");

                    // receipt_id and receipt_item_id are indexed plain columns; this model gives
                    // them no foreign key, so the database does not check that the referenced
                    // receipt exists.
                    b.HasIndex("ReceiptId")
                        .HasName("ix_track_receiptitem_receipt_id");

                    b.HasIndex("ReceiptItemId")
                        .HasName("ix_track_receiptitem_receipt_item_id");

                    b.HasIndex("TrackId")
                        .HasName("ix_track_receiptitem_track_id");

                    // The table name must match the one used in Up and Down, or the snapshot and
                    // the applied schema drift apart.
                    b.ToTable("track_receiptitem");
                });

            // The second pass starts here and only adds relationships to entities that the first
            // pass has already declared.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    // WithMany() has no inverse navigation, so Brand exposes no collection of
                    // campaigns. No OnDelete is set on this optional relationship, so EF Core's
                    // default ClientSetNull applies: the database constraint does not cascade, and
                    // only dependents loaded in the context have BrandId set to null.
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany()
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_campaign_brand_brand_id");

                    // Owner behaves the same way on delete as Brand, but has the inverse
                    // collection Campaigns on CampaignOwner.
                    b.HasOne("Campaign.Storage.CampaignOwner", "Owner")
                        .WithMany("Campaigns")
                        .HasForeignKey("OwnerId")
                        .HasConstraintName("fk_campaign_campaign_owner_owner_id");
                });

            // Both sides cascade, so a campaign_facetgroup row is deleted when either its campaign
            // or its facet group is deleted.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    // Cascade here means deleting a Campaign row removes its facet group links in
                    // the database, without loading them first.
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

            // Both foreign keys cascade, so deleting either a campaign or a KktList removes the
            // join rows between them.
            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    // The inverse navigation OnlyForKktLists names what this join table means on
                    // Campaign; ExceptedCampaignKktList below uses ExceptForKktLists instead.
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

            // Mechanics rows are owned by their campaign and are removed with it.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Customer permission rows are removed along with their campaign.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_customer_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The exclusion join rows cascade from both sides in the same way as campaign_kktlist.
            modelBuilder.Entity("Campaign.Storage.ExceptedCampaignKktList", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("ExceptForKktLists")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    // WithMany() with no navigation means KktList has no collection of exclusions,
                    // unlike its Campaigns collection for the inclusion table.
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany()
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Optional relationship with no OnDelete, so ClientSetNull applies. Deleting a brand
            // does not remove its facets at the database level.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    // Brand gets a Facets collection, while its campaign relationship above has no
                    // collection.
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // Membership rows are removed when either their facet group or their facet is deleted.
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

            // Both sides cascade, so removing a facet or a tag clears their links.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    // HasOne without a navigation name means FacetTag has no Facet reference
                    // property, while Facet still gets the FacetTags collection.
                    b.HasOne("Campaign.Storage.Facet")
                        .WithMany("FacetTags")
                        .HasForeignKey("FacetId")
                        .HasConstraintName("fk_facet_tag_facet_facet_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    // The inverse side is WithMany() with no collection, so Tag cannot navigate to
                    // its facets.
                    b.HasOne("Campaign.Storage.Tag", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .HasConstraintName("fk_facet_tag_tag_tag_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Kkt rows are owned by their list and are deleted with it.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Kkts")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_kkt_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Publisher links are removed along with their campaign.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a Campaign cascades to its tracks, and from there to each track's receipts
            // and receipt items. One campaign row delete can therefore remove rows in track,
            // track_receipt and track_receiptitem as well as in the link tables above.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The second link in that chain removes a track's receipts when the track is deleted.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Receipt items cascade from Track directly, not through TrackReceipt, so they are
            // removed with the track even if no matching track_receipt row exists.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    // The inverse collection TrackReceiptItems sits on Track next to
                    // TrackReceipts, so both kinds of child rows are reached from the track.
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceiptItems")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receiptitem_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });
#pragma warning restore 612, 618
        }
    }
}
