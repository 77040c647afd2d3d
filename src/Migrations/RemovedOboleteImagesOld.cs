/*
 * Drops the images_old array column from the campaign table and, on rollback, adds it back empty;
 * the migration belongs to CampaignDbContext. The migrator calls Up or Down. BuildTargetModel
 * changes nothing in the database; it records the whole model as it stands once Up has run. That
 * record first declares each entity's columns, keys and indexes by string name. A second pass then
 * adds the foreign-key links, so every HasOne names an entity that is already on the builder.
 * Because the types are named by string, the record does not depend on the current entity classes.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Campaign.Storage;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System;

namespace Campaign.Storage.Migrations
{
    /// <summary>
    /// The DbContext attribute ties this migration to CampaignDbContext, so tooling for that
    /// context finds it. The Migration attribute's id is what the migrator sorts by and writes to
    /// its history table. If the id changed, a database that already ran this step would treat it
    /// as new and try to drop images_old a second time.
    /// </summary>
    [DbContext(typeof(CampaignDbContext))]
    [Migration("20191117113354_RemovedOboleteImagesOld")]
    public class RemovedOboleteImagesOld : Migration
    {
        /// <summary>
        /// Run only against a campaign table that still has images_old. The step has no condition,
        /// and it takes every value stored in that column with it.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This touches only images_old. The separate jsonb images column on campaign, listed
            // in the model below, keeps its data.
            migrationBuilder.DropColumn(
                name: "images_old",
                table: "campaign");
        }

        /// <summary>
        /// Reverses Up by restoring the column's shape only. Whatever the column held before Up ran
        /// cannot be brought back by this step.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // nullable: true lets the column be added to a table that already has rows without
            // giving a default. For example, with 500 campaign rows, each of them gets images_old
            // = NULL. The explicit text[] type matches the string[] CLR type.
            migrationBuilder.AddColumn<string[]>(
                name: "images_old",
                table: "campaign",
                type: "text[]",
                nullable: true);
        }

        /// <summary>
        /// Describes the model after Up. The campaign entity below accordingly lists images but no
        /// images_old.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // MaxIdentifierLength 63 is PostgreSQL's identifier limit, and EF shortens generated
            // names that exceed it. For example,
            // ix_customer_campaign_publisher_id_publisher_customer_id is 55 characters, so it is
            // kept whole. The serial strategy applies to integer keys, whereas every key in this
            // model is a Guid.
            modelBuilder
                .HasAnnotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.SerialColumn)
                .HasAnnotation("ProductVersion", "2.2.0-rtm-35687")
                .HasAnnotation("Relational:MaxIdentifierLength", 63);

            // Entities are named by string, not by CLR type. Renaming or deleting a class later
            // therefore leaves this recorded model unchanged.
            modelBuilder.Entity("Campaign.Storage.Brand", b =>
                {
                    // ValueGeneratedOnAdd marks the key as getting its value when the row is
                    // added, so callers do not have to set it before saving.
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // Nullable, unlike created_at and updated_at. A value here is ordinary data,
                    // and the row stays in the brand table either way.
                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // citext compares case-insensitively. Combined with the unique ix_brand_name
                    // index below, two brands named Alpha and alpha collide and the second insert
                    // fails.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name")
                        .HasColumnType("citext")
                        .HasMaxLength(100);

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    // HasName gives the primary key an explicit snake_case constraint name. This
                    // name, not the property name, is what the database reports on a key
                    // violation.
                    b.HasKey("Id")
                        .HasName("pk_brand");

                    // Unique over a citext column, so uniqueness ignores letter case, as described
                    // for Name above.
                    b.HasIndex("Name")
                        .IsUnique()
                        .HasName("ix_brand_name");

                    // Maps the entity to the brand table. Here and for every other entity, table
                    // and column names are snake_case while properties stay PascalCase.
                    b.ToTable("brand");
                });

            // Campaign has the widest set of columns in this model. It is also the principal in
            // most of the cascading links declared further down.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    // Nullable, so a campaign may have no brand. The link to brand declared later
                    // sets no delete behaviour, unlike the required links that cascade.
                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // Both budget columns are nullable bigints, so a campaign can be stored
                    // without any budget figures.
                    b.Property<long?>("Budget")
                        .HasColumnName("budget");

                    b.Property<long?>("BudgetSpent")
                        .HasColumnName("budget_spent");

                    // Required and at most 100 characters. The unique ix_campaign_code index below
                    // means no two rows, including rows with deleted_at set, can share a code.
                    b.Property<string>("Code")
                        .IsRequired()
                        .HasColumnName("code")
                        .HasMaxLength(100);

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<string>("Currency")
                        .HasColumnName("currency")
                        .HasMaxLength(10);

                    // Setting deleted_at is an ordinary update. None of the cascade rules declared
                    // later fire on it; they act only on a real DELETE.
                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    b.Property<string>("Description")
                        .HasColumnName("description");

                    // No column type is given, so the provider's default mapping for string[]
                    // applies, which in Npgsql is text[]. The same holds for only_for_inns.
                    b.Property<string[]>("ExceptForInns")
                        .HasColumnName("except_for_inns");

                    // Non-nullable like started_at, and both columns have their own index below.
                    // Every campaign row must therefore carry both dates.
                    b.Property<DateTime>("FinishedAt")
                        .HasColumnName("finished_at");

                    // A jsonb column held in a string property, so the application reads and
                    // writes the JSON as text. This column is separate from the images_old column
                    // that Up removes.
                    b.Property<string>("Images")
                        .HasColumnName("images")
                        .HasColumnType("jsonb");

                    // Nullable bool with a database default of true. If the property is null on
                    // insert, EF leaves the column out and the row gets true. An explicit false is
                    // sent as written, which a non-nullable bool could not distinguish from
                    // "unset".
                    b.Property<bool?>("IsAvailableForAll")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("is_available_for_all")
                        .HasDefaultValue(true);

                    // Another jsonb column held as text. It has no index, unlike the jsonb
                    // properties column on facet.
                    b.Property<string>("MarkupTags")
                        .HasColumnName("markup_tags")
                        .HasColumnType("jsonb");

                    b.Property<string>("Name")
                        .HasColumnName("name")
                        .HasMaxLength(100);

                    b.Property<string[]>("OnlyForInns")
                        .HasColumnName("only_for_inns");

                    b.Property<Guid?>("OwnerId")
                        .HasColumnName("owner_id");

                    b.Property<string>("ProductsDescription")
                        .HasColumnName("products_description");

                    b.Property<string>("ProductsTitle")
                        .HasColumnName("products_title");

                    // Gives text[] explicitly, while except_for_inns and only_for_inns rely on the
                    // default mapping. Both forms end up as arrays of strings.
                    b.Property<string[]>("Retailers")
                        .HasColumnName("retailers")
                        .HasColumnType("text[]");

                    b.Property<DateTime>("StartedAt")
                        .HasColumnName("started_at");

                    // Status and Type are stored as plain integers. This model puts no check
                    // constraint on their values.
                    b.Property<int>("Status")
                        .HasColumnName("status");

                    b.Property<int>("Type")
                        .HasColumnName("type");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign");

                    // Non-unique index, so many campaigns may share a brand. It is also the index
                    // behind the brand foreign key declared later.
                    b.HasIndex("BrandId")
                        .HasName("ix_campaign_brand_id");

                    // Enforces the uniqueness of code noted above. Inserting a second campaign
                    // with an existing code fails at the database.
                    b.HasIndex("Code")
                        .IsUnique()
                        .HasName("ix_campaign_code");

                    // Separate single-column indexes on finished_at and started_at let queries on
                    // either date bound use an index on its own.
                    b.HasIndex("FinishedAt")
                        .HasName("ix_campaign_finished_at");

                    b.HasIndex("OwnerId")
                        .HasName("ix_campaign_owner_id");

                    b.HasIndex("StartedAt")
                        .HasName("ix_campaign_started_at");

                    // The table that Up and Down alter. The property list above, with no
                    // images_old, matches its shape after Up.
                    b.ToTable("campaign");
                });

            // A link row between campaign and facetgroup. Its key is its own Id and neither of its
            // indexes is unique, so the schema by itself allows the same campaign–group pair on
            // several rows.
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

                    // Stored as jsonb text. This model places no index on it.
                    b.Property<string>("FacetCriteria")
                        .HasColumnName("facet_criteria")
                        .HasColumnType("jsonb");

                    b.Property<Guid>("FacetGroupId")
                        .HasColumnName("facet_group_id");

                    // The database fills updated_at with the current UTC time when an insert
                    // leaves it out. With ValueGeneratedOnAdd, EF leaves it out when the property
                    // still holds DateTime's default value. In that case the row gets now() in UTC
                    // instead of the year-one timestamp.
                    b.Property<DateTime>("UpdatedAt")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("updated_at")
                        .HasDefaultValueSql("(now() at time zone 'utc')");

                    b.HasKey("Id")
                        .HasName("pk_campaign_facetgroup");

                    // Two single-column indexes, one per foreign key, so lookups from either side
                    // of the link use an index.
                    b.HasIndex("CampaignId")
                        .HasName("ix_campaign_facetgroup_campaign_id");

                    b.HasIndex("FacetGroupId")
                        .HasName("ix_campaign_facetgroup_facet_group_id");

                    b.ToTable("campaign_facetgroup");
                });

            // Has no Id of its own. The row is identified by the campaign_id and kkt_list_id pair.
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

                    // Composite key: a given campaign and kkt list can be linked at most once, and
                    // adding the pair again violates pk_campaign_kktlist.
                    b.HasKey("CampaignId", "KktListId")
                        .HasName("pk_campaign_kktlist");

                    // The composite key leads with campaign_id, so it does not serve lookups by
                    // kkt_list_id alone. This index covers those.
                    b.HasIndex("KktListId")
                        .HasName("ix_campaign_kktlist_kkt_list_id");

                    b.ToTable("campaign_kktlist");
                });

            // Holds versioned JSON definitions per campaign. Class and definition are required, so
            // a row cannot be stored without both.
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

                    // Required jsonb held as text. An insert with a null definition is rejected.
                    b.Property<string>("Definition")
                        .IsRequired()
                        .HasColumnName("definition")
                        .HasColumnType("jsonb");

                    // definition_version and version are two separate non-nullable integers. This
                    // model ties neither one to the other.
                    b.Property<int>("DefinitionVersion")
                        .HasColumnName("definition_version");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // Non-nullable bools with no default, so every insert supplies both flags
                    // explicitly.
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

            // Owner of campaigns. It has only one link, the optional owner_id on campaign.
            modelBuilder.Entity("Campaign.Storage.CampaignOwner", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnName("deleted_at");

                    // Required, but with no maximum length, so the column has no size limit. Name
                    // columns on the other tables cap at 100 or 256 characters.
                    b.Property<string>("Name")
                        .IsRequired()
                        .HasColumnName("name");

                    b.Property<DateTime>("UpdatedAt")
                        .HasColumnName("updated_at");

                    b.HasKey("Id")
                        .HasName("pk_campaign_owner");

                    b.ToTable("campaign_owner");
                });

            // Links a campaign to a customer of a publisher. Permission is stored as a plain
            // integer.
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

                    // Required string of at most 100 characters. It is text here, while the
                    // matching publisher_customer_id on track is nullable and unbounded.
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

                    // Composite non-unique index, ordered publisher_id first. It serves lookups by
                    // publisher_id alone or by both columns, but not by publisher_customer_id
                    // alone.
                    b.HasIndex("PublisherId", "PublisherCustomerId")
                        .HasName("ix_customer_campaign_publisher_id_publisher_customer_id");

                    b.ToTable("customer_campaign");
                });

            // Same shape as CampaignKktList, with a composite key and an index on kkt_list_id.
            // Rows live in their own table under their own constraint names, so the two link sets
            // never share a row.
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

            // Facet carries the most indexes in this model, including three GIN indexes for
            // full-text, JSON and array search.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<string>("Barcode")
                        .HasColumnName("barcode");

                    b.Property<Guid?>("BrandId")
                        .HasColumnName("brand_id");

                    // brand_name is capped at 30 characters and kept alongside the optional
                    // brand_id. The schema does not require the two to agree.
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

                    // A tsvector column for full-text search. The GIN index ix_facet_name_tsv
                    // below is what lets text-search queries avoid a full scan.
                    b.Property<NpgsqlTypes.NpgsqlTsVector>("NameTsv")
                        .HasColumnName("name_tsv");

                    // The database fills properties with an empty JSON object when an insert
                    // leaves it out, so the column starts as {} rather than NULL.
                    b.Property<string>("Properties")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("properties")
                        .HasColumnType("jsonb")
                        .HasDefaultValueSql("jsonb('{}')");

                    // Required and at most 12 characters. Together with name, it forms the unique
                    // key ix_facet_name_retailer_inn below.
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

                    // Each element is varchar(30), so a tag longer than 30 characters fails on
                    // insert. The GIN index ix_facet_tags serves array containment queries.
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

                    // The plain index on name is not unique. Uniqueness comes only from the (name,
                    // retailer_inn) index below.
                    b.HasIndex("Name")
                        .HasName("ix_facet_name");

                    b.HasIndex("NameTsv")
                        .HasName("ix_facet_name_tsv")
                        .HasAnnotation("Npgsql:IndexMethod", "gin");

                    // GIN over the whole jsonb document serves containment and key-existence
                    // queries on properties.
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

                    // The same name may appear under different retailer_inn values but only once
                    // per value. For example, ("Milk", "111") and ("Milk", "222") both insert,
                    // while a second ("Milk", "111") fails.
                    b.HasIndex("Name", "RetailerInn")
                        .IsUnique()
                        .HasName("ix_facet_name_retailer_inn");

                    b.ToTable("facet");
                });

            // A named group of facets. Name is required and at most 100 characters, and unlike
            // brand and tag it has no unique index.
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

            // Links facets to facet groups with its own Id as key. Because no unique index covers
            // the pair, the same facet can be linked to one group more than once.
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

            // Composite key on facet_id and tag_id, so a facet carries each tag at most once. The
            // table has no updated_at or deleted_at.
            modelBuilder.Entity("Campaign.Storage.FacetTag", b =>
                {
                    b.Property<Guid>("FacetId")
                        .HasColumnName("facet_id");

                    b.Property<Guid>("TagId")
                        .HasColumnName("tag_id");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // The key leads with facet_id, which covers lookups by facet. The
                    // ix_facet_tag_tag_id index below covers lookups by tag.
                    b.HasKey("FacetId", "TagId")
                        .HasName("pk_facet_tag");

                    b.HasIndex("TagId")
                        .HasName("ix_facet_tag_tag_id");

                    b.ToTable("facet_tag");
                });

            // Each kkt row belongs to exactly one kkt list through the required kkt_list_id.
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
                    // reg_id can appear in several lists or several times in one.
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

            // Parent of kkt rows and target of both campaign inclusion and exclusion links.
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

            // Links a campaign to a publisher. publisher_id has no foreign key in this model, so
            // only campaign_id is checked against another table.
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

            // Same rules as brand: a citext name with a unique index, so tag names are unique
            // regardless of case.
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

            // Per-campaign, per-publisher running totals. The amounts are bigint,
            // total_objects_count is a float and the average is a decimal, so mixing them in
            // arithmetic needs explicit conversions.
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

                    // Stage is stored as a plain integer. This model puts no check constraint on
                    // it.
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

            // One receipt recorded against a track. The required track_id ties it to its parent,
            // and receipt_id is indexed for lookups by receipt.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnName("id");

                    b.Property<long>("Cashback")
                        .HasColumnName("cashback");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnName("created_at");

                    // Nullable, so rows can be stored without a request id. It has no index in
                    // this model.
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

            // One receipt line per row, with position, receipt_id and receipt_item_id. Only
            // receipt_id, receipt_item_id and track_id are indexed.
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

            // Second pass: relationships are declared once every entity above exists on the
            // builder. Entities may therefore appear twice, first with columns and then with
            // links.
            modelBuilder.Entity("Campaign.Storage.Campaign", b =>
                {
                    // WithMany() with no name means Brand has no collection of campaigns, whereas
                    // Facet links back through Brand.Facets. No delete behaviour is set, unlike
                    // the required links below.
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany()
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_campaign_brand_brand_id");

                    // Optional link through the nullable owner_id. CampaignOwner.Campaigns is the
                    // navigation back from the owner.
                    b.HasOne("Campaign.Storage.CampaignOwner", "Owner")
                        .WithMany("Campaigns")
                        .HasForeignKey("OwnerId")
                        .HasConstraintName("fk_campaign_campaign_owner_owner_id");
                });

            // Both links cascade, so deleting either the campaign or the facet group removes the
            // link row.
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

            // Inclusion links are reached from the campaign through OnlyForKktLists and from the
            // list through KktList.Campaigns. Deleting either side removes the link row.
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

            // Deleting a campaign removes its mechanics rows with it.
            modelBuilder.Entity("Campaign.Storage.CampaignMechanics", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CampaignMechanics")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_campaign_mechanics_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascades from campaign. publisher_id here has no foreign key, so deleting anything
            // other than the campaign leaves these rows in place.
            modelBuilder.Entity("Campaign.Storage.CustomerCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("CustomerCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_customer_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Exclusion links hang off Campaign.ExceptForKktLists. Deleting the campaign removes
            // them.
            modelBuilder.Entity("Campaign.Storage.ExceptedCampaignKktList", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("ExceptForKktLists")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    // WithMany() with no name: KktList has no collection for exclusion links, only
                    // Campaigns for inclusion links. The rows still cascade when the list is
                    // deleted.
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany()
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_excepted_campaign_kktlist_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Optional brand link from facet with no delete behaviour set, matching the
            // campaign-to-brand link above.
            modelBuilder.Entity("Campaign.Storage.Facet", b =>
                {
                    b.HasOne("Campaign.Storage.Brand", "Brand")
                        .WithMany("Facets")
                        .HasForeignKey("BrandId")
                        .HasConstraintName("fk_facet_brand_brand_id");
                });

            // Deleting a facet group or a facet removes the link rows that reference it.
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
                    // No navigation name is given, so FacetTag has no property back to Facet.
                    // Facet still reaches its rows through FacetTags.
                    b.HasOne("Campaign.Storage.Facet")
                        .WithMany("FacetTags")
                        .HasForeignKey("FacetId")
                        .HasConstraintName("fk_facet_tag_facet_facet_id")
                        .OnDelete(DeleteBehavior.Cascade);

                    // WithMany() leaves Tag without a collection of facet tags. Deleting a tag
                    // still removes every facet_tag row for it.
                    b.HasOne("Campaign.Storage.Tag", "Tag")
                        .WithMany()
                        .HasForeignKey("TagId")
                        .HasConstraintName("fk_facet_tag_tag_tag_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a kkt list removes all of its kkt rows.
            modelBuilder.Entity("Campaign.Storage.Kkt", b =>
                {
                    b.HasOne("Campaign.Storage.KktList", "KktList")
                        .WithMany("Kkts")
                        .HasForeignKey("KktListId")
                        .HasConstraintName("fk_kkt_kktlist_kkt_list_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a campaign removes its publisher links.
            modelBuilder.Entity("Campaign.Storage.PublisherCampaign", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("PublisherCampaigns")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_publisher_campaign_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Cascades two levels down. Deleting a campaign removes its tracks, and the rules
            // below then remove each track's receipts and receipt items. For example, one campaign
            // with 2 tracks holding 5 receipts and 12 items loses all 19 rows.
            modelBuilder.Entity("Campaign.Storage.Track", b =>
                {
                    b.HasOne("Campaign.Storage.Campaign", "Campaign")
                        .WithMany("Tracks")
                        .HasForeignKey("CampaignId")
                        .HasConstraintName("fk_track_campaign_campaign_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a track removes its receipt rows.
            modelBuilder.Entity("Campaign.Storage.TrackReceipt", b =>
                {
                    b.HasOne("Campaign.Storage.Track", "Track")
                        .WithMany("TrackReceipts")
                        .HasForeignKey("TrackId")
                        .HasConstraintName("fk_track_receipt_track_track_id")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Deleting a track removes its receipt item rows. This is the last step of the
            // campaign-to-track cascade chain.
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
