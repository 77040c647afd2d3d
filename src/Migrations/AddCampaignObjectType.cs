/*
 * Adds an integer object_type column to the campaign table and records the whole entity model that
 * results from that change. Up and Down are the two directions EF Core runs when moving the
 * database to or back from this step. Up creates the column with a database default of 2, so rows
 * that already exist get a value, and Down drops it again. BuildTargetModel sends no SQL to the
 * database. It rebuilds the mapping of every entity in two passes: first the columns, keys and
 * indexes of each table, then the foreign keys and delete rules that join those tables.
 */
using System;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to CampaignDbContext, so the EF Core tools apply
    /// it only to that context. The migration id string orders it among that context's migrations,
    /// and it is the key written to the migrations history table once Up has run.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20191202125016_AddCampaignObjectType")]
    public class AddCampaignObjectType : Migration
    {
        /// <summary>
        /// Moves the schema forward by exactly one column. Only the campaign table changes here;
        /// every other table shown in BuildTargetModel is described, not created, by this
        /// migration.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is NOT NULL, so the default of 2 is what lets this succeed on a table
            // that already holds rows: PostgreSQL fills each existing row with 2 while adding the
            // column. For example, a campaign stored before this step reads object_type = 2
            // afterwards. Without a default, adding a NOT NULL column to a non-empty table fails.
            migrationBuilder.AddColumn<int>(
                name: "object_type",
                table: "campaign",
                nullable: false,
                defaultValue: 2);
        }

        /// <summary>
        /// Must stay the exact inverse of Up, or rolling back and then forward again would leave
        /// the campaign table in a different shape from the one the model below describes.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored object_type value. Running Up again later
            // does not bring them back: every row, including rows that held some other value,
            // returns as 2.
            migrationBuilder.DropColumn(
                name: "object_type",
                table: "campaign");
        }

        /// <summary>
        /// Describes the complete model as it stands once Up has been applied. Editing it changes
        /// what EF Core takes the schema to be at this step, not the database itself.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // SerialColumn makes integer keys that are generated on add use PostgreSQL serial
            // columns; no key below is an integer, since every key column is a Guid. The
            // identifier limit of 63 matches PostgreSQL's maximum name length, and EF Core
            // shortens names it derives itself to fit it.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Brand is referenced by both Campaign and Facet through optional BrandId columns,
            // declared in the relationship pass further down.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    // A Guid key marked ValueGeneratedOnAdd gets a new Guid from EF Core on the
                    // client when an entity is added with an empty Id, so the row reaches the
                    // database with its key already set. The same holds for every single-column
                    // Guid Id below.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // DeletedAt is nullable, while CreatedAt and UpdatedAt are not. A row with
                    // DeletedAt set is still an ordinary row to this model, because no key, index
                    // or filter here leaves it out.
                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // citext compares case-insensitively. Together with the unique index below,
                    // "Milk" and "MILK" therefore count as the same brand name, and the second
                    // insert fails. citext comes from a PostgreSQL extension that has to be
                    // installed in the database for this column type to exist.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    // UpdatedAt has no database default here, so whatever value the entity carries
                    // is written as is.
                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    // Uniqueness is enforced by the database index, so a duplicate name appears as
                    // a failed save with a unique-violation error from PostgreSQL.
                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    b.ToTable("brand");
                });

            // Covers Campaign's columns, keys and indexes. Its links to Brand and CampaignOwner,
            // and the child tables that point at it, are declared in the second pass further down.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // BrandId and OwnerId are nullable, so a campaign can exist without a brand or
                    // an owner; the relationships declared later make both links optional.
                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // Budget and BudgetSpent are nullable 64-bit integers, so null stays distinct
                    // from 0. No constraint in the model relates one to the other.
                    b.Property<long?>("Budget")
                        .HasColumnName("budget");

                    b.Property<long?>("BudgetSpent")
                        .HasColumnName("budget_spent");

                    // Code is required, at most 100 characters, and unique through
                    // ix_campaign_code. Unlike Brand.Name it is not citext, so two codes that
                    // differ only in case are both accepted.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // Currency is an optional string of at most 10 characters; TrackReceipt and
                    // TrackReceiptItem use the same limit.
                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasMaxLength(10);

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    // ExceptForInns and OnlyForInns are string arrays with no explicit column
                    // type, which Npgsql maps to PostgreSQL text[]. Retailers below states text[]
                    // outright and ends up with the same column type.
                    b.Property<string[]>("ExceptForInns")
                        .HasColumnName("except_for_inns");

                    b.Property<DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // jsonb columns map to plain strings, so EF Core neither parses nor checks the
                    // JSON. PostgreSQL rejects text that is not valid JSON when the row is
                    // written.
                    b.Property<string>("Images")
                        .HasColumnName("images")
                        .HasColumnType("jsonb");

                    b.Property<string>("ImagesOld")
                        .HasColumnName("images_old")
                        .HasColumnType("jsonb");

                    // With ValueGeneratedOnAdd and a default of true, EF Core leaves this column
                    // out of the INSERT when the property holds its CLR default, which for bool?
                    // is null. A new campaign with IsAvailableForAll null is therefore stored as
                    // true, while an explicit false is sent and stored as false.
                    b.Property<bool?>("IsAvailableForAll")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("is_available_for_all")
                        .HasDefaultValue(true);

                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    // Name is optional on Campaign, whereas Brand, FacetGroup, KktList and Tag all
                    // require theirs.
                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    // This is the column Up adds. As an int with a store default, it is left out
                    // of the INSERT whenever its value equals the CLR default 0. A campaign
                    // created with ObjectType = 0 is therefore stored as 2, and 0 cannot be
                    // written this way on insert. Any other value, such as 1, is sent and kept as
                    // given.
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

                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    // Status and Type are stored as plain integers with no check constraint, so
                    // the database accepts any int value for either of them.
                    b.Property<int>("Status")
                        .HasColumnName("status");

                    b.Property<int>("Type")
                        .HasColumnName("type");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    // The indexes on BrandId and OwnerId back the foreign keys declared in the
                    // second pass, for example when finding every campaign of one brand or one
                    // owner.
                    b.HasIndex("BrandId")
                        .HasName("ix_campaign_brand_id");

                    b.HasIndex("Code")
                        .IsUnique()
                        .HasName("ix_campaign_code");

                    // FinishedAt and StartedAt each have their own single-column index rather than
                    // sharing one composite index, so a filter on either column alone can use an
                    // index.
                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("OwnerId")
                        .HasName("ix_campaign_owner_id");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    b.ToTable("campaign");
                });

            // CampaignFacetGroup links a campaign to a facet group through its own Guid Id rather
            // than a composite key. With no unique index on the pair, the same campaign and group
            // can be linked by more than one row, each with its own FacetCriteria JSON.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    // Code here is optional and has no unique index, unlike Campaign.Code.
                    b.Property<string>("Code")
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("FacetCriteria")
                        .HasColumnName("facet_criteria")
                        .HasColumnType("jsonb");

                    b.Property<Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    // This UpdatedAt is the only one in the model with a database default: now()
                    // at time zone 'utc' gives the current UTC time without a zone. A DateTime is
                    // never null, so EF Core leaves the column out only when the value equals
                    // default(DateTime). An entity added without setting it then gets the database
                    // time instead of DateTime.MinValue.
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

            // The composite key of CampaignId and KktListId lets each campaign and list pair exist
            // at most once, and a row with DeletedAt set still holds its pair. The key's leading
            // column already serves lookups by CampaignId, so only KktListId gets its own index.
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

            // CampaignMechanics rows belong to one campaign. A campaign may have several, because
            // CampaignId has a plain, non-unique index.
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

                    // Definition is required jsonb held as a string. DefinitionVersion and Version
                    // are separate integers, and the model places no constraint between them.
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

            // CampaignOwner has no index on Name, so owner names may repeat. Its Campaigns
            // collection is filled through Campaign.OwnerId, as set up in the relationship pass.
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

            // Here PublisherCustomerId is required and at most 100 characters, while on Track it
            // is optional with no length limit. The index on PublisherId then PublisherCustomerId
            // is not unique, so repeated entries for one customer are accepted. Because
            // PublisherId leads the index, lookups by publisher alone can also use it.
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

                    // Permission is stored as a plain integer with no constraint on its range.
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

                    b.HasIndex("PublisherId", "PublisherCustomerId")
                        .HasName("ix_customer_campaign_publisher_id_publisher_customer_id");

                    b.ToTable("customer_campaign");
                });

            // Has the same shape as CampaignKktList but lives in its own table. A list can
            // therefore be both included and excepted for one campaign without either key
            // conflicting.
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

            // Facet carries the most indexes in the model: B-tree indexes on dates, names and
            // foreign keys, GIN indexes on the text vector, the JSON properties and the tag array,
            // and a unique pair of Name with RetailerInn.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode");

                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // BrandName is a separate text of up to 30 characters, kept alongside the
                    // optional BrandId. The model does not tie the two values together.
                    b.Property<string>("BrandName")
                        .HasColumnName("brand_name")
                        .HasMaxLength(30);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid?>("FirstPublisherId")
                        .HasColumnName("first_publisher_id");

                    // Name is required and at most 256 characters. It is unique only together with
                    // RetailerInn, so facets with the same name can exist under different
                    // RetailerInn values.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(256);

                    // NameTsv is a PostgreSQL tsvector. The GIN index ix_facet_name_tsv lets
                    // full-text matches on it avoid scanning the whole table.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // Properties defaults to an empty JSON object in the database. A string
                    // property's CLR default is null, so a facet inserted with Properties null is
                    // stored with {} rather than null. Its GIN index supports jsonb containment
                    // and key-existence queries.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("properties")
                        .HasColumnType("jsonb")
                        .HasDefaultValueSql("jsonb('{}')");

                    // RetailerInn is required and at most 12 characters. It forms the second half
                    // of the unique facet key at the end of this block.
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

                    // Tags is varchar(30)[], so each element is capped at 30 characters, and its
                    // GIN index serves array operators such as containment and overlap. This array
                    // is separate from the facet_tag link table defined below.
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

                    // For example, a facet named "Bread" may exist once for each of two
                    // RetailerInn values, but a second "Bread" with the same RetailerInn fails
                    // with a unique violation.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // FacetGroup has no unique index on Name, so group names may repeat. Its member facets
            // come through FacetGroupFacet and its campaigns through CampaignFacetGroup.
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

            // Links facets to groups through its own Id, with no unique index on the pair, so one
            // facet can be put in the same group more than once.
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

            // The composite key of FacetId then TagId attaches a tag to a facet at most once. The
            // table keeps only CreatedAt, with no DeletedAt or UpdatedAt column, unlike most
            // tables in this model.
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

            // RegId is required and at most 20 characters. It is indexed but not unique, so the
            // same RegId may appear in several lists, or twice in one list.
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

            // KktList is the parent of Kkt rows and is referenced from both campaign link tables,
            // the inclusion one and the excepted one.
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

            // PublisherCampaign has separate indexes on CampaignId and PublisherId and no unique
            // pair, so one publisher may be linked to one campaign by several rows.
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

            // Tag names are citext with a unique index, so, as with brand names, two tags
            // differing only in case collide.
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

            // Track rows belong to one campaign and carry a publisher id. Cashback and amount
            // totals are 64-bit integers, AverageObjectsAmount is decimal and TotalObjectsCount is
            // a float; no constraint ties these figures to one another or to the receipt rows
            // below.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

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

                    // PublisherCustomerId is optional here and has no length limit, unlike on
                    // CustomerCampaign.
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

            // TrackReceipt rows hang off one track. ReceiptId, PromoId and CreatedByRequestId are
            // bare Guids with no relationship in this model, so TrackId is the only column backed
            // by a foreign key. No unique index covers TrackId with ReceiptId, so the same receipt
            // may be recorded for a track more than once.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // Cashback is a 64-bit integer, the same type as Track.TotalCashback.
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

            // Has the same columns as TrackReceipt plus ReceiptItemId and Position. Its indexes on
            // ReceiptId, ReceiptItemId and TrackId are all non-unique, so the schema accepts one
            // receipt item being recorded twice for a track.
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

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasMaxLength(10);

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // Position is a plain integer; no index or uniqueness rule covers it.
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

                    b.HasIndex("ReceiptId")
                        .HasName("ix_track_receiptitem_receipt_id");

                    b.HasIndex("ReceiptItemId")
                        .HasName("ix_track_receiptitem_receipt_item_id");

                    b.HasIndex("TrackId")
                        .HasName("ix_track_receiptitem_track_id");

                    b.ToTable("track_receiptitem");
                });

            // Second pass over Campaign: EF Core merges this block with the earlier one for the
            // same entity and adds only the two outgoing relationships. Neither sets OnDelete and
            // both foreign keys are nullable, so they follow EF Core's default for optional links
            // rather than the cascade used by the child tables below.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    // WithMany() has no name, so Brand keeps no collection of campaigns; campaigns
                    // are reached from a brand only by querying on BrandId.
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany()
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_campaign_brand_brand_id");

                    // Unlike Brand, CampaignOwner keeps a Campaigns collection filled from this
                    // OwnerId link.
                    b.HasOne("Campaign.Storage.CampaignOwner", "Owner")
                        .WithMany("Campaigns")
                        .HasForeignKey("OwnerId")
                        .HasConstraintName("fk_campaign_campaign_owner_owner_id");
                });

            // Deleting either a campaign or a facet group removes the link rows between them
            // through ON DELETE CASCADE, leaving the row on the other side in place.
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

            // Both sides cascade: deleting a KktList removes its inclusion links to every
            // campaign, and deleting a campaign removes its links to every list. Kkt rows go only
            // with their own list, through the Kkt relationship further down.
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

            // Deleting a campaign removes its CustomerCampaign rows as well.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_customer_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The excepted table also cascades from both sides. KktList has no navigation for it,
            // so from a KktList only the inclusion links are reachable, through Campaigns.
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

            // Like Campaign.Brand, this optional link sets no OnDelete, so deleting a brand does
            // not cascade to its facets in this model.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // Deleting a facet or a group removes their membership rows. Facets and groups
            // themselves are never removed through this link.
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

            // HasOne names no navigation, so FacetTag reaches its facet only by FacetId, while
            // Facet sees these rows as FacetTags. Tag keeps no collection back. Deleting either a
            // facet or a tag removes the link rows.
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

            // Deleting a KktList cascades to every Kkt in it.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Kkts")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_kkt_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a campaign removes its PublisherCampaign rows as well.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a campaign deletes its tracks here, and each track deletion cascades again
            // to the TrackReceipt and TrackReceiptItem rows below. For example, removing a
            // campaign with 2 tracks holding 5 receipts and 12 receipt items deletes 1 + 2 + 5 +
            // 12 = 20 rows across four tables, plus any link, mechanics, customer and publisher
            // rows.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a track removes all of its TrackReceipt rows.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a track removes all of its TrackReceiptItem rows, regardless of whether
            // their receipt's TrackReceipt row still exists, since the two tables are not linked
            // to each other.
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
