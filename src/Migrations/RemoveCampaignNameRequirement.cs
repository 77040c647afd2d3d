/*
 * Makes the name column of the campaign table nullable while keeping its 100-character limit, and
 * can put the NOT NULL rule back. Up and Down are the two directions EF Core runs when it applies
 * or reverts this migration against PostgreSQL through Npgsql, and both touch only that one
 * column. BuildTargetModel records the whole entity model as it stands once Up has run: every
 * table, column, key, index and foreign key, with the Campaign entity's Name no longer marked
 * required. The two attributes on the class bind it to CampaignDbContext and give it the
 * identifier that EF Core uses to order it and record it as applied.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Campaign.Storage;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// DbContext limits this migration to CampaignDbContext, so the tools consider it only for that
    /// context. The Migration string orders it among the other migrations and is the id written to
    /// the migrations history table once it has been applied, so changing that string makes EF Core
    /// treat it as a different migration that has not yet run.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190214124303_RemoveCampaignNameRequirement")]
    public class RemoveCampaignNameRequirement : Migration
    {
        /// <summary>
        /// Applying this migration changes a single column definition and moves no data.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old* arguments describe the column as it was before: string, 100 characters and,
            // with oldNullable left at its default of false, NOT NULL. Type and length stay the
            // same, so only nullability changes. Existing rows keep their names, and new rows may
            // now omit one.
            migrationBuilder.AlterColumn<string>(
                name: "name",
                table: "campaign",
                maxLength: 100,
                nullable: true,
                oldClrType: typeof(string),
                oldMaxLength: 100);
        }

        /// <summary>
        /// Reverting this migration restores the NOT NULL rule on campaign.name with the same
        /// 100-character limit.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // oldNullable: true states the column as Up left it. Setting NOT NULL makes PostgreSQL
            // check every existing row, so if any campaign has a null name when this runs, the
            // statement fails and the rollback stops until those rows are given a name.
            migrationBuilder.AlterColumn<string>(
                name: "name",
                table: "campaign",
                maxLength: 100,
                nullable: false,
                oldClrType: typeof(string),
                oldMaxLength: 100,
                oldNullable: true);
        }

        /// <summary>
        /// Describes the full model after this migration, not only the changed column, so it has to
        /// agree with the state Up produces; here Campaign.Name appears without IsRequired. Nothing
        /// in this method touches the database. Only Up and Down change the schema.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Model-wide Npgsql settings: SerialColumn is the provider's value-generation
            // strategy, and 63 is PostgreSQL's limit on identifier length, which bounds every
            // table, key, index and constraint name declared below.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Every entity in this model has a Guid Id generated on add, snake_case column names
            // and a primary key named pk_ plus its table name. Brand, like most of them, also
            // carries created_at, updated_at and a nullable deleted_at.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // ManufacturerId is a non-nullable Guid, so every brand needs a manufacturer.
                    // It is indexed below and becomes the cascading foreign key declared in the
                    // relationship section.
                    b.Property<System.Guid>("ManufacturerId")
                        .HasColumnName("manufacturer_id");

                    // IsRequired makes this column NOT NULL, which differs from the Campaign name
                    // that this migration relaxes.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnName("name");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    b.HasIndex("ManufacturerId")
                        .HasName("ix_brand_manufacturer_id");

                    b.ToTable("brand");
                });

            // Campaign is the only entity whose definition this migration changes.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Budget")
                        .HasColumnName("budget");

                    // Code is required, and the index declared on it below is not unique, so the
                    // database accepts two campaigns with the same code.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnName("code");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    b.Property<System.DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // A string[] property is stored as a PostgreSQL text array in one column
                    // rather than in a child table. Retailers below follows the same pattern.
                    b.Property<string[]>("Images")
                        .HasColumnName("images")
                        .HasColumnType("text[]");

                    // The CLR type is string but the column is jsonb, so PostgreSQL parses the
                    // text on write and rejects anything that is not valid JSON.
                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    // Name has no IsRequired, unlike the matching property on Brand, Facet,
                    // FacetGroup and Manufacturer. That keeps this snapshot in step with the
                    // nullable column Up creates. The 100-character limit still applies.
                    b.Property<string>("Name")
                        .HasMaxLength(100)
                        .HasColumnName("name");

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description");

                    b.Property<string>("ProductsTitle")
                        .HasColumnName("products_title");

                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<System.DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    // Status is stored as a plain integer column; the model adds no check on its
                    // range.
                    b.Property<int>("Status")
                        .HasColumnName("status");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    b.HasIndex("Code")
                        .HasName("ix_campaign_code");

                    // FinishedAt and StartedAt get separate single-column indexes rather than one
                    // composite index.
                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    b.ToTable("campaign");
                });

            // CampaignFacetGroup links Campaign and FacetGroup through a row with its own Id.
            // There is no unique index on the CampaignId and FacetGroupId pair, so the database
            // allows the same pair more than once.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    // This Code has no IsRequired, so it may be null, unlike Campaign.Code; the
                    // 100-character limit still holds.
                    b.Property<string>("Code")
                        .HasMaxLength(100)
                        .HasColumnName("code");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<System.Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    b.HasKey("Id")
                        .HasName("pk_campaign_facetgroup");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_facetgroup_campaign_id");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_campaign_facetgroup_facet_group_id");

                    b.ToTable("campaign_facetgroup");
                });

            // CampaignMechanics hangs off a campaign through CampaignId. Its class and definition
            // columns are both NOT NULL.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<System.Guid>("CampaignId")
                        .HasColumnName("campaign_id");

                    b.Property<string>("Class")
                        .IsRequired()
                        .HasMaxLength(100)
                        .HasColumnName("class");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // Definition is required and stored as jsonb, so a row needs valid JSON text
                    // here; null or empty input is rejected by the database.
                    b.Property<string>("Definition")
                        .IsRequired()
                        .HasColumnName("definition")
                        .HasColumnType("jsonb");

                    // DefinitionVersion and Version are two separate integer columns with no
                    // default value or constraint declared in this model.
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

            // Facet carries the most indexing in the model: btree indexes on timestamps and name,
            // GIN indexes on the search, JSON and array columns, and one unique composite index.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<System.Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode");

                    // BrandId is a nullable Guid, so a facet may exist without a brand. BrandName
                    // is a separate column and is not tied to it by any constraint.
                    b.Property<System.Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    b.Property<string>("BrandName")
                        .HasMaxLength(30)
                        .HasColumnName("brand_name");

                    b.Property<System.DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<System.DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasMaxLength(256)
                        .HasColumnName("name");

                    // NpgsqlTsVector maps to PostgreSQL's tsvector type. This model declares no
                    // default or computed value for it, so it holds only what callers write.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // Inserts that leave Properties unset get the database default jsonb('{}'), an
                    // empty JSON object. ValueGeneratedOnAdd tells EF Core that the database
                    // supplies the value, so EF reads it back after the insert.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasDefaultValueSql("jsonb('{}')")
                        .HasColumnName("properties")
                        .HasColumnType("jsonb");

                    // RetailerInn is required, limited to 12 characters, and is part of the unique
                    // index with Name below.
                    b.Property<string>("RetailerInn")
                        .IsRequired()
                        .HasMaxLength(12)
                        .HasColumnName("retailer_inn");

                    b.Property<string>("RetailerName")
                        .HasMaxLength(50)
                        .HasColumnName("retailer_name");

                    // Unlike the text[] columns on Campaign, the Tags elements are varchar(30), so
                    // PostgreSQL rejects any single tag longer than 30 characters.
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

                    b.HasIndex("Name")
                        .HasName("ix_facet_name");

                    // The NameTsv, Properties and Tags indexes use GIN, the PostgreSQL index
                    // method suited to tsvector, jsonb and array values. A default btree index
                    // would not serve containment or full-text matches on these columns.
                    b.HasIndex("NameTsv")
                        .HasName("ix_facet_name_tsv")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("Properties")
                        .HasName("ix_facet_properties")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("Tags")
                        .HasName("ix_facet_tags")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    b.HasIndex("UpdatedAt")
                        .HasName("ix_facet_updated_at");

                    // This unique index lets the same Name appear only once for each RetailerInn.
                    // For example, two facets named alike are accepted only if their RetailerInn
                    // values differ. The single-column index on Name above is separate and not
                    // unique.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // FacetGroup requires a name of at most 100 characters, and Description is unbounded
            // and optional. It declares no indexes beyond its primary key.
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
                        .HasMaxLength(100)
                        .HasColumnName("name");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_facetgroup");

                    b.ToTable("facetgroup");
                });

            // FacetGroupFacet links FacetGroup and Facet through a row with its own Id. It
            // declares no unique index on the pair, so the same facet can be linked to one group
            // more than once.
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

            // Manufacturer is the parent of Brand. Deleting one cascades to its brands through the
            // relationship declared below.
            modelBuilder.Entity("Campaign.Storage.Manufacturer", b =>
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
                        .HasMaxLength(100)
                        .HasColumnName("name");

                    b.Property<System.DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_manufacturer");

                    b.ToTable("manufacturer");
                });

            // PublisherId is indexed, but this model declares no relationship for it, so the
            // database does not check it against another table. Only CampaignId becomes a foreign
            // key.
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

            // Track stores its totals in mixed column types: decimal for the average, long for the
            // cash and amount totals, int for the receipt count and float for the object count.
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

                    // PublisherCustomerId is an optional string with no length limit, while
                    // PublisherId is a required Guid. Neither one is a foreign key in this model.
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

            // TrackReceipt belongs to a track through TrackId. ReceiptId is indexed but has no
            // relationship declared in this model.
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

            // TrackReceiptItem carries both ReceiptId and ReceiptItemId alongside TrackId. Only
            // TrackId is a foreign key here, and Position is a plain integer with no uniqueness
            // rule.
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

            // Relationships are declared in this second pass, after every entity's columns, keys
            // and indexes have been described above.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    // Deleting a manufacturer cascades to its brands. Facets that point at those
                    // brands are not deleted, because the Facet relationship below sets no
                    // cascade.
                    b.HasOne("Campaign.Storage.Manufacturer", "Manufacturer")
                        .WithMany("Brands")
                        .HasForeignKey("ManufacturerId")
                        .HasConstraintName("fk_brand_manufacturer_manufacturer_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
                {
                    // A CampaignFacetGroup row is removed when either its campaign or its facet
                    // group is deleted, since both foreign keys cascade.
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

            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // This relationship sets no OnDelete, unlike all the others in this model, and BrandId
            // is nullable, so it is the only optional relationship here.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // Deleting either a facet group or a facet removes the FacetGroupFacet rows that link
            // them.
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

            // Deleting a campaign cascades here, as it does for its facet groups, mechanics and
            // tracks.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // The cascade runs in a chain: deleting a campaign deletes its tracks, and each
            // deleted track then deletes its track_receipt and track_receiptitem rows through the
            // two relationships that follow.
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

            // TrackReceiptItem cascades from Track directly, not from TrackReceipt. An item is
            // removed with its track even if its receipt row is kept.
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
