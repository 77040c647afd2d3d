/*
 * Makes the campaign table's budget and currency columns accept null, and records the whole
 * storage model as it stands afterwards. Up relaxes both columns and drops the "RUB" default from
 * currency. Down puts back NOT NULL on both columns and restores that default, so the two methods
 * mirror each other column by column. BuildTargetModel works in two passes over CampaignDbContext:
 * first the columns, keys and indexes of each entity, then the foreign keys between them. EF Core
 * calls Up or Down when the migration is applied or reverted, and takes BuildTargetModel as the
 * model this migration leads to.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// The DbContext attribute binds this migration to CampaignDbContext. The Migration id orders
    /// it among the other migrations of that context, and EF writes that id to its history table
    /// once Up has succeeded.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190820095806_CampaignNullableBugdetAndCurrency")]
    public class CampaignNullableBugdetAndCurrency : Migration
    {
        /// <summary>
        /// Runs the two column changes in order. Each AlterColumn carries the old shape of the
        /// column (oldClrType, oldMaxLength, old default) next to the new one, so the operation
        /// describes both sides of the change.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // currency keeps its limit of 10 characters and becomes nullable. Because
            // oldDefaultValue is given and no new defaultValue is, the "RUB" default is dropped:
            // an insert that leaves currency out now stores null instead of "RUB".
            migrationBuilder.AlterColumn<string>(
                name: "currency",
                table: "campaign",
                maxLength: 10,
                nullable: true,
                oldClrType: typeof(string),
                oldMaxLength: 10,
                oldDefaultValue: "RUB");

            // budget stays a 64-bit integer column but loses NOT NULL, matching the long? Budget
            // property in the target model below; values already stored are kept.
            migrationBuilder.AlterColumn<long>(
                name: "budget",
                table: "campaign",
                nullable: true,
                oldClrType: typeof(long));
        }

        /// <summary>
        /// Reverses Up column by column, taking oldNullable: true as the state it starts from.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Restores NOT NULL on currency together with the "RUB" default, so inserts that omit
            // currency get "RUB" again.
            migrationBuilder.AlterColumn<string>(
                name: "currency",
                table: "campaign",
                maxLength: 10,
                nullable: false,
                defaultValue: "RUB",
                oldClrType: typeof(string),
                oldMaxLength: 10,
                oldNullable: true);

            // budget returns to NOT NULL with no default declared, so there is no value the
            // database could put into rows that hold null. PostgreSQL refuses SET NOT NULL while
            // any campaign row has a null budget, so those rows need a value before Down can
            // complete.
            migrationBuilder.AlterColumn<long>(
                name: "budget",
                table: "campaign",
                nullable: false,
                oldClrType: typeof(long),
                oldNullable: true);
        }

        /// <summary>
        /// Describes every table, index and constraint as they are once this migration has been
        /// applied. Entities are named by strings rather than CLR types, so this description does
        /// not depend on the current shape of the entity classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // The serial strategy applies only to integer keys. Every key in this model is a Guid,
            // and EF Core fills Guid keys marked ValueGeneratedOnAdd on the client before the
            // insert. The limit of 63 is PostgreSQL's identifier length, and EF shortens any name
            // it builds that runs longer. The longest constraint or index name here,
            // ix_customer_campaign_publisher_id_publisher_customer_id, has 55 characters and stays
            // whole.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    // Name is citext, so this unique index compares names without regard to case:
                    // "Alpha" and "alpha" cannot both be stored as brands.
                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    b.ToTable("brand");
                });

            // Code is the only required text on a campaign and is unique. Name is optional and
            // capped at 100 characters. StartedAt and FinishedAt each get their own index below,
            // so a filter on either one alone can use an index.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // Nullable here, matching Up. BudgetSpent stays non-null, so a row can carry a
                    // spent amount while its budget is null.
                    b.Property<long?>("Budget")
                        .HasColumnName("budget");

                    b.Property<long>("BudgetSpent")
                        .HasColumnName("budget_spent");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // No IsRequired and no default, matching Up, which dropped the "RUB" default
                    // from this column.
                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasMaxLength(10);

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    b.Property<System.DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // Images and Retailers are declared as PostgreSQL text arrays. OnlyForInns has
                    // no column type set, so it takes the provider's default mapping for string[].
                    b.Property<string[]>("Images")
                        .HasColumnName("images")
                        .HasColumnType("text[]");

                    // With a default of true and ValueGeneratedOnAdd, EF leaves this column out of
                    // the INSERT when the property is null. A new campaign with IsAvailableForAll
                    // = null is therefore stored as true, and a null can't be written on insert. A
                    // value of true or false that is set explicitly is sent as given.
                    b.Property<bool?>("IsAvailableForAll")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("is_available_for_all")
                        .HasDefaultValue(true);

                    // Held as a string in .NET but stored as jsonb, so PostgreSQL rejects any text
                    // that isn't valid JSON when it is written.
                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<string[]>("OnlyForInns")
                        .HasColumnName("only_for_inns");

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description");

                    b.Property<string>("ProductsTitle")
                        .HasColumnName("products_title");

                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<System.DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    b.Property<int>("Status")
                        .HasColumnName("status");

                    b.Property<int>("Type")
                        .HasColumnName("type");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    // A second campaign with an existing Code is rejected by the database through
                    // this unique index, not by EF before the insert.
                    b.HasIndex("Code")
                        .IsUnique()
                        .HasName("ix_campaign_code");

                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    b.ToTable("campaign");
                });

            // CampaignFacetGroup joins a campaign to a facet group under its own Guid id. Code and
            // the jsonb FacetCriteria are optional.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<string>("Code")
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("FacetCriteria")
                        .HasColumnName("facet_criteria")
                        .HasColumnType("jsonb");

                    b.Property<System.Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    // The default is the current UTC time, computed by the database. EF sends no
                    // value while the property still holds default(DateTime), so such a row gets
                    // its insert time; any other value is written as given. The default applies
                    // only to inserts, not to updates.
                    b.Property<System.DateTime>("UpdatedAt")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("updated_at")
                        .HasDefaultValueSql("(now() at time zone 'utc')");

                    b.HasKey("Id")
                        .HasName("pk_campaign_facetgroup");

                    // Each foreign key column gets its own index, so finding the child rows of one
                    // campaign or one facet group, for reads or for cascade deletes, does not scan
                    // the whole table.
                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_facetgroup_campaign_id");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_campaign_facetgroup_facet_group_id");

                    b.ToTable("campaign_facetgroup");
                });

            // CampaignKktList has no id of its own. The pair of campaign id and kkt list id is the
            // key, so a given list can be attached to a given campaign only once.
            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<System.Guid>("KktListId")
                        .HasColumnName("kkt_list_id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_campaign_kktlist");

                    // The primary key index starts with CampaignId, so a lookup by KktListId alone
                    // needs this separate index.
                    b.HasIndex("KktListId")
                        .HasName("ix_campaign_kktlist_kkt_list_id");

                    b.ToTable("campaign_kktlist");
                });

            // Class and the jsonb Definition are required. DefinitionVersion and Version are plain
            // integers with no default, so they must be set by the code that writes a mechanics
            // row.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<string>("Class")
                        .IsRequired()
                        .HasColumnName("class")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<string>("Definition")
                        .IsRequired()
                        .HasColumnName("definition")
                        .HasColumnType("jsonb");

                    b.Property<int>("DefinitionVersion")
                        .HasColumnName("definition_version");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("IsAccumulative")
                        .HasColumnName("is_accumulative");

                    b.Property<bool>("IsStepped")
                        .HasColumnName("is_stepped");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.Property<int>("Version")
                        .HasColumnName("version");

                    b.HasKey("Id")
                        .HasName("pk_campaign_mechanics");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_mechanics_campaign_id");

                    b.ToTable("campaign_mechanics");
                });

            // Ties a campaign to a publisher and to a customer id on that publisher's side, with
            // an integer Permission value.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<int>("Permission")
                        .HasColumnName("permission");

                    b.Property<string>("PublisherCustomerId")
                        .IsRequired()
                        .HasColumnName("publisher_customer_id")
                        .HasMaxLength(100);

                    b.Property<System.Guid>("PublisherId")
                        .HasColumnName("publisher_id");

                    b.HasKey("Id")
                        .HasName("pk_customer_campaign");

                    b.HasIndex("CampaignId")
                        .HasName("ix_customer_campaign_campaign_id");

                    // This two-column index is not unique, so one publisher and customer pair can
                    // appear in several rows, for example once per campaign. Its column order
                    // means it serves lookups by PublisherId alone or by both columns together.
                    b.HasIndex("PublisherId", "PublisherCustomerId")
                        .HasName("ix_customer_campaign_publisher_id_publisher_customer_id");

                    b.ToTable("customer_campaign");
                });

            // Name and RetailerInn, the latter at most 12 characters, are the only required text
            // fields. BrandId and FirstPublisherId are nullable Guids.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode");

                    // Optional link to brand. Its delete rule is set further down, in the
                    // relationship pass.
                    b.Property<System.Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    b.Property<string>("BrandName")
                        .HasColumnName("brand_name")
                        .HasMaxLength(30);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<System.Guid?>("FirstPublisherId")
                        .HasColumnName("first_publisher_id");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(256);

                    // A tsvector column for full-text search. Its GIN index is declared among the
                    // indexes below.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // jsonb with an empty object as its default. Because of ValueGeneratedOnAdd, a
                    // facet inserted with Properties left null has the column omitted, and the
                    // database stores '{}'.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("properties")
                        .HasColumnType("jsonb")
                        .HasDefaultValueSql("jsonb('{}')");

                    b.Property<string>("RetailerInn")
                        .IsRequired()
                        .HasColumnName("retailer_inn")
                        .HasMaxLength(12);

                    b.Property<string>("RetailerName")
                        .HasColumnName("retailer_name")
                        .HasMaxLength(50);

                    // Each element is a string of at most 30 characters, stored inline on the
                    // facet and separate from the facet_tag link table.
                    b.Property<string[]>("Tags")
                        .HasColumnName("tags")
                        .HasColumnType("varchar(30)[]");

                    b.Property<System.DateTime>("UpdatedAt")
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

                    // The three GIN indexes serve multi-valued columns. This one serves full-text
                    // matches on NameTsv; the ones on Properties and Tags serve jsonb and array
                    // operators such as containment (@>).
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

                    // Names are unique per retailer, not across all facets. Two facets named
                    // "Milk" can coexist if their RetailerInn values differ, but a second "Milk"
                    // with the same RetailerInn fails on insert. The single-column Name index
                    // above still serves lookups by name alone.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // A facet group has a required name of up to 100 characters and an optional
            // description. Its members are kept in facetgroup_facet.
            modelBuilder.Entity("Campaign.Storage.FacetGroup", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_facetgroup");

                    b.ToTable("facetgroup");
                });

            modelBuilder.Entity("Campaign.Storage.FacetGroupFacet", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<System.Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    b.Property<System.Guid>("FacetId")
                        .HasColumnName("facet_id");

                    // Unlike campaign_kktlist, this join table is keyed by its own id and has no
                    // unique index on the pair. The database therefore allows the same facet in
                    // the same group more than once.
                    b.HasKey("Id")
                        .HasName("pk_facetgroup_facet");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_facetgroup_facet_facet_group_id");

                    b.HasIndex("FacetId")
                        .HasName("ix_facetgroup_facet_facet_id");

                    b.ToTable("facetgroup_facet");
                });

            // Keyed by the pair of facet id and tag id, so a given tag is attached to a given
            // facet at most once. TagId has its own index because the key index leads with
            // FacetId.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    b.Property<System.Guid>("FacetId")
                        .HasColumnName("facet_id");

                    b.Property<System.Guid>("TagId")
                        .HasColumnName("tag_id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.HasKey("FacetId", "TagId")
                        .HasName("pk_facet_tag");

                    b.HasIndex("TagId")
                        .HasName("ix_facet_tag_tag_id");

                    b.ToTable("facet_tag");
                });

            // RegId is required and indexed but not unique, so the same RegId may appear in
            // several kkt lists, or twice in one list.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<System.Guid>("KktListId")
                        .HasColumnName("kkt_list_id");

                    b.Property<string>("RegId")
                        .IsRequired()
                        .HasColumnName("reg_id")
                        .HasMaxLength(20);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_kkt");

                    b.HasIndex("KktListId")
                        .HasName("ix_kkt_kkt_list_id");

                    b.HasIndex("RegId")
                        .HasName("ix_kkt_reg_id");

                    b.ToTable("kkt");
                });

            // Its kkts and its campaign links point to it through kkt_list_id, and both
            // relationships cascade on delete.
            modelBuilder.Entity("Campaign.Storage.KktList", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_kktlist");

                    b.ToTable("kktlist");
                });

            // PublisherId is indexed but has no foreign key in this model, so the database does
            // not check it against any table.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<System.Guid>("PublisherId")
                        .HasColumnName("publisher_id");

                    b.HasKey("Id")
                        .HasName("pk_publisher_campaign");

                    b.HasIndex("CampaignId")
                        .HasName("ix_publisher_campaign_campaign_id");

                    b.HasIndex("PublisherId")
                        .HasName("ix_publisher_campaign_publisher_id");

                    b.ToTable("publisher_campaign");
                });

            modelBuilder.Entity("Campaign.Storage.Tag", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // As with brand names, the citext type under a unique index makes "Sale" and
                    // "SALE" the same tag, so inserting both fails.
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

            // A track belongs to a campaign through CampaignId. Its counts and totals are plain
            // non-null columns without defaults. PublisherId and PublisherCustomerId carry no
            // foreign key.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // A decimal maps to PostgreSQL numeric with no declared precision, unlike the
                    // long totals around it.
                    b.Property<decimal>("AverageObjectsAmount")
                        .HasColumnName("average_objects_amount");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<bool>("IsActive")
                        .HasColumnName("is_active");

                    b.Property<string>("PublisherCustomerId")
                        .HasColumnName("publisher_customer_id");

                    b.Property<System.Guid>("PublisherId")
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

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_track");

                    b.HasIndex("CampaignId")
                        .HasName("ix_track_campaign_id");

                    b.HasIndex("PublisherId")
                        .HasName("ix_track_publisher_id");

                    b.ToTable("track");
                });

            // Only TrackId is a foreign key. ReceiptId is indexed but not constrained, so it can
            // hold any Guid.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<System.Guid>("ReceiptId")
                        .HasColumnName("receipt_id");

                    b.Property<System.Guid>("TrackId")
                        .HasColumnName("track_id");

                    b.HasKey("Id")
                        .HasName("pk_track_receipt");

                    b.HasIndex("ReceiptId")
                        .HasName("ix_track_receipt_receipt_id");

                    b.HasIndex("TrackId")
                        .HasName("ix_track_receipt_track_id");

                    b.ToTable("track_receipt");
                });

            // Like TrackReceipt, only TrackId is constrained. ReceiptId and ReceiptItemId are
            // indexed for lookups but are not checked against any table.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<int>("Position")
                        .HasColumnName("position");

                    b.Property<System.Guid>("ReceiptId")
                        .HasColumnName("receipt_id");

                    b.Property<System.Guid>("ReceiptItemId")
                        .HasColumnName("receipt_item_id");

                    b.Property<System.Guid>("TrackId")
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

            // Relationships come after every entity type above has been defined, so each HasOne
            // can name its principal by string. The second HasOne argument names the navigation on
            // the dependent, and WithMany names the collection on the principal.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    // Cascade makes the database delete a campaign's campaign_facetgroup rows
                    // along with the campaign. The FacetGroup relationship below does the same
                    // when a facet group is deleted.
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

            // Deleting either a campaign or a kkt list removes the link rows between them.
            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("OnlyForKktLists")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_kktlist_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    // WithMany() has no name, so KktList has no collection of these link rows. The
                    // relationship is navigable only from CampaignKktList.
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany()
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_campaign_kktlist_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // A campaign's mechanics rows are deleted together with the campaign.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // A campaign's customer_campaign rows are deleted together with the campaign.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_customer_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    // No OnDelete is given for this optional relationship, so it takes EF Core's
                    // default for a nullable key: the database constraint does not cascade.
                    // Deleting a brand that facets still point to is rejected, unless EF has those
                    // facets loaded and sets their BrandId to null before the delete.
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // A membership row disappears when either its facet group or its facet is deleted.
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

            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    // HasOne has no navigation name here, so FacetTag holds no reference to its
                    // facet; only the FacetTags collection on Facet points the other way.
                    b.HasOne("Campaign.Storage.Facet")
                        .WithMany("FacetTags")
                        .HasForeignKey("FacetId")
                        .HasConstraintName("fk_facet_tag_facet_facet_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    // WithMany() is empty, so Tag has no collection of its facet links. Deleting a
                    // tag still removes them through the cascade.
                    b.HasOne("Campaign.Storage.Tag", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .HasConstraintName("fk_facet_tag_tag_tag_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a kkt list deletes its kkts. Together with the cascade from kktlist to
            // campaign_kktlist above, one list delete clears its rows in both tables.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Kkts")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_kkt_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // A campaign's publisher_campaign rows are deleted together with the campaign.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Tracks cascade from campaigns, and the two blocks below cascade from tracks.
            // Deleting one campaign therefore also removes its tracks and, through them, their
            // track_receipt and track_receiptitem rows.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Receipt rows go with their track. A receipt row whose ReceiptId matches no other
            // table is not affected by any other delete.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Receipt item rows go with their track, the last step of the chain that starts at a
            // campaign delete.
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
