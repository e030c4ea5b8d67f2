/*
 * Maps the application's SQL Server database for Entity Framework Core. Each DbSet exposes a table
 * or view, and OnModelCreating sets keys, column names and types, database-side defaults and
 * foreign-key relationships for those entity classes. Options come from one of two places. The
 * options constructor receives them from the host's dependency injection. The parameterless
 * constructor leaves them empty, so OnConfiguring reads a connection string from appsettings.json
 * in the application's base directory. EF Core builds the model from OnModelCreating once per
 * context type and caches it, so every instance shares these settings.
 */
using System;
using PelleNia.Tissue.TissueServer.TissueClassLibrary;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore.Diagnostics;




namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;
/// <summary>
/// Standard database context of the tissue system. 
/// </summary>
public class CorneaBankDb1Context : DbContext
{
    /// <summary>
    /// Constructor for the database context. Used with configuration injection.
    /// </summary>
    /// <param name="options"></param>
    public CorneaBankDb1Context(DbContextOptions<CorneaBankDb1Context> options) : base(options)
    {
    }
    /// <summary>
    /// Parameterless constructor for the database context.
    /// </summary>
    public CorneaBankDb1Context()
    {
    }

    /// <summary>
    /// Loads the configuration from the appsettings.json file and sets up the database connection. 
    /// </summary>
    /// <param name="optionsBuilder"></param>
    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // IsConfigured is true when the options already carry a provider, as they do when the
        // injected-options constructor received a UseSqlServer setup. Returning here keeps that
        // setup and skips the file. Only a context made with the parameterless constructor, or
        // with options lacking a provider, falls through to the file lookup.
        if (optionsBuilder.IsConfigured) return;
        // Load the configuration from appsettings.json
        IConfigurationRoot configuration = new ConfigurationBuilder()
         .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
         .AddJsonFile(AppDomain.CurrentDomain.BaseDirectory + @"\appsettings.json")
         .Build();

      
       // GetConnectionString looks the key up inside the ConnectionStrings section, so the file
       // needs a CorneaDB1Connection entry there. AddJsonFile above is not marked optional, so
       // Build throws when appsettings.json is absent. Each parameterless context builds its
       // configuration afresh, because nothing is kept between instances.
       optionsBuilder.UseSqlServer(configuration.GetConnectionString("CorneaDB1Connection"));

    }




    /// <summary>
    /// Every set is virtual, so test doubles can override it. By EF convention a table takes the
    /// DbSet property name unless OnModelCreating calls ToTable. For example, this set maps to
    /// table AuditLog, not AuditLogs, because of the ToTable call below.
    /// </summary>
    public virtual DbSet<AuditLog> AuditLogs { get; set; }

    /// <summary>
    /// No ToTable call is made for this type, so by convention its rows live in a table named
    /// AuditLogEventReferences.
    /// </summary>
    public virtual DbSet<AuditLogEventReference> AuditLogEventReferences { get; set; }

    /// <summary>
    /// Mapped to the CurrentForms view with no key. Queries return untracked rows, and Add, Update
    /// or Remove throw, because keyless instances cannot be tracked.
    /// </summary>
    public virtual DbSet<CurrentForm> CurrentForms { get; set; }

    public virtual DbSet<EditCheck> EditChecks { get; set; }

    public virtual DbSet<EditCheckAssignment> EditCheckAssignments { get; set; }

    public virtual DbSet<EditCheckSet> EditCheckSets { get; set; }

    public virtual DbSet<ExportDownload> ExportDownloads { get; set; }

    public virtual DbSet<ExportDownloadType> ExportDownloadTypes { get; set; }

    public virtual DbSet<ExportRequest> ExportRequests { get; set; }

    /// <summary>
    /// FormAttachment is mapped to a table but configured without a key. As with the views, its
    /// rows can be queried, but instances cannot be tracked or saved through this set.
    /// </summary>
    public virtual DbSet<FormAttachment> FormAttachments { get; set; }

    /// <summary>
    /// FormDatum rows are keyed by FormVersionId. FormSignatures reference them through
    /// FormVersionGuid instead, which turns that Guid into an alternate key.
    /// </summary>
    public virtual DbSet<FormDatum> FormData { get; set; }

    public virtual DbSet<FormHtmlTemplate> FormHtmlTemplates { get; set; }

    public virtual DbSet<FormInputCheckResultsSummary> FormInputCheckResultsSummaries { get; set; }

    public virtual DbSet<FormSelectionList> FormSelectionLists { get; set; }

    public virtual DbSet<FormSelectionListItem> FormSelectionListItems { get; set; }

    /// <summary>
    /// Two keyless view mappings that configure no columns, so property names and CLR types alone
    /// decide how columns are read.
    /// </summary>
    public virtual DbSet<FormSelectionListItemsUnified> FormSelectionListItemsUnifieds { get; set; }

    public virtual DbSet<FormSelectionListsUnified> FormSelectionListsUnifieds { get; set; }

    public virtual DbSet<FormSignature> FormSignatures { get; set; }

    public virtual DbSet<FormType> FormTypes { get; set; }

    public virtual DbSet<LogEvent> LogEvents { get; set; }

    public virtual DbSet<ManualQueriesHistory> ManualQueriesHistories { get; set; }

    public virtual DbSet<ManualQuery> ManualQueries { get; set; }

    public virtual DbSet<Matching> Matchings { get; set; }

    /// <summary>
    /// A keyless view whose configured columns repeat the label, date and calculated columns of
    /// Record with the same lengths. It can only be read.
    /// </summary>
    public virtual DbSet<PatientsWaitingWithScheduledSurgery> PatientsWaitingWithScheduledSurgeries { get; set; }

    public virtual DbSet<ProgramModule> ProgramModules { get; set; }

    public virtual DbSet<Record> Records { get; set; }

    /// <summary>
    /// Configured without a key like FormAttachment, so it can only be read.
    /// </summary>
    public virtual DbSet<RecordFilter> RecordFilters { get; set; }

    public virtual DbSet<RecordFormMembership> RecordFormMemberships { get; set; }

    public virtual DbSet<RecordHtmlTemplate> RecordHtmlTemplates { get; set; }

    public virtual DbSet<RecordStatusValue> RecordStatusValues { get; set; }

    public virtual DbSet<RecordType> RecordTypes { get; set; }

    /// <summary>
    /// Also keyless, so rows can be queried but not inserted or changed through this set.
    /// </summary>
    public virtual DbSet<RenderTemplate> RenderTemplates { get; set; }

    public virtual DbSet<SdvCheckStatus> SdvCheckStatuses { get; set; }

    /// <summary>
    /// Maps to table Settings_System through ToTable, not to a table named SettingsSystems.
    /// </summary>
    public virtual DbSet<SettingsSystem> SettingsSystems { get; set; }

    public virtual DbSet<SuppliesCatalog> SuppliesCatalogs { get; set; }

    public virtual DbSet<SuppliesCompany> SuppliesCompanies { get; set; }

    public virtual DbSet<SuppliesInventory> SuppliesInventories { get; set; }

    public virtual DbSet<SuppliesTransaction> SuppliesTransactions { get; set; }

    public virtual DbSet<SuppliesType> SuppliesTypes { get; set; }

    public virtual DbSet<UserAccount> UserAccounts { get; set; }

    public virtual DbSet<UserAccountType> UserAccountTypes { get; set; }

    public virtual DbSet<UserPermission> UserPermissions { get; set; }

    public virtual DbSet<UserProfile> UserProfiles { get; set; }

    public virtual DbSet<UserRole> UserRoles { get; set; }

    public virtual DbSet<UserRoleClaim> UserRoleClaims { get; set; }

    public virtual DbSet<UserRolePermissionsAssignment> UserRolePermissionsAssignments { get; set; }

    public virtual DbSet<UserUserRoleAssignment> UserUserRoleAssignments { get; set; }

    /// <summary>
    /// A view whose columns come in two prefixed groups, empf_ and OP_, each repeating the Record
    /// columns. It is read-only here.
    /// </summary>
    public virtual DbSet<WarteListeKomplett> WarteListeKompletts { get; set; }

    /// <summary>
    /// The three WatchDog sets map to tables whose names contain an underscore, and to lower-case
    /// column names configured at the end of OnModelCreating.
    /// </summary>
    public virtual DbSet<WatchDogLog> WatchDogLogs { get; set; }

    public virtual DbSet<WatchDogWatchExceptionLog> WatchDogWatchExceptionLogs { get; set; }

    public virtual DbSet<WatchDogWatchLog> WatchDogWatchLogs { get; set; }

    /// <summary>
    /// HasDefaultValueSql gives an SQL expression that SQL Server evaluates at insert time. EF
    /// leaves such a property out of the INSERT while it still holds its CLR default, then reads
    /// the generated value back after SaveChanges. For example, a new row whose Guid is left as
    /// Guid.Empty receives a newid() value from the server.
    /// </summary>
    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // The entry Guid, the severity and the timestamp all fall back to database defaults, so a
        // new AuditLog needs only its data and foreign keys set. An unset Timestamp takes the
        // database server's clock at insert, not the web server's clock.
        modelBuilder.Entity<AuditLog>(entity =>
        {
            // HasName only names the primary-key constraint in the model. It matters for
            // migrations and for matching the existing schema, not for queries.
            entity.HasKey(e => e.Id).HasName("PK__AuditLog__3214EC07435981A1");

            entity.ToTable("AuditLog");

            entity.Property(e => e.AuditLogEntryGuid).HasDefaultValueSql("(newid())");
            // IsUnicode(false) with no maximum length makes this a varchar(max) column. Characters
            // outside the database code page may be replaced when stored.
            entity.Property(e => e.DataChangeRecord).IsUnicode(false);
            // A Severity equal to the property's CLR default is treated as unset, and the database
            // writes 0.
            entity.Property(e => e.Severity).HasDefaultValueSql("((0))");
            // The datetime type stores times rounded to steps of about 3.33 ms and cannot hold
            // DateTime.MinValue, so sub-millisecond parts are lost on save.
            entity.Property(e => e.Timestamp)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");

            // ClientSetNull acts only on tracked entities. Deleting a user account loaded in this
            // context sets LoggedOnUserId to null on the audit entries this context is tracking.
            // Rows that were not loaded are left to the database constraint. If LoggedOnUserId is
            // non-nullable, EF throws instead of nulling it.
            entity.HasOne(d => d.LoggedOnUser).WithMany(p => p.AuditLogs)
                .HasForeignKey(d => d.LoggedOnUserId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_AuditLog_UserAccounts");

            // Same rule for modules: deleting a tracked module clears ModuleId only on the audit
            // entries that are tracked.
            entity.HasOne(d => d.Module).WithMany(p => p.AuditLogs)
                .HasForeignKey(d => d.ModuleId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_AuditLog_ToProgramModules");
        });

        // AuditLogEventReference ids are never generated, so code must assign each Id before Add.
        // Two tracked references with the same Id make the second Add throw. A clash with an
        // existing row fails on the primary key during SaveChanges.
        modelBuilder.Entity<AuditLogEventReference>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK__AuditLog__3214EC07FEBDAEC9");

            entity.Property(e => e.Id).ValueGeneratedNever();
            // EventTitle becomes nvarchar(255). EF does not check string lengths before saving, so
            // a longer title shows up as a truncation error from SQL Server during SaveChanges.
            entity.Property(e => e.EventTitle).HasMaxLength(255);
        });

        // The columns configured for this view match the date, XML and label columns configured
        // for FormDatum below.
        modelBuilder.Entity<CurrentForm>(entity =>
        {
            entity
                .HasNoKey()
                .ToView("CurrentForms");

            entity.Property(e => e.DateCreated).HasColumnType("datetime");
            entity.Property(e => e.DateLastModified).HasColumnType("datetime");
            // An xml column. SQL Server parses the value on write, so text that is not well-formed
            // XML is rejected during SaveChanges. On read, the value comes back as the server
            // re-serializes it, which can differ in formatting from the text written.
            entity.Property(e => e.FormData).HasColumnType("xml");
            entity.Property(e => e.FormLabel).HasMaxLength(255);
        });

        modelBuilder.Entity<EditCheck>(entity =>
        {
            // The table name is the singular EditCheck, unlike the EditChecks set name.
            entity.ToTable("EditCheck");

            // The check configuration is stored as XML, under the same well-formedness rule as the
            // other xml columns.
            entity.Property(e => e.EditCheckConfiguration).HasColumnType("xml");
            // When no message is supplied on insert, the database fills in its fixed default text.
            // The column holds up to 500 characters.
            entity.Property(e => e.EditCheckErrorMessage)
                .HasMaxLength(500)
                .HasDefaultValueSql("(N'Standardfehlermeldung')");
        });

        modelBuilder.Entity<EditCheckAssignment>(entity =>
        {
            // A new assignment left at the CLR default for its type is stored with type 1.
            entity.Property(e => e.EditCheckAssignementType).HasDefaultValueSql("((1))");
            entity.Property(e => e.FieldName).HasMaxLength(200);
            entity.Property(e => e.FieldType).HasMaxLength(50);

            // Deleting a tracked EditCheckSet nulls EditCheckSetId only on the assignments tracked
            // in the same context.
            entity.HasOne(d => d.EditCheckSet).WithMany(p => p.EditCheckAssignments)
                .HasForeignKey(d => d.EditCheckSetId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_EditCheckAssignments_EditCheckSet");
        });

        // Only the table name is configured, so the key and columns of EditCheckSet come from EF
        // conventions.
        modelBuilder.Entity<EditCheckSet>(entity =>
        {
            entity.ToTable("EditCheckSet");
        });

        modelBuilder.Entity<ExportDownload>(entity =>
        {
            // ExportId must be declared as the key because convention only picks a property named
            // Id or ExportDownloadId. Its database column is spelled ExportID.
            entity.HasKey(e => e.ExportId);

            entity.Property(e => e.ExportId).HasColumnName("ExportID");
            // varchar(500), so titles are limited to characters in the database code page.
            entity.Property(e => e.ExportTitle).HasMaxLength(500).IsUnicode(false);
        });

        modelBuilder.Entity<ExportDownloadType>(entity =>
        {
            // DownloadTypeId matches neither Id nor ExportDownloadTypeId, hence the explicit key.
            entity.HasKey(e => e.DownloadTypeId);

            entity.Property(e => e.DownloadTypeDisplayName).HasMaxLength(50).IsUnicode(false);
        });

        modelBuilder.Entity<ExportRequest>(entity =>
        {
            // RequestId is not a conventional key name for ExportRequest, hence the explicit
            // HasKey.
            entity.HasKey(e => e.RequestId);

            entity.Property(e => e.Filename).HasMaxLength(250).IsUnicode(false);
            // The records chosen for an export are stored as one XML value, not as rows, so this
            // model links them to Records by no foreign key.
            entity.Property(e => e.RecordsToExport).HasColumnType("xml");
            entity.Property(e => e.RequestDate).HasColumnType("datetime");
        });

        modelBuilder.Entity<FormAttachment>(entity =>
        {
            // No key is configured, so attachments can be read but not added, changed or removed
            // through this context.
            entity.HasNoKey();

            entity.Property(e => e.DateAddded)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.DateRemoved).HasColumnType("datetime");
            entity.Property(e => e.Extension).HasMaxLength(10);
            entity.Property(e => e.FileType).HasMaxLength(255);
            // FormAttachedmentId is marked as filled by the database on insert, as an identity
            // column would be. EF does not treat it as a key.
            entity.Property(e => e.FormAttachedmentId).ValueGeneratedOnAdd();
            // The Guid and Status fall back to newid() and 1 when a row is inserted at the
            // database level.
            entity.Property(e => e.FormAttachmentGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.OriginalFileName).HasMaxLength(255);
            entity.Property(e => e.Status).HasDefaultValueSql("((1))");
        });

        modelBuilder.Entity<FormDatum>(entity =>
        {
            // FormVersionId is the primary key, and FormVersionGuid gets its own unique index.
            // Each version therefore has two identities, and signatures use the Guid one.
            entity.HasKey(e => e.FormVersionId);

            // The unique index IX_FormData rejects a second row with the same FormVersionGuid.
            // With the newid() default, a clash arises when code assigns an existing version's
            // Guid to a new row.
            entity.HasIndex(e => e.FormVersionGuid, "IX_FormData").IsUnique();

            // Both dates default to getdate() only on insert. Nothing in this mapping updates
            // DateLastModified on later saves.
            entity.Property(e => e.DateCreated)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.DateLastModified)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.FormData).HasColumnType("xml");
            // FormInstanceGuid also defaults to newid(), separately from FormVersionGuid. A new
            // row with neither value set gets two unrelated Guids.
            entity.Property(e => e.FormInstanceGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.FormLabel).HasMaxLength(255);
            // FormOrder defaults to 10 and SignaturesRequired to 1 when they are left at their CLR
            // defaults on insert.
            entity.Property(e => e.FormOrder).HasDefaultValueSql("((10))");
            entity.Property(e => e.FormVersionGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.SignaturesRequired).HasDefaultValueSql("((1))");

            // CreatedBy and ModifiedBy are two relationships, each with its own inverse
            // collection. Those separate collections are what let EF tell the two foreign keys
            // apart.
            entity.HasOne(d => d.CreatedByNavigation).WithMany(p => p.FormDatumCreatedByNavigations)
                .HasForeignKey(d => d.CreatedBy)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FormData_UserAccounts");

            // FormType holds the key value and FormTypeNavigation the loaded object, so queries
            // can filter on the value without a join.
            entity.HasOne(d => d.FormTypeNavigation).WithMany(p => p.FormData)
                .HasForeignKey(d => d.FormType)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FormData_FormTypes");

            entity.HasOne(d => d.ModifiedByNavigation).WithMany(p => p.FormDatumModifiedByNavigations)
                .HasForeignKey(d => d.ModifiedBy)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FormData_UserAccounts1");

            // Links each form version to its owning record through the Record column, with that
            // record's FormData collection as the inverse.
            entity.HasOne(d => d.RecordNavigation).WithMany(p => p.FormData)
                .HasForeignKey(d => d.Record)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FormData_FormData1");
        });

        modelBuilder.Entity<FormHtmlTemplate>(entity =>
        {
            // The key constraint is named explicitly, and PanelName is limited to 50 characters.
            entity.HasKey(e => e.Id).HasName("PK_FormHtmlTemplate");

            entity.Property(e => e.PanelName).HasMaxLength(50);
        });

        modelBuilder.Entity<FormInputCheckResultsSummary>(entity =>
        {
            // FormVersionId is both the key and supplied by code, so there is one summary row per
            // form version id. A second summary for the same id fails on the primary key.
            entity.HasKey(e => e.FormVersionId);

            entity.ToTable("FormInputCheckResultsSummary");

            entity.Property(e => e.FormVersionId).ValueGeneratedNever();
            // The property names use Sdvgroup while the columns use upper-case SDVGroup, hence the
            // explicit column names for all four counters.
            entity.Property(e => e.Sdvgroup1Checked).HasColumnName("SDVGroup1Checked");
            entity.Property(e => e.Sdvgroup1Unchecked).HasColumnName("SDVGroup1Unchecked");
            entity.Property(e => e.Sdvgroup2Checked).HasColumnName("SDVGroup2Checked");
            entity.Property(e => e.Sdvgroup2Unchecked).HasColumnName("SDVGroup2Unchecked");
        });

        modelBuilder.Entity<FormSelectionListItem>(entity =>
        {
            // Each item gets a database-generated Guid when its Guid is left unset.
            entity.Property(e => e.FormSelectionListItemGuid).HasDefaultValueSql("(newid())");

            // Deleting a tracked selection list nulls FormSelectionListId only on the items
            // tracked in the same context.
            entity.HasOne(d => d.FormSelectionList).WithMany(p => p.FormSelectionListItems)
                .HasForeignKey(d => d.FormSelectionListId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FormSelectionListItems_FormSelectionLists");
        });

        modelBuilder.Entity<FormSelectionListItemsUnified>(entity =>
        {
            // A keyless view with no column settings; it is read-only.
            entity
                .HasNoKey()
                .ToView("FormSelectionListItemsUnified");
        });

        modelBuilder.Entity<FormSelectionListsUnified>(entity =>
        {
            entity
                .HasNoKey()
                .ToView("FormSelectionListsUnified");
        });

        modelBuilder.Entity<FormSignature>(entity =>
        {
            // The Guid and Timestamp are filled by the database when unset. The hash, reason and
            // signer name are capped at 1000, 500 and 250 characters.
            entity.Property(e => e.FormSignatureGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.SignatureHash).HasMaxLength(1000);
            entity.Property(e => e.SignatureReason).HasMaxLength(500);
            entity.Property(e => e.SignerName).HasMaxLength(250);
            entity.Property(e => e.Timestamp)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");

            // The signature references FormDatum by FormVersionGuid rather than by the primary key
            // FormVersionId. HasPrincipalKey makes FormVersionGuid an alternate key, which EF
            // refuses to let change once a FormDatum is tracked.
            entity.HasOne(d => d.FormVersion).WithMany(p => p.FormSignatures)
                .HasPrincipalKey(p => p.FormVersionGuid)
                .HasForeignKey(d => d.FormVersionGuid)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_FormSignatures_FormData");
        });

        modelBuilder.Entity<FormType>(entity =>
        {
            // The type description is stored as XML, and the display name and namespace are each
            // capped at 100 characters.
            entity.Property(e => e.FormTypeDescription).HasColumnType("xml");
            entity.Property(e => e.FormTypeDisplayname).HasMaxLength(100);
            entity.Property(e => e.FormTypeGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.FormTypeNamespace).HasMaxLength(100);
            // SignaturesRequired defaults to 1 here, as it does on FormData.
            entity.Property(e => e.SignaturesRequired).HasDefaultValueSql("((1))");
        });

        modelBuilder.Entity<LogEvent>(entity =>
        {
            // The key constraint is named PK_Log, which differs from both the set and the class
            // name.
            entity.HasKey(e => e.Id).HasName("PK_Log");

            entity.Property(e => e.TimeStamp).HasColumnType("datetime");
        });

        modelBuilder.Entity<ManualQueriesHistory>(entity =>
        {
            entity.HasKey(e => e.ManualQueryEntryId);

            // The table name is the singular ManualQueriesHistory, and ManualQueryEntryId is set
            // as the key explicitly because it does not follow the key-naming convention.
            entity.ToTable("ManualQueriesHistory");

            entity.Property(e => e.CreatedAt)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            // NewStatus defaults to 1 on insert.
            entity.Property(e => e.NewStatus).HasDefaultValueSql("((1))");
            entity.Property(e => e.Text).HasMaxLength(1000);
        });

        modelBuilder.Entity<ManualQuery>(entity =>
        {
            // QueryId does not follow the key-naming convention, so it is declared here.
            entity.HasKey(e => e.QueryId);

            entity.Property(e => e.FormFieldPath).HasMaxLength(255);
            // Both timestamps default to the server time only at insert. As far as this mapping
            // goes, LastModifiedAt changes only when code sets it.
            entity.Property(e => e.LastModifiedAt)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.QueryGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.QueryRaisedAt)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.QueryText).HasMaxLength(1000);
        });

        modelBuilder.Entity<Matching>(entity =>
        {
            // The table name is the singular Matching.
            entity.ToTable("Matching");

            // The property OprecordId reads column OPRecordId.
            entity.Property(e => e.OprecordId).HasColumnName("OPRecordId");
            entity.Property(e => e.ShortCutCreatedAt).HasColumnType("datetime");

            // Deleting a tracked principal of TransplantatRecord nulls TransplantatRecordId only
            // on the matchings tracked in the same context.
            entity.HasOne(d => d.TransplantatRecord).WithMany(p => p.Matchings)
                .HasForeignKey(d => d.TransplantatRecordId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Matching_Records");
        });

        modelBuilder.Entity<PatientsWaitingWithScheduledSurgery>(entity =>
        {
            // A keyless view with the same label and calculated columns as Record; it is
            // read-only.
            entity
                .HasNoKey()
                .ToView("PatientsWaitingWithScheduledSurgery");

            entity.Property(e => e.CalculatedColumn1).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn2).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn3).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn4).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn5).HasMaxLength(500);
            entity.Property(e => e.DateCreated).HasColumnType("datetime");
            entity.Property(e => e.DateLastModified).HasColumnType("datetime");
            entity.Property(e => e.RecordLabel).HasMaxLength(100);
            entity.Property(e => e.RecordLabelDate1).HasColumnType("datetime");
            entity.Property(e => e.RecordLabelDate2).HasColumnType("datetime");
            entity.Property(e => e.RecordLabelText1).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText2).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText3).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText4).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText5).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText6).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText7).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText8).HasMaxLength(500);
        });

        modelBuilder.Entity<ProgramModule>(entity =>
        {
            // The key constraint is named explicitly.
            entity.HasKey(e => e.Id).HasName("PK__ProgramM__2B7477A77F912048");

            // IsActive is NOT NULL with a database default of 1. A value equal to the property's
            // CLR default is left out of the INSERT, and the database writes 1.
            entity.Property(e => e.IsActive).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.ModuleName).HasMaxLength(50);
        });

        modelBuilder.Entity<Record>(entity =>
        {
            // RecordNumber is the key. The label and calculated columns below share their lengths
            // with the record views above.
            entity.HasKey(e => e.RecordNumber);

            entity.Property(e => e.CalculatedColumn1).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn2).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn3).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn4).HasMaxLength(500);
            entity.Property(e => e.CalculatedColumn5).HasMaxLength(500);
            // Only DateCreated gets a database default; DateLastModified holds whatever code sets.
            entity.Property(e => e.DateCreated)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.DateLastModified).HasColumnType("datetime");
            entity.Property(e => e.RecordLabel).HasMaxLength(100);
            entity.Property(e => e.RecordLabelDate1).HasColumnType("datetime");
            entity.Property(e => e.RecordLabelDate2).HasColumnType("datetime");
            entity.Property(e => e.RecordLabelText1).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText2).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText3).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText4).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText5).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText6).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText7).HasMaxLength(500);
            entity.Property(e => e.RecordLabelText8).HasMaxLength(500);
            // RecordUniqueIdentifier defaults to newid() when left unset.
            entity.Property(e => e.RecordUniqueIdentifier).HasDefaultValueSql("(newid())");
            // TypeRecordId is a string of up to 50 characters, not a foreign key in this model.
            entity.Property(e => e.TypeRecordId).HasMaxLength(50);

            // The creator and last-modifier links are separate relationships with separate inverse
            // collections on the target.
            entity.HasOne(d => d.CreatedByNavigation).WithMany(p => p.RecordCreatedByNavigations)
                .HasForeignKey(d => d.CreatedBy)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Records_UserAccounts");

            entity.HasOne(d => d.LastModifiedByNavigation).WithMany(p => p.RecordLastModifiedByNavigations)
                .HasForeignKey(d => d.LastModifiedBy)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Records_UserAccounts1");

            // RecordStatus holds the foreign-key value for RecordStatusNavigation. Deleting a
            // tracked status nulls it only on tracked records.
            entity.HasOne(d => d.RecordStatusNavigation).WithMany(p => p.Records)
                .HasForeignKey(d => d.RecordStatus)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Records_RecordStatusValues");

            // RecordType holds the foreign-key value for RecordTypeNavigation, under the same
            // ClientSetNull rule.
            entity.HasOne(d => d.RecordTypeNavigation).WithMany(p => p.Records)
                .HasForeignKey(d => d.RecordType)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_Records_RecordTypes");
        });

        modelBuilder.Entity<RecordFilter>(entity =>
        {
            // A keyless table mapping, so filters can be read but not saved through this context.
            entity.HasNoKey();

            entity.Property(e => e.RecordFilterDisplayName).HasMaxLength(50);
            // Here RecordStatus is text of up to 50 characters, while on Record it is a
            // foreign-key value.
            entity.Property(e => e.RecordStatus).HasMaxLength(50);
        });

        modelBuilder.Entity<RecordFormMembership>(entity =>
        {
            entity.HasKey(e => e.RecordFormMembershipId).HasName("PK_RecordFormMemebership");

            // The table name is the singular RecordFormMembership.
            entity.ToTable("RecordFormMembership");

            // The extraction settings are stored as XML.
            entity.Property(e => e.DataExtraction).HasColumnType("xml");
            // Both flags are NOT NULL and default to 1 when left at their CLR default on insert.
            entity.Property(e => e.MappingActiveForNewRecord).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.VisibleInStack).IsRequired().HasDefaultValueSql("((1))");

            // A membership pairs a FormType with a RecordType. Deleting either tracked principal
            // nulls the matching id on tracked memberships.
            entity.HasOne(d => d.FormType).WithMany(p => p.RecordFormMemberships)
                .HasForeignKey(d => d.FormTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_RecordFormMemebership_FormTypes");

            entity.HasOne(d => d.RecordType).WithMany(p => p.RecordFormMemberships)
                .HasForeignKey(d => d.RecordTypeId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_RecordFormMemebership_RecordTypes");
        });

        modelBuilder.Entity<RecordHtmlTemplate>(entity =>
        {
            // RecordType here is a string of up to 50 characters, not a foreign key like
            // Record.RecordType.
            entity.Property(e => e.RecordType).HasMaxLength(50);
        });

        modelBuilder.Entity<RecordStatusValue>(entity =>
        {
            // Status ids are assigned by code. A duplicate id fails on the primary key.
            entity.Property(e => e.RecordStatusValueId).ValueGeneratedNever();
            entity.Property(e => e.RecordStatusText).HasMaxLength(100);
            // The short status text holds up to 25 characters and the long text up to 100.
            entity.Property(e => e.RecordStatusTextShort).HasMaxLength(25);
            entity.Property(e => e.RecordStatusValueGuid).HasDefaultValueSql("(newid())");

            // Each status value refers to a record type through RecordType. Deleting a tracked
            // record type nulls it on tracked values.
            entity.HasOne(d => d.RecordTypeNavigation).WithMany(p => p.RecordStatusValues)
                .HasForeignKey(d => d.RecordType)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_RecordStatusValues_RecordTypes");
        });

        modelBuilder.Entity<RecordType>(entity =>
        {
            // CustomGridLayout holds up to 3000 characters.
            entity.Property(e => e.CustomGridLayout).HasMaxLength(3000);
            // All four flags are NOT NULL and fall back to 1 when left at their CLR default on
            // insert.
            entity.Property(e => e.IsActive).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.IsCreatableByUser).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.IsDefaultVariant).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.IsVisible).IsRequired().HasDefaultValueSql("((1))");
            // RecordTypeGuid and RecordTypeVariationGuid each get their own newid() value, so a
            // new type with neither set receives two different Guids.
            entity.Property(e => e.RecordTypeGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.RecordTypeLongName).HasMaxLength(100);
            entity.Property(e => e.RecordTypeShortName).HasMaxLength(32);
            entity.Property(e => e.RecordTypeVariationGuid).HasDefaultValueSql("(newid())");
        });

        modelBuilder.Entity<RenderTemplate>(entity =>
        {
            // No key is configured, so templates can only be read through this context.
            entity.HasNoKey();

            entity.Property(e => e.RenderTemplateGuid).HasDefaultValueSql("(newid())");
            entity.Property(e => e.RenderTemplateId).ValueGeneratedOnAdd();
        });

        modelBuilder.Entity<SdvCheckStatus>(entity =>
        {
            // SdvCheckId is the declared key, and SdvGroup defaults to 1 on insert.
            entity.HasKey(e => e.SdvCheckId);

            entity.ToTable("SdvCheckStatus");

            entity.Property(e => e.FieldName).HasMaxLength(100);
            entity.Property(e => e.SdvGroup).HasDefaultValueSql("((1))");
        });

        modelBuilder.Entity<SettingsSystem>(entity =>
        {
            // The key SystemConfigId is Guid-valued and defaults to newid() in the database when
            // left unset.
            entity.HasKey(e => e.SystemConfigId);

            entity.ToTable("Settings_System");

            entity.Property(e => e.SystemConfigId).HasDefaultValueSql("(newid())");
            entity.Property(e => e.ConfigKey).HasMaxLength(50);
            entity.Property(e => e.ConfigType).HasMaxLength(50);
            entity.Property(e => e.Description).HasMaxLength(250);
            // ServerOnlySetting is NOT NULL and defaults to 1 when unset on insert.
            entity.Property(e => e.ServerOnlySetting).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.SettingsCategory).HasMaxLength(50);
            entity.Property(e => e.SettingsGroup).HasMaxLength(50);
        });

        modelBuilder.Entity<SuppliesCatalog>(entity =>
        {
            // The key constraint name differs from the table name SuppliesCatalog.
            entity.HasKey(e => e.CatalogId).HasName("PK_RemovalMedia_1");

            entity.ToTable("SuppliesCatalog");

            // The SKU properties map to upper-case SKU column names.
            entity.Property(e => e.ManufacturerSku)
                .HasMaxLength(50)
                .HasColumnName("ManufacturerSKU");
            entity.Property(e => e.ProductName).HasMaxLength(500).IsUnicode(false);
            entity.Property(e => e.SupplierSku)
                .HasMaxLength(50)
                .HasColumnName("SupplierSKU");
            // The catalog timestamps have no database default, unlike those of SuppliesInventory,
            // so code must set them.
            entity.Property(e => e.TimestampOfCreation).HasColumnType("datetime");
            entity.Property(e => e.TimestampOfLastChange).HasColumnType("datetime");

            // The manufacturer and supplier links use separate inverse collections, which keeps EF
            // from treating them as one relationship.
            entity.HasOne(d => d.ManufacturerNavigation).WithMany(p => p.SuppliesCatalogManufacturerNavigations)
                .HasForeignKey(d => d.Manufacturer)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SuppliesCatalog_SuppliesCatalog");

            entity.HasOne(d => d.ProductTypeNavigation).WithMany(p => p.SuppliesCatalogs)
                .HasForeignKey(d => d.ProductType)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_RemovalMedia_RemovalMediaType");

            // No OnDelete is given, so EF's convention applies. That means cascade if Supplier is
            // required, and client-set-null if it is optional.
            entity.HasOne(d => d.SupplierNavigation).WithMany(p => p.SuppliesCatalogSupplierNavigations)
                .HasForeignKey(d => d.Supplier)
                .HasConstraintName("FK_SuppliesCatalog_SuppliesCompanies");
        });

        modelBuilder.Entity<SuppliesCompany>(entity =>
        {
            entity.Property(e => e.SuppliesCompanyName).HasMaxLength(50);
            // SuppliesCompanyType defaults to 1 on insert.
            entity.Property(e => e.SuppliesCompanyType).HasDefaultValueSql("((1))");
            entity.Property(e => e.TimestampOfCreation).HasColumnType("datetime");
            entity.Property(e => e.TimestampOfLastChange).HasColumnType("datetime");
        });

        modelBuilder.Entity<SuppliesInventory>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK_RemovalMediaNumbering");

            entity.ToTable("SuppliesInventory");

            // DateOfDelivery defaults to getdate() but is a date column, so the time part is
            // dropped. For example, an insert at 15:40 stores only the day.
            entity.Property(e => e.DateOfDelivery)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("date");
            entity.Property(e => e.ExpirationDate).HasColumnType("date");
            entity.Property(e => e.InventoryGuid).HasDefaultValueSql("(newid())");
            // The lot and serial numbers are varchar(500), limited to the database code page.
            entity.Property(e => e.LotNumber).HasMaxLength(500).IsUnicode(false);
            entity.Property(e => e.SerialNumber).HasMaxLength(500).IsUnicode(false);
            // Both the creation and last-change stamps default only on insert.
            entity.Property(e => e.TimestampOfCreation)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            entity.Property(e => e.TimestampOfLastChange)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");

            // Deleting a tracked catalog entry nulls CatalogId on tracked inventory rows.
            entity.HasOne(d => d.Catalog).WithMany(p => p.SuppliesInventories)
                .HasForeignKey(d => d.CatalogId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_SuppliesInventory_SuppliesCatalog");
        });

        modelBuilder.Entity<SuppliesTransaction>(entity =>
        {
            // TransactionId is declared as the key.
            entity.HasKey(e => e.TransactionId);

            entity.Property(e => e.Comment).HasMaxLength(1000);
            entity.Property(e => e.ReferenceField).HasMaxLength(100);
            entity.Property(e => e.Timestamp)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");
            // Both timestamps default to the server time at insert.
            entity.Property(e => e.TimestampOfModification)
                .HasDefaultValueSql("(getdate())")
                .HasColumnType("datetime");

            // No OnDelete is given. If InventoryId is non-nullable, EF's convention is cascade, so
            // deleting a tracked inventory item also deletes its tracked transactions.
            entity.HasOne(d => d.Inventory).WithMany(p => p.SuppliesTransactions)
                .HasForeignKey(d => d.InventoryId)
                .HasConstraintName("FK_SuppliesTransactions_SuppliesInventory");
        });

        modelBuilder.Entity<SuppliesType>(entity =>
        {
            // The key constraint name differs from the class name.
            entity.HasKey(e => e.SuppliesTypeId).HasName("PK_RemovalMediaType");

            entity.Property(e => e.SuppliesTypeDisplayName).HasMaxLength(500).IsUnicode(false);
            entity.Property(e => e.TimestampOfCreation).HasColumnType("datetime");
            entity.Property(e => e.TimestampOfLastChange).HasColumnType("datetime");
        });

        modelBuilder.Entity<UserAccount>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK__UserAcco__3214EC07F911DB55");

            // An account inserted without AccountTypeId refers to type 1, so a UserAccountType row
            // with Id 1 is needed for that foreign key.
            entity.Property(e => e.AccountTypeId).HasDefaultValueSql("((1))");
            // LogonAllowed is NOT NULL and defaults to 1 when unset on insert. LogonName holds up
            // to 128 characters.
            entity.Property(e => e.LogonAllowed).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.LogonName).HasMaxLength(128);

            // No OnDelete is given, so EF's convention for required or optional foreign keys
            // decides what deleting an account type does.
            entity.HasOne(d => d.AccountType).WithMany(p => p.UserAccounts)
                .HasForeignKey(d => d.AccountTypeId)
                .HasConstraintName("FK_UserAccounts_UserAccountTypes");
        });

        modelBuilder.Entity<UserAccountType>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK__UserAcco__3214EC07D35F6943");

            // Account type ids are assigned by code, never by the database.
            entity.Property(e => e.Id).ValueGeneratedNever();
            entity.Property(e => e.AccountTypeName).HasMaxLength(50);
        });

        modelBuilder.Entity<UserPermission>(entity =>
        {
            // UserPermissionsId does not match the conventional UserPermissionId, hence the
            // explicit key.
            entity.HasKey(e => e.UserPermissionsId);

            // Active is NOT NULL and defaults to 1 when unset on insert.
            entity.Property(e => e.Active).IsRequired().HasDefaultValueSql("((1))");
            entity.Property(e => e.UserPermissionDescription).HasMaxLength(255);
            entity.Property(e => e.UserPermissionName).HasMaxLength(50);
        });

        modelBuilder.Entity<UserProfile>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK__UserProf__3214EC07CC55C001");

            // Profile ids are supplied by code. A duplicate fails on the primary key.
            entity.Property(e => e.Id).ValueGeneratedNever();
            // CustomCss reads column CustomCSS, which is varchar(500).
            entity.Property(e => e.CustomCss)
                .HasMaxLength(500)
                .IsUnicode(false)
                .HasColumnName("CustomCSS");
            // Both layout settings are unbounded varchar columns.
            entity.Property(e => e.DashboardLayoutSettings).IsUnicode(false);
            entity.Property(e => e.GeneralLayoutSettings).IsUnicode(false);

            // No OnDelete is given, so EF's convention for the UserAccountId foreign key decides
            // delete behaviour.
            entity.HasOne(d => d.UserAccount).WithMany(p => p.UserProfiles)
                .HasForeignKey(d => d.UserAccountId)
                .HasConstraintName("FK_UserProfiles_UserAccounts");
        });

        modelBuilder.Entity<UserRole>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK__UserRole__3214EC0733AFBEA1");

            // IsActive defaults to 1 when unset on insert.
            entity.Property(e => e.IsActive).IsRequired().HasDefaultValueSql("((1))");
            // IsDeleted maps to the lower-case column isDeleted.
            entity.Property(e => e.IsDeleted).HasColumnName("isDeleted");
            entity.Property(e => e.RoleName).HasMaxLength(50);
        });

        modelBuilder.Entity<UserRoleClaim>(entity =>
        {
            // Deleting a tracked role nulls UserRoleId only on the claims tracked in the same
            // context.
            entity.HasOne(d => d.UserRole).WithMany(p => p.UserRoleClaims)
                .HasForeignKey(d => d.UserRoleId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_UserRoleClaims_UserRoles");
        });

        modelBuilder.Entity<UserRolePermissionsAssignment>(entity =>
        {
            // The key property is UserPermissionAssignment, declared explicitly, and the table
            // name is singular.
            entity.HasKey(e => e.UserPermissionAssignment);

            entity.ToTable("UserRolePermissionsAssignment");

            // Deleting a tracked role nulls RoleId only on the assignments tracked in the same
            // context.
            entity.HasOne(d => d.Role).WithMany(p => p.UserRolePermissionsAssignments)
                .HasForeignKey(d => d.RoleId)
                .OnDelete(DeleteBehavior.ClientSetNull)
                .HasConstraintName("FK_UserRolePermissionsAssignment_UserRoles");
        });

        modelBuilder.Entity<WarteListeKomplett>(entity =>
        {
            // A keyless view; it is read-only.
            entity
                .HasNoKey()
                .ToView("WarteListeKomplett");

            // Properties drop the underscore and use Pascal case, so every empf_ column needs an
            // explicit HasColumnName.
            entity.Property(e => e.EmpfAssociatedRecordGuid).HasColumnName("empf_AssociatedRecordGuid");
            entity.Property(e => e.EmpfCalculatedColumn1)
                .HasMaxLength(500)
                .HasColumnName("empf_CalculatedColumn1");
            entity.Property(e => e.EmpfCalculatedColumn2)
                .HasMaxLength(500)
                .HasColumnName("empf_CalculatedColumn2");
            entity.Property(e => e.EmpfCalculatedColumn3)
                .HasMaxLength(500)
                .HasColumnName("empf_CalculatedColumn3");
            entity.Property(e => e.EmpfCalculatedColumn4)
                .HasMaxLength(500)
                .HasColumnName("empf_CalculatedColumn4");
            entity.Property(e => e.EmpfCalculatedColumn5)
                .HasMaxLength(500)
                .HasColumnName("empf_CalculatedColumn5");
            entity.Property(e => e.EmpfCreatedBy).HasColumnName("empf_CreatedBy");
            entity.Property(e => e.EmpfDateCreated)
                .HasColumnType("datetime")
                .HasColumnName("empf_DateCreated");
            entity.Property(e => e.EmpfDateLastModified)
                .HasColumnType("datetime")
                .HasColumnName("empf_DateLastModified");
            entity.Property(e => e.EmpfLastModifiedBy).HasColumnName("empf_LastModifiedBy");
            entity.Property(e => e.EmpfRecordLabel)
                .HasMaxLength(100)
                .HasColumnName("empf_RecordLabel");
            entity.Property(e => e.EmpfRecordLabelDate1)
                .HasColumnType("datetime")
                .HasColumnName("empf_RecordLabelDate1");
            entity.Property(e => e.EmpfRecordLabelDate2)
                .HasColumnType("datetime")
                .HasColumnName("empf_RecordLabelDate2");
            entity.Property(e => e.EmpfRecordLabelText1)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText1");
            entity.Property(e => e.EmpfRecordLabelText2)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText2");
            entity.Property(e => e.EmpfRecordLabelText3)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText3");
            entity.Property(e => e.EmpfRecordLabelText4)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText4");
            entity.Property(e => e.EmpfRecordLabelText5)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText5");
            entity.Property(e => e.EmpfRecordLabelText6)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText6");
            entity.Property(e => e.EmpfRecordLabelText7)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText7");
            entity.Property(e => e.EmpfRecordLabelText8)
                .HasMaxLength(500)
                .HasColumnName("empf_RecordLabelText8");
            // The record number, status, type and unique identifier of the empf_ group map without
            // length settings.
            entity.Property(e => e.EmpfRecordNumber).HasColumnName("empf_RecordNumber");
            entity.Property(e => e.EmpfRecordStatus).HasColumnName("empf_RecordStatus");
            entity.Property(e => e.EmpfRecordType).HasColumnName("empf_RecordType");
            entity.Property(e => e.EmpfRecordUniqueIdentifier).HasColumnName("empf_RecordUniqueIdentifier");
            // The OP_ group repeats the same shape with its own prefix.
            entity.Property(e => e.OpAssociatedRecordGuid).HasColumnName("OP_AssociatedRecordGuid");
            entity.Property(e => e.OpCalculatedColumn1)
                .HasMaxLength(500)
                .HasColumnName("OP_CalculatedColumn1");
            entity.Property(e => e.OpCalculatedColumn2)
                .HasMaxLength(500)
                .HasColumnName("OP_CalculatedColumn2");
            entity.Property(e => e.OpCalculatedColumn3)
                .HasMaxLength(500)
                .HasColumnName("OP_CalculatedColumn3");
            entity.Property(e => e.OpCalculatedColumn4)
                .HasMaxLength(500)
                .HasColumnName("OP_CalculatedColumn4");
            entity.Property(e => e.OpCalculatedColumn5)
                .HasMaxLength(500)
                .HasColumnName("OP_CalculatedColumn5");
            entity.Property(e => e.OpCreatedBy).HasColumnName("OP_CreatedBy");
            entity.Property(e => e.OpDateCreated)
                .HasColumnType("datetime")
                .HasColumnName("OP_DateCreated");
            entity.Property(e => e.OpDateLastModified)
                .HasColumnType("datetime")
                .HasColumnName("OP_DateLastModified");
            entity.Property(e => e.OpLastModifiedBy).HasColumnName("OP_LastModifiedBy");
            entity.Property(e => e.OpRecordLabel)
                .HasMaxLength(100)
                .HasColumnName("OP_RecordLabel");
            entity.Property(e => e.OpRecordLabelDate1)
                .HasColumnType("datetime")
                .HasColumnName("OP_RecordLabelDate1");
            entity.Property(e => e.OpRecordLabelDate2)
                .HasColumnType("datetime")
                .HasColumnName("OP_RecordLabelDate2");
            entity.Property(e => e.OpRecordLabelText1)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText1");
            entity.Property(e => e.OpRecordLabelText2)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText2");
            entity.Property(e => e.OpRecordLabelText3)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText3");
            entity.Property(e => e.OpRecordLabelText4)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText4");
            entity.Property(e => e.OpRecordLabelText5)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText5");
            entity.Property(e => e.OpRecordLabelText6)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText6");
            entity.Property(e => e.OpRecordLabelText7)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText7");
            entity.Property(e => e.OpRecordLabelText8)
                .HasMaxLength(500)
                .HasColumnName("OP_RecordLabelText8");
            // The record number, status, type and unique identifier of the OP_ group map without
            // length settings.
            entity.Property(e => e.OpRecordNumber).HasColumnName("OP_RecordNumber");
            entity.Property(e => e.OpRecordStatus).HasColumnName("OP_RecordStatus");
            entity.Property(e => e.OpRecordType).HasColumnName("OP_RecordType");
            entity.Property(e => e.OpRecordUniqueIdentifier).HasColumnName("OP_RecordUniqueIdentifier");
        });

        modelBuilder.Entity<WatchDogLog>(entity =>
        {
            // The table is WatchDog_Logs, and its columns use lower-case names.
            entity.HasKey(e => e.Id).HasName("PK__WatchDog__3213E83FC549D7EC");

            entity.ToTable("WatchDog_Logs");

            entity.Property(e => e.Id).HasColumnName("id");
            // The calling source, method and event id are varchar(100) each.
            entity.Property(e => e.CallingFrom)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("callingFrom");
            entity.Property(e => e.CallingMethod)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("callingMethod");
            entity.Property(e => e.EventId)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("eventId");
            entity.Property(e => e.LineNumber).HasColumnName("lineNumber");
            // logLevel is varchar(30).
            entity.Property(e => e.LogLevel)
                .HasMaxLength(30)
                .IsUnicode(false)
                .HasColumnName("logLevel");
            // message is unbounded varchar.
            entity.Property(e => e.Message)
                .IsUnicode(false)
                .HasColumnName("message");
            // Timestamp is stored as varchar(100) text, so ORDER BY sorts by characters, not by
            // time. For example, "10" sorts before "9".
            entity.Property(e => e.Timestamp)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("timestamp");
        });

        modelBuilder.Entity<WatchDogWatchExceptionLog>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK__WatchDog__3213E83F6BD2876B");

            // The exception log table is WatchDog_WatchExceptionLog.
            entity.ToTable("WatchDog_WatchExceptionLog");

            entity.Property(e => e.Id).HasColumnName("id");
            // encounteredAt is text of up to 100 characters, not a datetime.
            entity.Property(e => e.EncounteredAt)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("encounteredAt");
            entity.Property(e => e.Message)
                .IsUnicode(false)
                .HasColumnName("message");
            // method is varchar(30).
            entity.Property(e => e.Method)
                .HasMaxLength(30)
                .IsUnicode(false)
                .HasColumnName("method");
            // The path, query string, request body, source, stack trace and type columns are
            // unbounded varchar.
            entity.Property(e => e.Path)
                .IsUnicode(false)
                .HasColumnName("path");
            entity.Property(e => e.QueryString)
                .IsUnicode(false)
                .HasColumnName("queryString");
            entity.Property(e => e.RequestBody)
                .IsUnicode(false)
                .HasColumnName("requestBody");
            entity.Property(e => e.Source)
                .IsUnicode(false)
                .HasColumnName("source");
            entity.Property(e => e.StackTrace)
                .IsUnicode(false)
                .HasColumnName("stackTrace");
            entity.Property(e => e.TypeOf)
                .IsUnicode(false)
                .HasColumnName("typeOf");
        });

        modelBuilder.Entity<WatchDogWatchLog>(entity =>
        {
            entity.HasKey(e => e.Id).HasName("PK__WatchDog__3213E83FAC82D906");

            // The request log table is WatchDog_WatchLog.
            entity.ToTable("WatchDog_WatchLog");

            entity.Property(e => e.Id).HasColumnName("id");
            // endTime is text of up to 100 characters, as are startTime and timeSpent below.
            entity.Property(e => e.EndTime)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("endTime");
            entity.Property(e => e.Host)
                .IsUnicode(false)
                .HasColumnName("host");
            // ipAddress is varchar(30).
            entity.Property(e => e.IpAddress)
                .HasMaxLength(30)
                .IsUnicode(false)
                .HasColumnName("ipAddress");
            entity.Property(e => e.Method)
                .HasMaxLength(30)
                .IsUnicode(false)
                .HasColumnName("method");
            entity.Property(e => e.Path)
                .IsUnicode(false)
                .HasColumnName("path");
            entity.Property(e => e.QueryString)
                .IsUnicode(false)
                .HasColumnName("queryString");
            entity.Property(e => e.RequestBody)
                .IsUnicode(false)
                .HasColumnName("requestBody");
            // The request and response headers and bodies are unbounded varchar.
            entity.Property(e => e.RequestHeaders)
                .IsUnicode(false)
                .HasColumnName("requestHeaders");
            entity.Property(e => e.ResponseBody)
                .IsUnicode(false)
                .HasColumnName("responseBody");
            entity.Property(e => e.ResponseHeaders)
                .IsUnicode(false)
                .HasColumnName("responseHeaders");
            entity.Property(e => e.ResponseStatus).HasColumnName("responseStatus");
            entity.Property(e => e.StartTime)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("startTime");
            // timeSpent is stored as text, so SQL cannot sum or compare durations without
            // converting them first.
            entity.Property(e => e.TimeSpent)
                .HasMaxLength(100)
                .IsUnicode(false)
                .HasColumnName("timeSpent");
        });
    }
}
