/*
 * Reshapes the facet table in PostgreSQL through Entity Framework Core migrations and links
 * campaigns to brands with a cascading foreign key. Up drops the unique name index and the inns
 * array column, renames bar_code, and widens name. It then adds retailer, brand, tag, JSON
 * property and full-text columns with their indexes. Uniqueness of name alone is replaced by
 * uniqueness of the pair name plus retailer_inn. Down reverses the steps in the opposite order, so
 * the foreign key and indexes go before the columns they cover. BuildTargetModel records the whole
 * entity model as it stands once Up has run.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using NpgsqlTypes;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// The attribute binds this migration to CampaignDbContext. Its identifier places it among the
    /// context's other migrations, which the tooling applies in identifier order and records in its
    /// history table once applied.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20190124144256_RefactorFacetType")]
    public class RefactorFacetType : Migration
    {
        /// <summary>
        /// Steps run in the order written, and later steps rely on earlier ones. For example, the
        /// composite unique index near the end needs retailer_inn to exist and already hold a value
        /// on every row.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The unique index on name goes first, which lifts the rule that no two facets share a
            // name. The index is rebuilt below as non-unique, and uniqueness moves to the name
            // plus retailer_inn pair.
            migrationBuilder.DropIndex(
                name: "ix_facet_name",
                table: "facet");

            // Dropping inns discards every value it held. Down re-creates the column with nulls
            // only, so these values do not come back on rollback.
            migrationBuilder.DropColumn(
                name: "inns",
                table: "facet");

            // A rename keeps the column's data and type; only SQL and mappings that still use
            // bar_code stop working.
            migrationBuilder.RenameColumn(
                name: "bar_code",
                table: "facet",
                newName: "barcode");

            // Widening varchar from 255 to 256 keeps every existing value valid, so this step
            // cannot fail on current data. The old length arguments describe the column as it was
            // before the change.
            migrationBuilder.AlterColumn<string>(
                name: "name",
                table: "facet",
                maxLength: 256,
                nullable: false,
                oldClrType: typeof(string),
                oldMaxLength: 255);

            // Nullable with no default, so existing rows get null and the add needs no backfill.
            migrationBuilder.AddColumn<string>(
                name: "brand_name",
                table: "facet",
                maxLength: 30,
                nullable: true);

            // tsvector column for PostgreSQL full-text search. Nothing in this migration fills it,
            // so existing rows hold null until something writes a vector.
            migrationBuilder.AddColumn<NpgsqlTsVector>(
                name: "name_tsv",
                table: "facet",
                nullable: true);

            // The column is NOT NULL, so existing rows need a value. The SQL default jsonb('{}')
            // fills each one with an empty JSON object, and later inserts that omit the column get
            // the same.
            migrationBuilder.AddColumn<string>(
                name: "properties",
                table: "facet",
                type: "jsonb",
                nullable: false,
                defaultValueSql: "jsonb('{}')");

            // Also NOT NULL, so existing rows are backfilled with the given default. char(12) is
            // fixed width, so PostgreSQL pads shorter values with trailing spaces to 12
            // characters.
            migrationBuilder.AddColumn<string>(
                name: "retailer_inn",
                table: "facet",
                type: "char(12)",
                maxLength: 12,
                nullable: false,
                defaultValue: "");

            // Nullable varchar(50); existing rows get null.
            migrationBuilder.AddColumn<string>(
                name: "retailer_name",
                table: "facet",
                maxLength: 50,
                nullable: true);

            // PostgreSQL array whose elements are each limited to 30 characters. The type puts no
            // limit on how many elements a row holds.
            migrationBuilder.AddColumn<string[]>(
                name: "tags",
                table: "facet",
                type: "varchar(30)[]",
                nullable: true);

            // Plain B-tree index on created_at; B-tree is used because no index method annotation
            // is given.
            migrationBuilder.CreateIndex(
                name: "ix_facet_created_at",
                table: "facet",
                column: "created_at");

            // Re-created without unique, so several facets may now share a name as long as their
            // retailer_inn differs. The index still serves lookups by name alone.
            migrationBuilder.CreateIndex(
                name: "ix_facet_name",
                table: "facet",
                column: "name");

            // The annotation makes Npgsql build the index USING gin. GIN suits tsvector matching
            // with the @@ operator, which a B-tree cannot serve.
            migrationBuilder.CreateIndex(
                name: "ix_facet_name_tsv",
                table: "facet",
                column: "name_tsv")
                .Annotation("Npgsql:IndexMethod", "gin");

            // GIN on jsonb supports the containment and key-existence operators such as @> and ?,
            // so filters on property values can use this index.
            migrationBuilder.CreateIndex(
                name: "ix_facet_properties",
                table: "facet",
                column: "properties")
                .Annotation("Npgsql:IndexMethod", "gin");

            // GIN on an array column supports the @>, <@ and && operators, for finding facets that
            // carry given tags.
            migrationBuilder.CreateIndex(
                name: "ix_facet_tags",
                table: "facet",
                column: "tags")
                .Annotation("Npgsql:IndexMethod", "gin");

            // B-tree index on updated_at for range and ordering queries, like the created_at index
            // above.
            migrationBuilder.CreateIndex(
                name: "ix_facet_updated_at",
                table: "facet",
                column: "updated_at");

            // Enforces one facet per name and retailer_inn pair. Building it cannot fail on
            // existing rows: name was unique before this migration, so every existing pair already
            // differs in name, whatever retailer_inn was backfilled with.
            migrationBuilder.CreateIndex(
                name: "ix_facet_name_retailer_inn",
                table: "facet",
                columns: new[] { "name", "retailer_inn" },
                unique: true);

            // The index on campaign.brand_id comes before the foreign key. PostgreSQL does not
            // index referencing columns on its own, and without this index each brand delete would
            // scan campaign to find the rows to cascade.
            migrationBuilder.CreateIndex(
                name: "ix_campaign_brand_id",
                table: "campaign",
                column: "brand_id");

            // Adding the constraint checks every existing campaign row, so this step fails if any
            // brand_id has no matching brand.id. With Cascade, deleting a brand deletes its
            // campaigns, and through the cascades in the model below also their tracks, receipts
            // and link rows.
            migrationBuilder.AddForeignKey(
                name: "fk_campaign_brand_brand_id",
                table: "campaign",
                column: "brand_id",
                principalTable: "brand",
                principalColumn: "id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <summary>
        /// Undoes Up in reverse order: the foreign key and indexes go before the columns and the
        /// rename. ix_facet_name is dropped as a plain index and re-created as unique at the end.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the constraint first means brands can again be deleted without touching
            // campaigns.
            migrationBuilder.DropForeignKey(
                name: "fk_campaign_brand_brand_id",
                table: "campaign");

            // Dropping a column would also remove indexes on it. However, created_at and name stay
            // in the table, so their indexes must be dropped explicitly.
            migrationBuilder.DropIndex(
                name: "ix_facet_created_at",
                table: "facet");

            // This non-unique index must go before the unique index with the same name can be
            // created at the end of Down.
            migrationBuilder.DropIndex(
                name: "ix_facet_name",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_facet_name_tsv",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_facet_properties",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_facet_tags",
                table: "facet");

            migrationBuilder.DropIndex(
                name: "ix_facet_updated_at",
                table: "facet");

            // Removes the pair uniqueness before retailer_inn itself is dropped below.
            migrationBuilder.DropIndex(
                name: "ix_facet_name_retailer_inn",
                table: "facet");

            // The campaign index goes after the foreign key it supported.
            migrationBuilder.DropIndex(
                name: "ix_campaign_brand_id",
                table: "campaign");

            // Column drops discard all data in brand_name, name_tsv, properties, retailer_inn,
            // retailer_name and tags; none of it survives the rollback.
            migrationBuilder.DropColumn(
                name: "brand_name",
                table: "facet");

            migrationBuilder.DropColumn(
                name: "name_tsv",
                table: "facet");

            migrationBuilder.DropColumn(
                name: "properties",
                table: "facet");

            migrationBuilder.DropColumn(
                name: "retailer_inn",
                table: "facet");

            migrationBuilder.DropColumn(
                name: "retailer_name",
                table: "facet");

            migrationBuilder.DropColumn(
                name: "tags",
                table: "facet");

            // Restores the old column name; the data in the column is untouched.
            migrationBuilder.RenameColumn(
                name: "barcode",
                table: "facet",
                newName: "bar_code");

            // Narrowing back to varchar(255) makes PostgreSQL check existing values. It fails if
            // any name holds 256 characters, which Up allowed: a single 256-character name written
            // after Up stops Down here.
            migrationBuilder.AlterColumn<string>(
                name: "name",
                table: "facet",
                maxLength: 255,
                nullable: false,
                oldClrType: typeof(string),
                oldMaxLength: 256);

            // inns comes back as a nullable char(12) array with null in every row, since Up
            // discarded its values.
            migrationBuilder.AddColumn<string[]>(
                name: "inns",
                table: "facet",
                type: "char(12)[]",
                nullable: true);

            // The unique index fails to build if two facets share a name, which Up permitted for
            // different retailer_inn values. For example, two rows with the same name under two
            // retailers would block this step.
            migrationBuilder.CreateIndex(
                name: "ix_facet_name",
                table: "facet",
                column: "name",
                unique: true);
        }

        /// <summary>
        /// Describes the entity model as it stands once Up has run: column names, types, keys,
        /// indexes and relationships. Every entity and property is named by string, so this
        /// description does not depend on the current CLR classes.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // SerialColumn is the Npgsql strategy for database-generated integer keys. The keys
            // here are Guid values generated on add, which EF fills on the client.
            // MaxIdentifierLength 63 is PostgreSQL's identifier limit, and EF keeps the names it
            // derives within it.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // A brand belongs to a manufacturer through manufacturer_id, which is indexed for
            // joins and for the cascade from manufacturer.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    // All entities in this model share this shape: a Guid key generated on add, a
                    // non-null created_at and a nullable deleted_at.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<Guid>("ManufacturerId")
                        .HasColumnName("manufacturer_id");

                    // IsRequired with HasMaxLength(100) maps to varchar(100) NOT NULL in
                    // PostgreSQL.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_brand");

                    b.HasIndex("ManufacturerId")
                        .HasName("ix_brand_manufacturer_id");

                    b.ToTable("brand");
                });

            // A campaign belongs to a brand. budget is a nullable decimal, so a campaign may have
            // no budget.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<Guid>("BrandId")
                        .HasColumnName("brand_id");

                    b.Property<decimal?>("Budget")
                        .HasColumnName("budget");

                    // char(100) is fixed width, so stored codes are padded with spaces to 100
                    // characters. PostgreSQL ignores that trailing padding when comparing char
                    // values.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasColumnType("char(100)")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    b.Property<DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // images and retailers are text arrays, and markup_tags is jsonb with no
                    // default and no index.
                    b.Property<string[]>("Images")
                        .HasColumnName("images")
                        .HasColumnType("text[]");

                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description");

                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    // ix_campaign_brand_id here is the index that Up creates for the new foreign
                    // key.
                    b.HasIndex("BrandId")
                        .HasName("ix_campaign_brand_id");

                    b.HasIndex("Code")
                        .HasName("ix_campaign_code");

                    // The finished_at and started_at indexes serve range queries over campaign
                    // periods.
                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    b.ToTable("campaign");
                });

            // Links campaigns to facet groups, one row per link, with an index on each side. The
            // key is its own Guid with no unique index on the pair, so the model allows the same
            // pair more than once.
            modelBuilder.Entity("Campaign.Storage.CampaignFacetGroup", b =>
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

                    b.Property<Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    b.HasKey("Id")
                        .HasName("pk_campaign_facetgroup");

                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_facetgroup_campaign_id");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_campaign_facetgroup_facet_group_id");

                    b.ToTable("campaign_facetgroup");
                });

            // Stores a required jsonb definition with an integer definition_version, alongside a
            // separate integer version, a required class name and two flags.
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

            // Facet as it stands after Up, matching the columns and indexes added there. brand_id
            // is nullable, so a facet need not belong to a brand.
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

                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasMaxLength(256);

                    b.Property<NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // With HasDefaultValueSql and ValueGeneratedOnAdd, EF leaves properties out of
                    // an insert while it holds the CLR default of null. The database then applies
                    // jsonb('{}'), and EF reads the stored value back.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("properties")
                        .HasColumnType("jsonb")
                        .HasDefaultValueSql("jsonb('{}')");

                    // Required and NOT NULL, unlike retailer_name, so every facet carries a
                    // retailer_inn, which forms part of the unique key below.
                    b.Property<string>("RetailerInn")
                        .IsRequired()
                        .HasColumnName("retailer_inn")
                        .HasColumnType("char(12)")
                        .HasMaxLength(12);

                    b.Property<string>("RetailerName")
                        .HasColumnName("retailer_name")
                        .HasMaxLength(50);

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

                    b.HasIndex("Name")
                        .HasName("ix_facet_name");

                    // The three GIN annotations match those in Up, so this model and the database
                    // agree on the index method.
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

                    // The same composite unique index that Up creates. It is the only unique index
                    // on facet in this model.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // A facet group has a required name and an optional description. It links to campaigns
            // through CampaignFacetGroup and to facets through FacetGroupFacet.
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

            // Link table between facet groups and facets, indexed on each foreign key.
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

            // Manufacturer sits at the root of the cascade chain configured below; deleting one
            // removes its brands.
            modelBuilder.Entity("Campaign.Storage.Manufacturer", b =>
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
                        .HasName("pk_manufacturer");

                    b.ToTable("manufacturer");
                });

            // Links campaigns to publisher ids. publisher_id is indexed but has no relationship
            // configured in this model.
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

            // Holds counts as int and amounts and cashback as decimal for one campaign and
            // publisher, plus an int stage and an active flag. publisher_id again has no
            // relationship configured here.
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

                    b.Property<string>("PublisherCustomerId")
                        .HasColumnName("publisher_customer_id");

                    b.Property<Guid>("PublisherId")
                        .HasColumnName("publisher_id");

                    b.Property<int>("ReceiptsCount")
                        .HasColumnName("receipts_count");

                    b.Property<int>("Stage")
                        .HasColumnName("stage");

                    b.Property<decimal>("TotalCashback")
                        .HasColumnName("total_cashback");

                    b.Property<decimal>("TotalObjectsAmount")
                        .HasColumnName("total_objects_amount");

                    b.Property<int>("TotalObjectsCount")
                        .HasColumnName("total_objects_count");

                    b.Property<decimal>("TotalObjectsLimitedAmount")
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

            // Attaches receipts to a track. receipt_id is indexed but has no relationship
            // configured in this model.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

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

            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // position is a plain int with no uniqueness rule within a receipt or track.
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

            // Relationships follow once all entities are declared. Brand to Manufacturer is
            // required and cascades, and WithMany("Brands") names the collection on Manufacturer.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    b.HasOne("Campaign.Storage.Manufacturer", "Manufacturer")
                        .WithMany("Brands")
                        .HasForeignKey("ManufacturerId")
                        .HasConstraintName("fk_brand_manufacturer_manufacturer_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // WithMany() without a name means Brand has no navigation collection of campaigns;
            // this is the relationship Up adds to the database. Deleting a manufacturer thus
            // removes its brands and their campaigns. Through the rules below, that also removes
            // each campaign's facet group links, mechanics, publisher links and tracks, together
            // with the tracks' receipts and receipt items.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany()
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_campaign_brand_brand_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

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

            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // No OnDelete is set and brand_id is nullable, so this relationship is optional.
            // Unlike the others here, deleting a brand does not cascade to its facets.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // A link row is removed when either its facet group or its facet is deleted.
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

            // Publisher links are removed together with their campaign.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Tracks are removed together with their campaign, and their receipts and receipt
            // items follow through the two rules below.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Receipt rows cascade only from track; receipt_id has no relationship configured in
            // this model.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Receipt item rows likewise cascade only from track, not from receipt_id or
            // receipt_item_id.
            modelBuilder.Entity("Campaign.Storage.TrackReceiptItem", b =>
                {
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
