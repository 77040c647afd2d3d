/*
 * Adds a PostgreSQL full-text search configuration, public.russian_nostop, which stems Russian
 * words like the built-in russian configuration but keeps stop words instead of dropping them. Up
 * first creates a snowball dictionary that has no stop-word list. It then creates a configuration
 * copied from pg_catalog.russian and points its word token types at that dictionary. Down drops
 * both objects in reverse dependency order. BuildTargetModel only restates the EF Core entity
 * model, which the raw SQL leaves unchanged, because EF cannot model or track text search objects.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// Ties this migration to CampaignDbContext, so the EF Core tools and Database.Migrate apply it
    /// only for that context. EF sorts migrations by the id in the Migration attribute and writes
    /// that id to its history table once the migration is applied. If the id changes, EF sees an
    /// unapplied migration and runs Up again, which fails here because the dictionary and
    /// configuration already exist.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190425103938_RemoveStopWordsFromFacetNames")]
    public class RemoveStopWordsFromFacetNames : Migration
    {
        /// <summary>
        /// The configuration's ALTER MAPPING names russian_stem_nostop, so the dictionary statement
        /// must run first or the second statement fails. Passing false as suppressTransaction keeps
        /// both statements inside the migration's transaction. If the second statement fails, the
        /// dictionary creation is rolled back too, and the migration can be retried cleanly.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // A snowball dictionary given no StopWords option stems every word and discards none,
            // whereas the built-in russian_stem dictionary carries a Russian stop-word list. The
            // name is unqualified, so PostgreSQL creates it in the first schema of the current
            // search_path. The statement fails if a dictionary with that name already exists
            // there.
            migrationBuilder.Sql(
                @"CREATE TEXT SEARCH DICTIONARY russian_stem_nostop (
                                    Template = snowball, 
                                    Language = russian);", false);

            // COPY starts the configuration with every token-type mapping of pg_catalog.russian.
            // The ALTER then replaces the dictionary list for the six listed word token types with
            // russian_stem_nostop alone, so ASCII words are also run through the Russian stemmer.
            // Unlisted token types, such as numbers, URLs or email addresses, keep their copied
            // mappings. For example, a name made only of stop words gives an empty tsvector under
            // pg_catalog.russian but a non-empty one under public.russian_nostop.
            migrationBuilder.Sql(
                @"CREATE TEXT SEARCH CONFIGURATION public.russian_nostop ( COPY = pg_catalog.russian );
                                    ALTER TEXT SEARCH CONFIGURATION public.russian_nostop
                                    ALTER MAPPING FOR asciiword, asciihword, hword_asciipart, hword, hword_part, word WITH russian_stem_nostop;",
                    false);
        }

        /// <summary>
        /// Reverses Up. The configuration is dropped before the dictionary because its mappings
        /// depend on the dictionary, and a DROP without CASCADE refuses to remove a dictionary that
        /// is still in use. Neither statement uses IF EXISTS, so Down fails if either object has
        /// already been removed by hand.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"DROP TEXT SEARCH CONFIGURATION public.russian_nostop", false);
            // Unqualified as in Up, so the name resolves through the search_path and must land in
            // the same schema the dictionary was created in.
            migrationBuilder.Sql(@"DROP TEXT SEARCH DICTIONARY russian_stem_nostop", false);
        }

        /// <summary>
        /// Describes the entity model as it stands after this migration. EF Core reads it as the
        /// migration's target model and never runs it against the database, so editing it changes
        /// neither the schema nor what Up and Down do. Because Up touches no tables or columns,
        /// nothing here mentions the text search objects.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // SerialColumn sets the default strategy for generated integer keys, but every key
            // below is a Guid or a pair of Guids, so it affects no column shown. The value 63 is
            // PostgreSQL's identifier length limit; EF shortens any generated key, index or
            // constraint name that would exceed it.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Brand ids are Guids marked ValueGeneratedOnAdd with no default SQL, so EF Core
            // assigns a new Guid itself when a Brand with an empty id is inserted. Every Id key
            // below is configured the same way.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // citext compares case-insensitively, so the unique index ix_brand_name
                    // rejects 'ACME' when 'Acme' already exists. The citext extension must be
                    // installed in the database for this column type.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("citext")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    b.ToTable("brand");
                });

            // Code is required and unique through ix_campaign_code, while Name has no IsRequired
            // and may be null. StartedAt and FinishedAt have separate single-column indexes, so a
            // range filter on either bound can use one.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Budget")
                        .HasColumnName("budget");

                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // ValueGeneratedOnAdd combined with HasDefaultValue makes EF leave the column
                    // out of the INSERT when Currency is null, and the database then writes 'RUB'.
                    // Any non-null value is sent as given. IsRequired makes the column NOT NULL,
                    // and HasMaxLength(10) makes it varchar(10).
                    b.Property<string>("Currency")
                        .IsRequired()
                        .ValueGeneratedOnAdd()
                        .HasColumnName("currency")
                        .HasMaxLength(10)
                        .HasDefaultValue("RUB");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    b.Property<System.DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // string[] maps to a PostgreSQL text[] column. Neither Images nor Retailers
                    // has an index, so filtering on array contents scans the table.
                    b.Property<string[]>("Images")
                        .HasColumnType("text[]")
                        .HasColumnName("images");

                    // MarkupTags is held in the entity as a raw string but stored as jsonb.
                    // PostgreSQL parses the text on write, so an insert or update with text that
                    // isn't valid JSON fails.
                    b.Property<string>("MarkupTags")
                        .HasColumnType("jsonb")
                        .HasColumnName("markup_tags");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description");

                    b.Property<string>("ProductsTitle")
                        .HasColumnName("products_title");

                    b.Property<string[]>("Retailers")
                        .HasColumnType("text[]")
                        .HasColumnName("retailers");

                    b.Property<System.DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    b.Property<int>("Status")
                        .HasColumnName("status");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    b.HasIndex("Code")
                        .IsUnique()
                        .HasName("ix_campaign_code");

                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    b.ToTable("campaign");
                });

            // Links a campaign to a facet group and carries FacetCriteria as JSON for that link.
            // No constraint makes (CampaignId, FacetGroupId) unique, so the schema allows the same
            // pair more than once, each row under its own id.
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
                        .HasColumnType("jsonb")
                        .HasColumnName("facet_criteria");

                    b.Property<System.Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    // The default is the transaction's start time converted to UTC, as a timestamp
                    // without time zone. EF omits the column on insert only while UpdatedAt still
                    // holds DateTime's default value, so only then does the database fill it. The
                    // default never applies on update.
                    b.Property<System.DateTime>("UpdatedAt")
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

                    // Definition is required JSON stored as jsonb. Neither DefinitionVersion nor
                    // Version is marked as a concurrency token, so EF does not compare them when
                    // it saves changes.
                    b.Property<string>("Definition")
                        .IsRequired()
                        .HasColumnType("jsonb")
                        .HasColumnName("definition");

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

            // Facet is the most heavily indexed entity. It has B-tree indexes on its foreign-key
            // and time columns and GIN indexes for text, JSON and array searches.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode");

                    // BrandId is nullable, so a facet may have no brand. BrandName is a separate
                    // column of up to 30 characters and is not tied to the brand row.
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

                    // Name is required and varchar(256). Together with RetailerInn it forms the
                    // unique index ix_facet_name_retailer_inn, so the same name may appear once
                    // per RetailerInn value but not twice for one value. Unlike the brand and tag
                    // names, it is not citext, so 'Milk' and 'milk' count as different names.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(256);

                    // The model defines no computation of NameTsv from Name. This migration
                    // neither alters the column nor recomputes stored values, so existing vectors
                    // stay as they were built.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // When Properties is null on insert, EF omits the column and the row gets an
                    // empty JSON object. The column itself is not marked required.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("jsonb")
                        .HasColumnName("properties")
                        .HasDefaultValueSql("jsonb('{}')");

                    b.Property<string>("RetailerInn")
                        .IsRequired()
                        .HasColumnName("retailer_inn")
                        .HasMaxLength(12);

                    b.Property<string>("RetailerName")
                        .HasColumnName("retailer_name")
                        .HasMaxLength(50);

                    // Each array element is varchar(30), so writing a tag longer than 30
                    // characters fails.
                    b.Property<string[]>("Tags")
                        .HasColumnType("varchar(30)[]")
                        .HasColumnName("tags");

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

                    // A GIN index with gin_trgm_ops indexes the trigrams of Name. PostgreSQL can
                    // then use it for LIKE and ILIKE patterns, including ones with a leading
                    // wildcard, and for pg_trgm similarity operators. The pg_trgm extension must
                    // be installed.
                    b.HasIndex("Name")
                        .HasName("ix_facet_name")
                        .HasAnnotation("Npgsql:IndexMethod", "gin")
                        .HasAnnotation("Npgsql:IndexOperators", new[] { "gin_trgm_ops" });

                    // GIN over the tsvector column serves @@ full-text matches against NameTsv.
                    b.HasIndex("NameTsv")
                        .HasName("ix_facet_name_tsv")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    // A jsonb GIN index with the default operator class supports containment (@>)
                    // and key-existence (?, ?|, ?&) queries on Properties.
                    b.HasIndex("Properties")
                        .HasName("ix_facet_properties")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    // A GIN index on the array supports @>, <@ and && on Tags, for example finding
                    // facets whose tags overlap a given list.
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

            // FacetGroup has no index besides its key, so names are not unique.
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

            // Joins facet groups to facets under a surrogate Guid key. Nothing makes
            // (FacetGroupId, FacetId) unique, and each side has its own index for lookups from
            // either end.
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

                    b.HasKey("Id")
                        .HasName("pk_facetgroup_facet");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_facetgroup_facet_facet_group_id");

                    b.HasIndex("FacetId")
                        .HasName("ix_facetgroup_facet_facet_id");

                    b.ToTable("facetgroup_facet");
                });

            // The composite key (FacetId, TagId) allows each facet-tag pair only once. Lookups by
            // facet use the key's leading column, so the only extra index needed is on TagId.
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

            // PublisherId is indexed but has no relationship configured in this model, so the
            // database does not check it against any table.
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

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnType("citext")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.HasKey("Id")
                        .HasName("pk_tag");

                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_tag_name");

                    b.ToTable("tag");
                });

            // Track mixes numeric types. AverageObjectsAmount is decimal, stored as numeric.
            // TotalObjectsCount is float, a single-precision real, so whole counts above
            // 16,777,216 (2^24) can no longer all be stored exactly. The other totals are 64-bit
            // integers. PublisherId, like in PublisherCampaign, has no foreign key.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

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

            // ReceiptId is indexed but has no foreign key, and nothing makes a receipt unique per
            // track.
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

            // Each row records a receipt item's cashback and its Position within the receipt.
            // TrackId is the only relationship configured; ReceiptId and ReceiptItemId are only
            // indexed.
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

            // Relationships are configured after all entity types so every principal exists before
            // a foreign key refers to it. This second Entity call adds to the same
            // CampaignFacetGroup type configured above. Deleting a campaign or a facet group
            // deletes its link rows.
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

            // Deleting a campaign deletes its mechanics rows.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Unlike the other relationships, no OnDelete is given, so deleting a brand does not
            // cascade to its facets.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // A link row is deleted when either its facet group or its facet is deleted.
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

            // The dependent side has no navigation to Facet, while Facet exposes a FacetTags
            // collection. Tag has no collection back to FacetTag, hence the empty WithMany().
            // Deleting either a facet or a tag removes the pair.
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
                    // Deleting a campaign removes its tracks, and through the two relationships
                    // below, their receipts and receipt items. These cascades act only on DELETE;
                    // setting DeletedAt on a parent changes nothing in its children.
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    // Cascades from Track, so a receipt row disappears with its track. Deleting
                    // the row that ReceiptId points at leaves this row in place, since there is no
                    // foreign key on ReceiptId.
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    // Cascades from Track like TrackReceipt. Receipt items are not linked to
                    // TrackReceipt rows by any relationship here; the two only share TrackId and
                    // ReceiptId values.
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceiptItems")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receiptitem_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });
        }
    }
}
