/*
 * Adds four reward-tracking columns to the track table and seeds them from the matching older
 * columns, so every existing row starts with reward figures equal to its current totals. Up runs
 * in a fixed order: it creates each column as non-null with a zero default, then copies the values
 * across with one SQL update. Down drops the same four columns. BuildTargetModel describes the
 * full entity model as it stands once Up has run, and EF Core compares against it when it builds
 * the next migration.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// Binds this migration to CampaignDbContext. The Migration attribute gives the identifier that
    /// EF Core sorts migrations by and records in its history table once Up has run, so renaming it
    /// makes the migration look new to a database that has already applied it.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20200116105451_AddNewTrackFieldsForReward")]
    public class AddNewTrackFieldsForReward : Migration
    {
        /// <summary>
        /// Each new column is added before the update statement, because the statement writes into
        /// all four and would fail on a column that does not yet exist. Each column is non-null
        /// with a zero default, so adding it to a table that already has rows works, and every
        /// existing row briefly holds zero until the copy runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Decimal column whose zero default 0m fills existing rows. The update below then
            // overwrites it with average_objects_amount, which the model maps as decimal too, so
            // the copy needs no conversion.
            migrationBuilder.AddColumn<decimal>(
                name: "average_reward_objects_amount",
                table: "track",
                nullable: false,
                defaultValue: 0m);
            
            // Long column paired with total_objects_amount, which is also long. A row holding 1500
            // there gets reward_objects_amount = 1500 once the update runs.
            migrationBuilder.AddColumn<long>(
                name: "reward_objects_amount",
                table: "track",
                nullable: false,
                defaultValue: 0L);
            
            // Float rather than an integer type, matching total_objects_count, which the model
            // also maps as float. A fractional count such as 3.5 therefore copies across unchanged
            // instead of being truncated.
            migrationBuilder.AddColumn<float>(
                name: "reward_objects_count",
                table: "track",
                nullable: false,
                defaultValue: 0f);

            // Long column that receives total_objects_limited_amount, keeping the same type as its
            // source so the copy is a plain assignment.
            migrationBuilder.AddColumn<long>(
                name: "reward_objects_limited_amount",
                table: "track",
                nullable: false,
                defaultValue: 0L);

            // Copies all four values in one statement, so each row's new fields match its old ones
            // as of this run. WHERE 1=1 matches every row, so the update covers the whole table.
            // The old columns are read and never changed here, and they remain in the model after
            // this migration.
            migrationBuilder.Sql(@"UPDATE track SET average_reward_objects_amount = average_objects_amount, reward_objects_amount = total_objects_amount, reward_objects_count = total_objects_count, reward_objects_limited_amount = total_objects_limited_amount WHERE 1=1");

        }

        /// <summary>
        /// Reverses Up by dropping the four columns. The old total_* and average_objects_amount
        /// columns are left as they were, because Up never changed them. Any value written to the
        /// reward columns after Up ran is lost, since nothing copies it back.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each drop works on its own column, so the order of the four drops does not matter.
            // After all four have run, the track table has the same columns as before Up.
            migrationBuilder.DropColumn(
                name: "average_reward_objects_amount",
                table: "track");

            migrationBuilder.DropColumn(
                name: "reward_objects_amount",
                table: "track");

            migrationBuilder.DropColumn(
                name: "reward_objects_count",
                table: "track");

            migrationBuilder.DropColumn(
                name: "reward_objects_limited_amount",
                table: "track");
        }

        /// <summary>
        /// Full snapshot of the entity model after Up, built from entity names given as strings,
        /// not from CLR types. Each entity is declared first with its properties, key, indexes and
        /// table. A second pass near the end adds the relationships, once every entity they point
        /// to has been declared.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Provider-wide settings. The serial value-generation strategy applies only to integer
            // keys, and every key in this model is a Guid or a pair of Guids, so none of them uses
            // it. The identifier limit of 63 is PostgreSQL's, and every key, index and constraint
            // name below has to fit within it.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // The key and index names set below through HasName are the exact names the database
            // holds. A later migration that renames or drops one of them has to refer to the same
            // string.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    // Guid key marked as generated on add, so EF Core fills it in on insert when
                    // the entity still carries an empty Guid.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // citext makes the column compare without regard to case. Together with the
                    // unique index below, a brand named "Milk" blocks a second brand named "MILK".
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    // Unique index on the case-insensitive name. Soft deletion through DeletedAt
                    // does not remove a row, so a soft-deleted brand still holds its name against
                    // new inserts.
                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    b.ToTable("brand");
                });

            // The campaign entity. The dependent tables declared further on (mechanics, facet
            // groups, kkt lists, customer and publisher links, tracks) point back at it through
            // CampaignId.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // Array column of integers. No column type is set, so the provider's default
                    // array mapping applies.
                    b.Property<int[]>("AdditionalValidators")
                        .HasColumnName("additional_validators");

                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // Budget and BudgetSpent are nullable, so a campaign can have no budget at
                    // all, which is a separate case from a budget of zero.
                    b.Property<long?>("Budget")
                        .HasColumnName("budget");

                    b.Property<long?>("BudgetSpent")
                        .HasColumnName("budget_spent");

                    // Code is required, capped at 100 characters, and kept unique by
                    // ix_campaign_code, so it can find a single campaign.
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

                    b.Property<string[]>("ExceptForInns")
                        .HasColumnName("except_for_inns");

                    b.Property<DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // Images, ImagesOld and MarkupTags are jsonb columns mapped to plain strings,
                    // so EF Core passes JSON text through without parsing it.
                    b.Property<string>("Images")
                        .HasColumnName("images")
                        .HasColumnType("jsonb");

                    b.Property<string>("ImagesOld")
                        .HasColumnName("images_old")
                        .HasColumnType("jsonb");

                    // Nullable bool with a database default of true. When the property is null on
                    // insert, EF Core leaves the column out and the database stores true. An
                    // explicit false is sent, because false is not the property's default value.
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

                    // Non-nullable int with a database default of 2. An entity whose ObjectType is
                    // 0 on insert is treated as unset, so the row gets 2. Any other value is
                    // written as given.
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

                    // The only string array here with an explicit text[] column type.
                    // ExceptForInns and OnlyForInns leave the type to the provider.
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

                    // Besides the primary key, lookups by brand, owner, start time and finish time
                    // each have their own non-unique index, so a range filter on StartedAt or
                    // FinishedAt can use an index.
                    b.HasKey("Id")
                        .HasName("pk_campaign");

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

            // Links a campaign to a facet group through a surrogate Guid key. Both sides cascade
            // on delete, as set in the relationship section.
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

                    // facet_criteria is jsonb held as a string, so nothing in this model checks
                    // its shape.
                    b.Property<string>("FacetCriteria")
                        .HasColumnName("facet_criteria")
                        .HasColumnType("jsonb");

                    b.Property<Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    // UpdatedAt defaults on the database side to the current UTC time. When EF
                    // Core inserts a row whose UpdatedAt still holds the default DateTime value,
                    // it leaves the column out and the database fills in the timestamp.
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

            // Join table with no surrogate key. The campaign and kkt list ids together form the
            // primary key, so the same pair can appear only once.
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

                    // The composite key's index leads with CampaignId, so it also serves lookups
                    // by campaign alone. The separate index below covers lookups by KktListId.
                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_campaign_kktlist");

                    b.HasIndex("KktListId")
                        .HasName("ix_campaign_kktlist_kkt_list_id");

                    b.ToTable("campaign_kktlist");
                });

            // Mechanics rows belong to a campaign. Class and Definition are required, and the
            // definition is stored as jsonb text next to DefinitionVersion and Version integers.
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

                    // DefinitionVersion and Version are plain ints with no default and no
                    // concurrency marking, so the code that writes a row sets them itself.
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

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign_owner");

                    b.ToTable("campaign_owner");
                });

            // Ties a campaign to a customer of a publisher. PublisherCustomerId is a required
            // string of up to 100 characters.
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

                    // Non-unique composite index on publisher and customer id. It leads with
                    // PublisherId, so it also serves queries filtered by publisher alone.
                    b.HasIndex("PublisherId", "PublisherCustomerId")
                        .HasName("ix_customer_campaign_publisher_id_publisher_customer_id");

                    b.ToTable("customer_campaign");
                });

            // Same shape as campaign_kktlist, with its own key and index names. It holds the kkt
            // lists excluded from a campaign rather than those it is limited to.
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

            // Product facet. Name is required (up to 256 characters), as is RetailerInn (up to
            // 12). Together they form a unique pair further down.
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

                    // Full-text vector mapped from NpgsqlTsVector and indexed with GIN below, so
                    // text search on names can use the index.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // jsonb with a database default of jsonb('{}'). When Properties is null on
                    // insert, the database stores an empty JSON object, so stored rows hold an
                    // object, not null.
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

                    b.Property<string>("RetailerPlu")
                        .HasColumnName("retailer_plu")
                        .HasMaxLength(32);

                    // Array of strings with each element limited to 30 characters by the
                    // varchar(30)[] type. An element that is too long fails at the database.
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

                    // GIN indexes on the tsvector, the jsonb properties and the tag array. These
                    // suit containment and text-match queries, which a plain btree cannot serve
                    // for these types.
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

                    // The same name may repeat across retailers but not within one. Two rows with
                    // name "Milk" need different RetailerInn values.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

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

            // Joins facets to facet groups through a surrogate Guid key, with one index on each
            // foreign key. Both links cascade on delete.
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

            // Join between facets and tags keyed by the pair. The key covers lookups by facet, and
            // the extra index covers lookups by tag.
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

            // A kkt belongs to one kkt list. RegId is required and up to 20 characters, and its
            // index is not unique, so the same RegId can appear in several lists.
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

            // Named list that owns kkt rows. Deleting a list cascades to its kkts and to both
            // campaign link tables that point at it.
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

            // Links a publisher to a campaign, with a separate non-unique index on each id.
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

            // Tag names use citext with a unique index, so tags that differ only in case collide,
            // just as brand names do.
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

            // After Up, the track entity holds both the original total and average figures and the
            // four reward fields copied from them. Past the key, its properties are listed
            // alphabetically, so the pairs are not adjacent.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // AverageObjectsAmount is the source that Up copies into
                    // AverageRewardObjectsAmount, declared on the next property with the same
                    // decimal type.
                    b.Property<decimal>("AverageObjectsAmount")
                        .HasColumnName("average_objects_amount");

                    b.Property<decimal>("AverageRewardObjectsAmount")
                        .HasColumnName("average_reward_objects_amount");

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

                    // The reward amount, count and limited amount mirror TotalObjectsAmount,
                    // TotalObjectsCount and TotalObjectsLimitedAmount further down, with matching
                    // long, float and long types.
                    b.Property<long>("RewardObjectsAmount")
                        .HasColumnName("reward_objects_amount");

                    b.Property<float>("RewardObjectsCount")
                        .HasColumnName("reward_objects_count");

                    b.Property<long>("RewardObjectsLimitedAmount")
                        .HasColumnName("reward_objects_limited_amount");

                    b.Property<int>("Stage")
                        .HasColumnName("stage");

                    // TotalCashback is a long with no reward counterpart, and Up does not touch
                    // it.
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

                    // Tracks are indexed by campaign and by publisher. PublisherCustomerId has no
                    // index of its own.
                    b.HasIndex("CampaignId")
                        .HasName("ix_track_campaign_id");

                    b.HasIndex("PublisherId")
                        .HasName("ix_track_publisher_id");

                    b.ToTable("track");
                });

            // One row per receipt counted toward a track. Cashback is a long, with an optional
            // currency code of up to 10 characters.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // CreatedByRequestId and PromoId are nullable Guids, so a receipt can be
                    // stored without either.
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

            // Item-level counterpart of track_receipt. Each row names a receipt item and a
            // position, with its own cashback and currency.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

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

                    // Position is an int with no index or uniqueness rule, so nothing here stops
                    // two items on one receipt from sharing a position.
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

            // Second pass over the entities, adding foreign keys once every target entity exists.
            // Some links use WithMany() with no argument, which means the principal has no
            // collection navigation back to the dependent.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    // Optional link through the nullable BrandId with no delete behaviour set,
                    // unlike the cascading links below. Deleting a brand does not remove its
                    // campaigns through this constraint.
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany()
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_campaign_brand_brand_id");

                    // Optional owner link with the inverse collection Campaigns on the owner. Like
                    // the brand link, it does not cascade.
                    b.HasOne("Campaign.Storage.CampaignOwner", "Owner")
                        .WithMany("Campaigns")
                        .HasForeignKey("OwnerId")
                        .HasConstraintName("fk_campaign_campaign_owner_owner_id");
                });

            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    // Both links of campaign_facetgroup cascade, so deleting either the campaign
                    // or the facet group removes the linking row.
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

            modelBuilder.Entity("Campaign.Storage.CampaignKktList", b =>
                {
                    // Campaign.OnlyForKktLists is the navigation over this table. Deleting the
                    // campaign or the kkt list removes the link.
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

            modelBuilder.Entity("Campaign.Storage.ExceptedCampaignKktList", b =>
                {
                    // Exclusions hang off Campaign.ExceptForKktLists. The kkt list side has no
                    // inverse navigation, but it still cascades.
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

            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    // Facets point at brands through an optional key with no cascade, so deleting
                    // a brand does not remove its facets through this constraint.
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            modelBuilder.Entity("Campaign.Storage.FacetGroupFacet", b =>
                {
                    // Deleting a facet group or a facet removes the facetgroup_facet rows that
                    // join them.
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
                    // The facet link has no navigation on FacetTag, only the FacetTags collection
                    // on Facet. Deleting either a facet or a tag removes the join row.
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

            // Kkt rows are removed with their kkt list.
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

            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    // Tracks cascade from campaigns, and the two links below cascade from tracks.
                    // Deleting one campaign therefore removes its tracks, then every track_receipt
                    // and track_receiptitem row under those tracks.
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    // Each track receipt needs an existing track, and goes when its track is
                    // deleted.
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    // Track receipt items follow the same rule, depending on the track directly
                    // rather than through track_receipt.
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
