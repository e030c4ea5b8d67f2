/*
 * Maps a SQL Server database into Entity Framework Core so the rest of the server can query and
 * save its tables and read its views through LINQ. When a context instance is first used, EF calls
 * OnConfiguring, which loads appsettings.json from the application's base directory and connects
 * with the CorneaDB1Connection connection string. The DbSet properties are the entry points for
 * queries. OnModelCreating tells EF how each of their types lines up with a table or view: names,
 * keys, column types, lengths, database defaults and foreign keys. EF builds that model once per
 * context type and reuses it. Types mapped with HasNoKey can be read but not saved.
 */
using System;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models
{
    /// <summary>
    /// One instance tracks the entities it loads and writes their changes in SaveChanges. DbContext
    /// does not support concurrent operations on a single instance, so each unit of work needs its
    /// own context.
    /// </summary>
    public class CorneaBankDb1Context : DbContext
    {
        /// <summary>
        /// The only constructor takes no DbContextOptions, so no caller can pass a connection or
        /// provider in from outside. Every instance gets both from OnConfiguring.
        /// </summary>
        public CorneaBankDb1Context()
        {
        }

        /// <summary>
        /// EF invokes this once per context instance while it initializes, before the first query
        /// or save. The configuration is rebuilt each time, so creating ten contexts reads
        /// appsettings.json ten times. An edit to the file is picked up by the next instance
        /// created, without a restart.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        { 
            // The JSON file is added without being marked optional, so if appsettings.json is
            // absent from the base directory, Build throws a FileNotFoundException and the context
            // cannot be used. The path is combined with the base directory explicitly, so the
            // process's current working directory plays no part.
            var configuration = new ConfigurationBuilder()
                .SetBasePath(AppDomain.CurrentDomain.BaseDirectory)
                .AddJsonFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json"))
                .Build();

            // GetConnectionString reads the value under ConnectionStrings:CorneaDB1Connection in
            // the JSON. UseSqlServer fixes the provider, so the column types and default
            // expressions configured below, such as datetime, xml, newid() and getdate(), are
            // interpreted as SQL Server ones.
            optionsBuilder.UseSqlServer(configuration.GetConnectionString("CorneaDB1Connection"));
        }
        /// <summary>
        /// Each DbSet is queried with LINQ and translated to SQL by EF. Where OnModelCreating gives
        /// a type no ToTable or ToView, EF maps it to a table named after its DbSet property, for
        /// example EditCheckAssignments or UserRoleClaims. The properties are virtual, so a
        /// subclass can override them.
        /// </summary>
        public virtual DbSet<AuditLog> AuditLogs { get; set; }

        public virtual DbSet<AuditLogEventReference> AuditLogEventReferences { get; set; }

        /// <summary>
        /// CurrentForms is bound to a database view with no key, so its rows come back untracked
        /// and cannot be inserted, updated or deleted through this set. The same holds for the
        /// other view-backed sets, such as MatchingsWithDetails, the PatientsWaiting sets and
        /// WarteListeKompletts.
        /// </summary>
        public virtual DbSet<CurrentForm> CurrentForms { get; set; }

        public virtual DbSet<EditCheck> EditChecks { get; set; }

        public virtual DbSet<EditCheckAssignment> EditCheckAssignments { get; set; }

        public virtual DbSet<EditCheckSet> EditCheckSets { get; set; }

        public virtual DbSet<ExportDownload> ExportDownloads { get; set; }

        public virtual DbSet<ExportDownloadType> ExportDownloadTypes { get; set; }

        public virtual DbSet<ExportRequest> ExportRequests { get; set; }

        public virtual DbSet<FormAttachment> FormAttachments { get; set; }

        /// <summary>
        /// The entity type is FormDatum but the property is FormData. Because the type has no
        /// ToTable call, the table name comes from this property, so renaming the property would
        /// point EF at a different table.
        /// </summary>
        public virtual DbSet<FormDatum> FormData { get; set; }

        public virtual DbSet<FormHtmlTemplate> FormHtmlTemplates { get; set; }

        public virtual DbSet<FormInputCheckResultsSummary> FormInputCheckResultsSummaries { get; set; }

        public virtual DbSet<FormSelectionList> FormSelectionLists { get; set; }

        public virtual DbSet<FormSelectionListItem> FormSelectionListItems { get; set; }

        public virtual DbSet<FormSelectionListItemsUnified> FormSelectionListItemsUnifieds { get; set; }

        public virtual DbSet<FormSelectionListsUnified> FormSelectionListsUnifieds { get; set; }

        public virtual DbSet<FormSignature> FormSignatures { get; set; }

        public virtual DbSet<FormType> FormTypes { get; set; }

        public virtual DbSet<ImportValueMapping> ImportValueMappings { get; set; }

        public virtual DbSet<LogEvent> LogEvents { get; set; }

        public virtual DbSet<ManualQueriesHistory> ManualQueriesHistories { get; set; }

        public virtual DbSet<ManualQuery> ManualQueries { get; set; }

        public virtual DbSet<Matching> Matchings { get; set; }

        public virtual DbSet<MatchingsWithDetail> MatchingsWithDetails { get; set; }

        public virtual DbSet<PatientsWaitingWithAllCompletedOrCancelledSurgery> PatientsWaitingWithAllCompletedOrCancelledSurgeries { get; set; }

        public virtual DbSet<PatientsWaitingWithNoScheduledSurgery> PatientsWaitingWithNoScheduledSurgeries { get; set; }

        public virtual DbSet<PatientsWaitingWithScheduledSurgery> PatientsWaitingWithScheduledSurgeries { get; set; }

        public virtual DbSet<PatientsWaitingWithScheduledorNoSurgery> PatientsWaitingWithScheduledorNoSurgeries { get; set; }

        public virtual DbSet<PdfGeneration> PdfGenerations { get; set; }

        public virtual DbSet<ProgramModule> ProgramModules { get; set; }

        public virtual DbSet<Record> Records { get; set; }

        /// <summary>
        /// RecordFilters has no key and no ToTable call, so it reads the RecordFilters table but
        /// cannot save to it.
        /// </summary>
        public virtual DbSet<RecordFilter> RecordFilters { get; set; }

        public virtual DbSet<RecordFormMembership> RecordFormMemberships { get; set; }

        public virtual DbSet<RecordHtmlTemplate> RecordHtmlTemplates { get; set; }

        public virtual DbSet<RecordStatusValue> RecordStatusValues { get; set; }

        public virtual DbSet<RecordType> RecordTypes { get; set; }

        /// <summary>
        /// RenderTemplates is keyless in the model as well, so EF only reads its table through this
        /// set.
        /// </summary>
        public virtual DbSet<RenderTemplate> RenderTemplates { get; set; }

        public virtual DbSet<SdvCheckStatus> SdvCheckStatuses { get; set; }

        /// <summary>
        /// SettingsSystems is mapped to the Settings_System table in OnModelCreating, not to a
        /// table named after this property.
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

        public virtual DbSet<UserSetting> UserSettings { get; set; }

        public virtual DbSet<UserUserRoleAssignment> UserUserRoleAssignments { get; set; }

        public virtual DbSet<WarteListeKomplett> WarteListeKompletts { get; set; }

        public virtual DbSet<WatchDogLog> WatchDogLogs { get; set; }

        public virtual DbSet<WatchDogWatchExceptionLog> WatchDogWatchExceptionLogs { get; set; }

        public virtual DbSet<WatchDogWatchLog> WatchDogWatchLogs { get; set; }

        /// <summary>
        /// EF calls this the first time the model for this context type is needed and caches the
        /// result, so it runs once per process rather than once per instance. Each Entity block
        /// only describes the existing schema to EF and changes nothing in the database unless
        /// schema is generated from it. The settings here override EF's naming and type
        /// conventions. Any property not mentioned keeps its conventional mapping.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<AuditLog>(entity =>
            {
                // HasName gives the database name of the primary key constraint. EF does not use
                // it when querying or saving, only when it writes schema, such as migrations or
                // EnsureCreated output.
                entity.HasKey(e => e.Id).HasName("PK__AuditLog__3214EC07435981A1");

                entity.ToTable("AuditLog");

                // The database fills AuditLogEntryGuid with newid() on insert. EF leaves the
                // column out of the INSERT while the property still holds its CLR default, which
                // is Guid.Empty for a Guid. It then reads the generated value back after
                // SaveChanges, so the entity carries the real GUID afterwards.
                entity.Property(e => e.AuditLogEntryGuid).HasDefaultValueSql("(newid())");
                // IsUnicode(false) with no maximum length maps DataChangeRecord to varchar(max).
                // Text is stored in a single-byte code page, so characters outside the database's
                // code page are not kept as written.
                entity.Property(e => e.DataChangeRecord).IsUnicode(false);
                // The database default for Severity is 0. Leaving the property unset and setting
                // it to 0 therefore store the same value.
                entity.Property(e => e.Severity).HasDefaultValue(0);
                // Timestamp defaults to getdate(), which reads the database server's local clock
                // rather than UTC or the application's clock. The datetime type rounds to about
                // 3.33 ms, so a value written at 12:00:00.001 reads back as 12:00:00.000. SQL
                // Server rejects years before 1753 for this type.
                entity.Property(e => e.Timestamp)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");

                // Each audit entry points at the UserAccount that was logged on. With
                // ClientSetNull the database does not cascade. Deleting an account through EF
                // nulls LoggedOnUserId only on the audit entries this context has loaded. If rows
                // the context has not loaded still reference the account, SQL Server rejects the
                // delete with a constraint error.
                entity.HasOne(d => d.LoggedOnUser).WithMany(p => p.AuditLogs)
                    .HasForeignKey(d => d.LoggedOnUserId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_AuditLog_UserAccounts");

                // The link to ProgramModules follows the same delete rule. The database refuses to
                // remove a module while audit entries still reference it.
                entity.HasOne(d => d.Module).WithMany(p => p.AuditLogs)
                    .HasForeignKey(d => d.ModuleId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_AuditLog_ToProgramModules");
            });

            // Event reference rows use an Id that the application supplies. ValueGeneratedNever
            // stops EF from treating the integer key as an identity column, so inserting a row
            // without setting Id sends the CLR default value.
            modelBuilder.Entity<AuditLogEventReference>(entity =>
            {
                entity.HasKey(e => e.Id).HasName("PK__AuditLog__3214EC07FEBDAEC9");

                entity.Property(e => e.Id).ValueGeneratedNever();
                // HasMaxLength(255) maps EventTitle to nvarchar(255). EF does not check lengths
                // before saving, so a longer string makes SQL Server raise a truncation error and
                // SaveChanges throws a DbUpdateException. The same holds for each HasMaxLength in
                // this method.
                entity.Property(e => e.EventTitle).HasMaxLength(255);
            });

            modelBuilder.Entity<CurrentForm>(entity =>
            {
                // This type is keyless and view-backed. EF never tracks CurrentForm rows, and
                // migrations do not create the CurrentForms view, so the view's definition exists
                // only in the database.
                entity.HasNoKey();
                entity.ToView("CurrentForms");

                entity.Property(e => e.DateCreated).HasColumnType("datetime");
                entity.Property(e => e.DateLastModified).HasColumnType("datetime");
                // With the xml column type, SQL Server parses the stored string on every write.
                // Text that is not well-formed XML makes the insert or update fail in the
                // database.
                entity.Property(e => e.FormData).HasColumnType("xml");
                entity.Property(e => e.FormLabel).HasMaxLength(255);
            });

            modelBuilder.Entity<EditCheck>(entity =>
            {
                // Without this ToTable call, EF would look for a table named EditChecks after the
                // DbSet property, but the table name is singular.
                entity.ToTable("EditCheck");

                entity.Property(e => e.EditCheckConfiguration).HasColumnType("xml");
                // An EditCheck saved without an error message gets the fixed default text
                // configured here from the database. Any value for this column is capped at 500
                // characters.
                entity.Property(e => e.EditCheckErrorMessage)
                    .HasMaxLength(500)
                    .HasDefaultValue("Standardfehlermeldung");
            });

            modelBuilder.Entity<EditCheckAssignment>(entity =>
            {
                // The database default for the assignment type is 1. If the CLR property is a
                // non-nullable int, EF cannot tell 0 from unset and leaves the column out, so an
                // explicit 0 is stored as 1. With a nullable property, only null falls back to 1.
                entity.Property(e => e.EditCheckAssignementType).HasDefaultValue(1);
                entity.Property(e => e.FieldName).HasMaxLength(200);
                entity.Property(e => e.FieldType).HasMaxLength(50);

                // Each assignment belongs to an EditCheckSet. Deleting a set through EF nulls
                // EditCheckSetId only on the assignments this context has loaded, and the database
                // refuses the delete while any assignment row still references the set.
                entity.HasOne(d => d.EditCheckSet).WithMany(p => p.EditCheckAssignments)
                    .HasForeignKey(d => d.EditCheckSetId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_EditCheckAssignments_EditCheckSet");
            });

            modelBuilder.Entity<EditCheckSet>(entity =>
            {
                // This maps the type to the singular EditCheckSet table rather than to the DbSet
                // name EditCheckSets.
                entity.ToTable("EditCheckSet");
            });

            modelBuilder.Entity<ExportDownload>(entity =>
            {
                // EF finds a key by convention only when the property is named Id or
                // ExportDownloadId. ExportId is neither, so the key has to be named here.
                entity.HasKey(e => e.ExportId);

                // The database spells the column ExportID, and this line maps the C# property to
                // that spelling.
                entity.Property(e => e.ExportId).HasColumnName("ExportID");
                // ExportTitle is stored as varchar(500): single-byte text of at most 500
                // characters.
                entity.Property(e => e.ExportTitle)
                    .HasMaxLength(500)
                    .IsUnicode(false);
            });

            modelBuilder.Entity<ExportDownloadType>(entity =>
            {
                // DownloadTypeId is neither Id nor ExportDownloadTypeId, so EF needs the key named
                // explicitly.
                entity.HasKey(e => e.DownloadTypeId);

                entity.Property(e => e.DownloadTypeDisplayName)
                    .HasMaxLength(50)
                    .IsUnicode(false);
            });

            modelBuilder.Entity<ExportRequest>(entity =>
            {
                // Convention would look for Id or ExportRequestId, so RequestId has to be declared
                // as the key.
                entity.HasKey(e => e.RequestId);

                entity.Property(e => e.Filename)
                    .HasMaxLength(250)
                    .IsUnicode(false);
                // RecordsToExport is an xml column, so whatever string the property holds must be
                // well-formed XML when the request is saved.
                entity.Property(e => e.RecordsToExport).HasColumnType("xml");
                // RequestDate has no database default. If it is a non-nullable DateTime left
                // unset, its value is DateTime.MinValue, which is outside datetime's range and is
                // rejected by SQL Server.
                entity.Property(e => e.RequestDate).HasColumnType("datetime");
            });

            modelBuilder.Entity<FormAttachment>(entity =>
            {
                // FormAttachedmentId is the key as spelled in the entity class. EF needs HasKey
                // here because the name matches neither Id nor FormAttachmentId.
                entity.HasKey(e => e.FormAttachedmentId);

                // DateAddded takes getdate() from the server on insert when it is not set.
                // DateRemoved has no database default.
                entity.Property(e => e.DateAddded)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.DateRemoved).HasColumnType("datetime");
                entity.Property(e => e.Extension).HasMaxLength(10);
                entity.Property(e => e.FileType).HasMaxLength(255);
                // The database generates FormAttachmentGuid with newid() on insert, and EF reads
                // it back after SaveChanges.
                entity.Property(e => e.FormAttachmentGuid).HasDefaultValueSql("(newid())");
                entity.Property(e => e.OriginalFileName).HasMaxLength(255);
                // Status defaults to 1 in the database whenever EF leaves it out of the INSERT.
                entity.Property(e => e.Status).HasDefaultValue(1);
            });

            modelBuilder.Entity<FormDatum>(entity =>
            {
                // FormVersionId is the primary key, so each FormData row is addressed by its
                // version id. The table also carries FormVersionGuid, which FormSignatures
                // references instead of the primary key.
                entity.HasKey(e => e.FormVersionId);

                // This unique index on FormVersionGuid makes a second row with the same GUID fail
                // on insert. FormSignature uses this column as the target of its foreign key.
                entity.HasIndex(e => e.FormVersionGuid, "IX_FormData").IsUnique();

                // This non-unique composite index covers FormInstanceGuid, then Version. Queries
                // filtering on FormInstanceGuid, or on both columns, can use it. A filter on
                // Version alone does not match the leading column. Index names only matter when
                // schema is generated.
                entity.HasIndex(e => new { e.FormInstanceGuid, e.Version }, "_dta_index_FormData_9_1006626629__K3_K6");

                // A second non-unique index is led by FormType, then Version and FormInstanceGuid,
                // and suits lookups that start from a form type.
                entity.HasIndex(e => new { e.FormType, e.Version, e.FormInstanceGuid }, "_dta_index_FormData_9_1006626629__K5_K6_K3_1_2_4_7_8_9_10_11_12_13_14_15_16_17_18");

                // Both date columns default to getdate() on insert. EF is told nothing about
                // updates, so DateLastModified changes only when the application sets it.
                entity.Property(e => e.DateCreated)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.DateLastModified)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.FormData).HasColumnType("xml");
                // FormInstanceGuid and FormVersionGuid default to separate newid() calls, so a row
                // inserted without either gets two different random GUIDs.
                entity.Property(e => e.FormInstanceGuid).HasDefaultValueSql("(newid())");
                entity.Property(e => e.FormLabel).HasMaxLength(255);
                // FormOrder defaults to 10 and SignaturesRequired to 1. Each default applies only
                // when EF leaves that column out of the INSERT.
                entity.Property(e => e.FormOrder).HasDefaultValue(10);
                entity.Property(e => e.FormVersionGuid).HasDefaultValueSql("(newid())");
                entity.Property(e => e.SignaturesRequired).HasDefaultValue(1);

                // FormData has two foreign keys to UserAccounts, CreatedBy and ModifiedBy. EF
                // cannot pair two relationships between the same types on its own, so each one is
                // bound explicitly to its own collection on UserAccount. Swapping the collection
                // names between these two blocks would swap which column fills which collection.
                entity.HasOne(d => d.CreatedByNavigation).WithMany(p => p.FormDatumCreatedByNavigations)
                    .HasForeignKey(d => d.CreatedBy)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_FormData_UserAccounts");

                // FormType holds the FormTypes key value, and FormTypeNavigation is the loaded
                // FormType. The database refuses to delete a form type while FormData rows still
                // use it.
                entity.HasOne(d => d.FormTypeNavigation).WithMany(p => p.FormData)
                    .HasForeignKey(d => d.FormType)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_FormData_FormTypes");

                entity.HasOne(d => d.ModifiedByNavigation).WithMany(p => p.FormDatumModifiedByNavigations)
                    .HasForeignKey(d => d.ModifiedBy)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_FormData_UserAccounts1");

                // Record holds the RecordNumber of the owning Records row. RecordNavigation loads
                // that row, and Record.FormData lists a record's forms. Deletes follow the same
                // ClientSetNull rule as the other relationships.
                entity.HasOne(d => d.RecordNavigation).WithMany(p => p.FormData)
                    .HasForeignKey(d => d.Record)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_FormData_FormData1");
            });

            modelBuilder.Entity<FormHtmlTemplate>(entity =>
            {
                // FormHtmlTemplates is keyed by Id, with the constraint name given here.
                entity.HasKey(e => e.Id).HasName("PK_FormHtmlTemplate");

                entity.Property(e => e.PanelName).HasMaxLength(50);
            });

            modelBuilder.Entity<FormInputCheckResultsSummary>(entity =>
            {
                // FormVersionId is the key here too. With ValueGeneratedNever below, a summary row
                // takes the id the application gives it rather than one from the database.
                entity.HasKey(e => e.FormVersionId);

                entity.ToTable("FormInputCheckResultsSummary");

                entity.Property(e => e.FormVersionId).ValueGeneratedNever();
                // The database spells these four columns with an upper-case SDV prefix. These
                // lines map the C# names Sdvgroup1Checked and the others to those columns.
                entity.Property(e => e.Sdvgroup1Checked).HasColumnName("SDVGroup1Checked");
                entity.Property(e => e.Sdvgroup1Unchecked).HasColumnName("SDVGroup1Unchecked");
                entity.Property(e => e.Sdvgroup2Checked).HasColumnName("SDVGroup2Checked");
                entity.Property(e => e.Sdvgroup2Unchecked).HasColumnName("SDVGroup2Unchecked");
            });

            modelBuilder.Entity<FormSelectionListItem>(entity =>
            {
                // The database generates FormSelectionListItemGuid with newid() on insert.
                entity.Property(e => e.FormSelectionListItemGuid).HasDefaultValueSql("(newid())");
                // Items belong to a FormSelectionList through FormSelectionListId. The database
                // refuses to delete a list while items still reference it, and EF nulls the key
                // only on the items this context has loaded.
                entity.HasOne(d => d.FormSelectionList).WithMany(p => p.FormSelectionListItems)
                    .HasForeignKey(d => d.FormSelectionListId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_FormSelectionListItems_FormSelectionLists");
            });

            // This keyless view is read-only through EF, and migrations leave it alone. The same
            // applies to FormSelectionListsUnified below.
            modelBuilder.Entity<FormSelectionListItemsUnified>(entity =>
            {
                entity.HasNoKey();
                entity.ToView("FormSelectionListItemsUnified");
            });

            modelBuilder.Entity<FormSelectionListsUnified>(entity =>
            {
                entity.HasNoKey();
                entity.ToView("FormSelectionListsUnified");
            });

            modelBuilder.Entity<FormSignature>(entity =>
            {
                // The database fills FormSignatureGuid and Timestamp on insert when they are not
                // set. Timestamp uses the server clock through getdate().
                entity.Property(e => e.FormSignatureGuid).HasDefaultValueSql("(newid())");
                // SignatureHash holds at most 1000 characters, and a longer value makes SQL Server
                // raise a truncation error.
                entity.Property(e => e.SignatureHash).HasMaxLength(1000);
                entity.Property(e => e.SignatureReason).HasMaxLength(500);
                entity.Property(e => e.SignerName).HasMaxLength(250);
                entity.Property(e => e.Timestamp)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");

                // FormSignature.FormVersionGuid targets FormData.FormVersionGuid instead of the
                // primary key FormVersionId. HasPrincipalKey makes FormVersionGuid an alternate
                // key, so EF refuses to change it on a FormDatum once that row is saved. The
                // unique index IX_FormData backs this in the database.
                entity.HasOne(d => d.FormVersion).WithMany(p => p.FormSignatures)
                    .HasPrincipalKey(p => p.FormVersionGuid)
                    .HasForeignKey(d => d.FormVersionGuid)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_FormSignatures_FormData");
            });

            modelBuilder.Entity<FormType>(entity =>
            {
                // FormTypeId is set by the application. EF will not treat it as an identity, so a
                // new FormType must carry its own id.
                entity.Property(e => e.FormTypeId).ValueGeneratedNever();
                // FormTypeDescription is stored as xml, so it must be well-formed XML.
                entity.Property(e => e.FormTypeDescription).HasColumnType("xml");
                entity.Property(e => e.FormTypeDisplayname).HasMaxLength(100);
                entity.Property(e => e.FormTypeGuid).HasDefaultValueSql("(newid())");
                entity.Property(e => e.FormTypeNamespace).HasMaxLength(100);
                // SignaturesRequired defaults to 1, the same default configured for
                // FormData.SignaturesRequired.
                entity.Property(e => e.SignaturesRequired).HasDefaultValue(1);
            });

            modelBuilder.Entity<ImportValueMapping>(entity =>
            {
                // ImportValueMapping has no key in the model, so EF only reads this table and
                // cannot add or change rows through SaveChanges. The singular table name is set
                // explicitly.
                entity.HasNoKey();
                entity.ToTable("ImportValueMapping");

                entity.Property(e => e.ImportField).HasMaxLength(200);
                entity.Property(e => e.ImportValue).HasMaxLength(200);
                // ImportValueMap is marked as generated by the database on insert. Since the
                // entity is keyless, it is not a key here.
                entity.Property(e => e.ImportValueMap).ValueGeneratedOnAdd();
                entity.Property(e => e.MappedValue).HasMaxLength(50);
            });

            modelBuilder.Entity<LogEvent>(entity =>
            {
                // LogEvents is keyed by Id, with the constraint name PK_Log.
                entity.HasKey(e => e.Id).HasName("PK_Log");

                // TimeStamp has no default, so each log entry holds whatever time the writer
                // supplies.
                entity.Property(e => e.TimeStamp).HasColumnType("datetime");
            });

            modelBuilder.Entity<ManualQueriesHistory>(entity =>
            {
                // ManualQueryEntryId is the key, and the table is the singular
                // ManualQueriesHistory.
                entity.HasKey(e => e.ManualQueryEntryId);

                entity.ToTable("ManualQueriesHistory");

                // The server clock stamps CreatedAt on insert. NewStatus defaults to 1, and Text
                // holds up to 1000 characters.
                entity.Property(e => e.CreatedAt)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.NewStatus).HasDefaultValue(1);
                entity.Property(e => e.Text).HasMaxLength(1000);
            });

            modelBuilder.Entity<ManualQuery>(entity =>
            {
                // QueryId is the key of ManualQueries. Neither Id nor ManualQueryId is used, so it
                // has to be named here.
                entity.HasKey(e => e.QueryId);

                entity.Property(e => e.FormFieldPath).HasMaxLength(255);
                // LastModifiedAt and QueryRaisedAt both take the server clock on insert when EF
                // leaves them out. Later updates change LastModifiedAt only when the application
                // sets it.
                entity.Property(e => e.LastModifiedAt)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                // QueryGuid comes from newid() and is read back after SaveChanges.
                entity.Property(e => e.QueryGuid).HasDefaultValueSql("(newid())");
                entity.Property(e => e.QueryRaisedAt)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.QueryText).HasMaxLength(1000);
            });

            modelBuilder.Entity<Matching>(entity =>
            {
                // Matching rows are stored in the singular Matching table.
                entity.ToTable("Matching");

                // The database spells this column OPRecordId. The same property name and column
                // mapping appear again on MatchingsWithDetail.
                entity.Property(e => e.OprecordId).HasColumnName("OPRecordId");
                entity.Property(e => e.ShortCutCreatedAt).HasColumnType("datetime");
                // WaitingTimeDays defaults to 0 in the database.
                entity.Property(e => e.WaitingTimeDays).HasDefaultValue(0);

                // TransplantatRecordId refers to a Records row by its RecordNumber key and fills
                // Record.Matchings. The database refuses to delete that record while matchings
                // reference it.
                entity.HasOne(d => d.TransplantatRecord).WithMany(p => p.Matchings)
                    .HasForeignKey(d => d.TransplantatRecordId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Matching_Records");
            });

            modelBuilder.Entity<MatchingsWithDetail>(entity =>
            {
                // This keyless view has three groups of record columns, prefixed Empf, Op and Tr.
                // Its rows are read-only.
                entity.HasNoKey();
                entity.ToView("MatchingsWithDetails");

                // The lengths and datetime types in this view repeat those on Records for each
                // prefix: 500 for the calculated and label text columns, 100 for RecordLabel and
                // 50 for TypeRecordId. EF uses these sizes for parameters when a query compares
                // against the columns.
                entity.Property(e => e.EmpfCalculatedColumn1).HasMaxLength(500);
                entity.Property(e => e.EmpfCalculatedColumn2).HasMaxLength(500);
                entity.Property(e => e.EmpfCalculatedColumn3).HasMaxLength(500);
                entity.Property(e => e.EmpfCalculatedColumn4).HasMaxLength(500);
                entity.Property(e => e.EmpfCalculatedColumn5).HasMaxLength(500);
                entity.Property(e => e.EmpfDateCreated).HasColumnType("datetime");
                entity.Property(e => e.EmpfDateLastModified).HasColumnType("datetime");
                entity.Property(e => e.EmpfRecordLabel).HasMaxLength(100);
                entity.Property(e => e.EmpfRecordLabelDate1).HasColumnType("datetime");
                entity.Property(e => e.EmpfRecordLabelDate2).HasColumnType("datetime");
                entity.Property(e => e.EmpfRecordLabelText1).HasMaxLength(500);
                entity.Property(e => e.EmpfRecordLabelText2).HasMaxLength(500);
                entity.Property(e => e.EmpfRecordLabelText3).HasMaxLength(500);
                entity.Property(e => e.EmpfRecordLabelText4).HasMaxLength(500);
                entity.Property(e => e.EmpfRecordLabelText5).HasMaxLength(500);
                entity.Property(e => e.EmpfRecordLabelText6).HasMaxLength(500);
                entity.Property(e => e.EmpfRecordLabelText7).HasMaxLength(500);
                entity.Property(e => e.EmpfRecordLabelText8).HasMaxLength(500);
                entity.Property(e => e.EmpfTypeRecordId).HasMaxLength(50);
                entity.Property(e => e.OpCalculatedColumn1).HasMaxLength(500);
                entity.Property(e => e.OpCalculatedColumn2).HasMaxLength(500);
                entity.Property(e => e.OpCalculatedColumn3).HasMaxLength(500);
                entity.Property(e => e.OpCalculatedColumn4).HasMaxLength(500);
                entity.Property(e => e.OpCalculatedColumn5).HasMaxLength(500);
                entity.Property(e => e.OpDateCreated).HasColumnType("datetime");
                entity.Property(e => e.OpDateLastModified).HasColumnType("datetime");
                entity.Property(e => e.OpRecordLabel).HasMaxLength(100);
                entity.Property(e => e.OpRecordLabelDate1).HasColumnType("datetime");
                entity.Property(e => e.OpRecordLabelDate2).HasColumnType("datetime");
                entity.Property(e => e.OpRecordLabelText1).HasMaxLength(500);
                entity.Property(e => e.OpRecordLabelText2).HasMaxLength(500);
                entity.Property(e => e.OpRecordLabelText3).HasMaxLength(500);
                entity.Property(e => e.OpRecordLabelText4).HasMaxLength(500);
                entity.Property(e => e.OpRecordLabelText5).HasMaxLength(500);
                entity.Property(e => e.OpRecordLabelText6).HasMaxLength(500);
                entity.Property(e => e.OpRecordLabelText7).HasMaxLength(500);
                entity.Property(e => e.OpRecordLabelText8).HasMaxLength(500);
                entity.Property(e => e.OpTypeRecordId).HasMaxLength(50);
                // This is the same OPRecordId column mapping as on Matching.
                entity.Property(e => e.OprecordId).HasColumnName("OPRecordId");
                entity.Property(e => e.ShortCutCreatedAt).HasColumnType("datetime");
                entity.Property(e => e.TrCalculatedColumn1).HasMaxLength(500);
                entity.Property(e => e.TrCalculatedColumn2).HasMaxLength(500);
                entity.Property(e => e.TrCalculatedColumn3).HasMaxLength(500);
                entity.Property(e => e.TrCalculatedColumn4).HasMaxLength(500);
                entity.Property(e => e.TrCalculatedColumn5).HasMaxLength(500);
                entity.Property(e => e.TrDateCreated).HasColumnType("datetime");
                entity.Property(e => e.TrDateLastModified).HasColumnType("datetime");
                entity.Property(e => e.TrRecordLabel).HasMaxLength(100);
                entity.Property(e => e.TrRecordLabelDate1).HasColumnType("datetime");
                entity.Property(e => e.TrRecordLabelDate2).HasColumnType("datetime");
                entity.Property(e => e.TrRecordLabelText1).HasMaxLength(500);
                entity.Property(e => e.TrRecordLabelText2).HasMaxLength(500);
                entity.Property(e => e.TrRecordLabelText3).HasMaxLength(500);
                entity.Property(e => e.TrRecordLabelText4).HasMaxLength(500);
                entity.Property(e => e.TrRecordLabelText5).HasMaxLength(500);
                entity.Property(e => e.TrRecordLabelText6).HasMaxLength(500);
                entity.Property(e => e.TrRecordLabelText7).HasMaxLength(500);
                entity.Property(e => e.TrRecordLabelText8).HasMaxLength(500);
                entity.Property(e => e.TrTypeRecordId).HasMaxLength(50);
            });

            modelBuilder.Entity<PatientsWaitingWithAllCompletedOrCancelledSurgery>(entity =>
            {
                // The four PatientsWaiting views share the Records column layout for the fields
                // shown, including lengths and datetime types. Each is keyless and read-only.
                // Which rows each view returns is decided by its definition in the database.
                entity.HasNoKey();
                entity.ToView("PatientsWaitingWithAllCompletedOrCancelledSurgery");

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
                entity.Property(e => e.TypeRecordId).HasMaxLength(50);
            });

            modelBuilder.Entity<PatientsWaitingWithNoScheduledSurgery>(entity =>
            {
                // This view is mapped with the same layout as the one above, under its own view
                // name.
                entity.HasNoKey();
                entity.ToView("PatientsWaitingWithNoScheduledSurgery");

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
                entity.Property(e => e.TypeRecordId).HasMaxLength(50);
            });

            modelBuilder.Entity<PatientsWaitingWithScheduledSurgery>(entity =>
            {
                // This view uses the same layout again, read from
                // PatientsWaitingWithScheduledSurgery.
                entity.HasNoKey();
                entity.ToView("PatientsWaitingWithScheduledSurgery");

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
                entity.Property(e => e.TypeRecordId).HasMaxLength(50);
            });

            modelBuilder.Entity<PatientsWaitingWithScheduledorNoSurgery>(entity =>
            {
                // This view uses the same layout, read from
                // PatientsWaitingWithScheduledorNoSurgery.
                entity.HasNoKey();
                entity.ToView("PatientsWaitingWithScheduledorNoSurgery");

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
                entity.Property(e => e.TypeRecordId).HasMaxLength(50);
            });

            modelBuilder.Entity<PdfGeneration>(entity =>
            {
                // PdfDocumentType is the key, and the application supplies it through
                // ValueGeneratedNever. Because it is the primary key, the table holds at most one
                // row per document type value.
                entity.HasKey(e => e.PdfDocumentType);

                entity.ToTable("PdfGeneration");

                entity.Property(e => e.PdfDocumentType).ValueGeneratedNever();
                // RecordHtmlTemplateId is also marked as never generated, although it is not part
                // of the key.
                entity.Property(e => e.RecordHtmlTemplateId).ValueGeneratedNever();
                // AssemblyName and MethodeName each hold up to 254 characters. DocumentName holds
                // up to 50 and RequiredFormContent up to 100.
                entity.Property(e => e.AssemblyName).HasMaxLength(254);
                entity.Property(e => e.DocumentName).HasMaxLength(50);
                entity.Property(e => e.MethodeName).HasMaxLength(254);
                entity.Property(e => e.RequiredFormContent).HasMaxLength(100);
            });

            modelBuilder.Entity<ProgramModule>(entity =>
            {
                // ProgramModules is keyed by Id, and the key constraint name is taken as it
                // stands.
                entity.HasKey(e => e.Id).HasName("PK__ProgramM__2B7477A77F912048");

                // IsActive defaults to true. If the property is a non-nullable bool, false is its
                // CLR default, so EF leaves it out of the INSERT and the database stores true.
                // With bool?, only null falls back to true. The same applies to every boolean
                // default set to true in this method.
                entity.Property(e => e.IsActive).HasDefaultValue(true);
                entity.Property(e => e.ModuleName).HasMaxLength(50);
            });

            modelBuilder.Entity<Record>(entity =>
            {
                // RecordNumber is the primary key. FormData.Record and
                // Matching.TransplantatRecordId point at it.
                entity.HasKey(e => e.RecordNumber);

                // This non-unique index covers RecordType, AssociatedRecordGuid,
                // RecordUniqueIdentifier and RecordStatus, in that order. A query has to filter on
                // RecordType for the index's leading column to help.
                entity.HasIndex(e => new { e.RecordType, e.AssociatedRecordGuid, e.RecordUniqueIdentifier, e.RecordStatus }, "_dta_index_Records_9_1966630049__K4_K25_K2_K9_1_3_5_6_7_8_10_11_12_13_14_15_16_17_18_19_20_21_22_23_24_26");

                // A second non-unique index is led by RecordStatus, then AssociatedRecordGuid, for
                // filters that start from the status.
                entity.HasIndex(e => new { e.RecordStatus, e.AssociatedRecordGuid }, "_dta_index_Records_9_1966630049__K9_K25");

                // CalculatedColumn1 to 5 and RecordLabelText1 to 8 are nvarchar(500), and
                // RecordLabel is nvarchar(100). Records has four RecordLabelDate columns, while
                // the PatientsWaiting views map two.
                entity.Property(e => e.CalculatedColumn1).HasMaxLength(500);
                entity.Property(e => e.CalculatedColumn2).HasMaxLength(500);
                entity.Property(e => e.CalculatedColumn3).HasMaxLength(500);
                entity.Property(e => e.CalculatedColumn4).HasMaxLength(500);
                entity.Property(e => e.CalculatedColumn5).HasMaxLength(500);
                // DateCreated defaults to the server clock on insert. DateLastModified has no
                // default and is set only by the application.
                entity.Property(e => e.DateCreated)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.DateLastModified).HasColumnType("datetime");
                entity.Property(e => e.ExternalReferenceId).HasMaxLength(100);
                entity.Property(e => e.RecordLabel).HasMaxLength(100);
                entity.Property(e => e.RecordLabelDate1).HasColumnType("datetime");
                entity.Property(e => e.RecordLabelDate2).HasColumnType("datetime");
                entity.Property(e => e.RecordLabelDate3).HasColumnType("datetime");
                entity.Property(e => e.RecordLabelDate4).HasColumnType("datetime");
                entity.Property(e => e.RecordLabelText1).HasMaxLength(500);
                entity.Property(e => e.RecordLabelText2).HasMaxLength(500);
                entity.Property(e => e.RecordLabelText3).HasMaxLength(500);
                entity.Property(e => e.RecordLabelText4).HasMaxLength(500);
                entity.Property(e => e.RecordLabelText5).HasMaxLength(500);
                entity.Property(e => e.RecordLabelText6).HasMaxLength(500);
                entity.Property(e => e.RecordLabelText7).HasMaxLength(500);
                entity.Property(e => e.RecordLabelText8).HasMaxLength(500);
                // The database generates RecordUniqueIdentifier with newid() on insert, and EF
                // reads it back, so a saved record carries its GUID without the application
                // creating one.
                entity.Property(e => e.RecordUniqueIdentifier).HasDefaultValueSql("(newid())");
                entity.Property(e => e.TypeRecordId).HasMaxLength(50);

                // Records has two foreign keys to UserAccounts, CreatedBy and LastModifiedBy. Each
                // is paired explicitly with its own collection on UserAccount, because EF cannot
                // pair two relationships between the same types by convention.
                entity.HasOne(d => d.CreatedByNavigation).WithMany(p => p.RecordCreatedByNavigations)
                    .HasForeignKey(d => d.CreatedBy)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Records_UserAccounts");

                entity.HasOne(d => d.LastModifiedByNavigation).WithMany(p => p.RecordLastModifiedByNavigations)
                    .HasForeignKey(d => d.LastModifiedBy)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Records_UserAccounts1");

                // RecordStatus refers to a RecordStatusValues row, and RecordType to a RecordTypes
                // row. Both use ClientSetNull, so the database refuses to delete a status value or
                // record type that is still in use.
                entity.HasOne(d => d.RecordStatusNavigation).WithMany(p => p.Records)
                    .HasForeignKey(d => d.RecordStatus)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Records_RecordStatusValues");

                entity.HasOne(d => d.RecordTypeNavigation).WithMany(p => p.Records)
                    .HasForeignKey(d => d.RecordType)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_Records_RecordTypes");
            });

            modelBuilder.Entity<RecordFilter>(entity =>
            {
                // RecordFilters is keyless and mapped to a table named after its DbSet, so EF
                // reads it but cannot save it.
                entity.HasNoKey();

                entity.Property(e => e.RecordFilterDisplayName).HasMaxLength(50);
                // RecordFilterDisplayName and RecordStatus are text columns of up to 50
                // characters.
                entity.Property(e => e.RecordStatus).HasMaxLength(50);
            });

            modelBuilder.Entity<RecordFormMembership>(entity =>
            {
                // A membership row links a RecordType to a FormType through RecordTypeId and
                // FormTypeId, both configured as foreign keys below. It is stored in the singular
                // RecordFormMembership table.
                entity.HasKey(e => e.RecordFormMembershipId).HasName("PK_RecordFormMemebership");

                entity.ToTable("RecordFormMembership");

                // DataExtraction is xml. MappingActiveForNewRecord and VisibleInStack default to
                // true in the database when EF leaves them out.
                entity.Property(e => e.DataExtraction).HasColumnType("xml");
                entity.Property(e => e.MappingActiveForNewRecord).HasDefaultValue(true);
                entity.Property(e => e.VisibleInStack).HasDefaultValue(true);

                // The database refuses to delete a FormType or RecordType still named in a
                // membership row. EF nulls the foreign key only on the memberships this context
                // has loaded.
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
                // RecordType here is a text column of up to 50 characters, and this block
                // configures no foreign key for it.
                entity.Property(e => e.RecordType).HasMaxLength(50);
            });

            modelBuilder.Entity<RecordStatusValue>(entity =>
            {
                // RecordStatusValueId is supplied by the application, not generated, so a new
                // status value needs its id set before saving.
                entity.Property(e => e.RecordStatusValueId).ValueGeneratedNever();
                entity.Property(e => e.RecordStatusText).HasMaxLength(100);
                entity.Property(e => e.RecordStatusTextShort).HasMaxLength(25);
                entity.Property(e => e.RecordStatusValueGuid).HasDefaultValueSql("(newid())");

                // Each status value belongs to a RecordType through its RecordType column, which
                // lets RecordType.RecordStatusValues list the statuses of a type.
                entity.HasOne(d => d.RecordTypeNavigation).WithMany(p => p.RecordStatusValues)
                    .HasForeignKey(d => d.RecordType)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_RecordStatusValues_RecordTypes");
            });

            modelBuilder.Entity<RecordType>(entity =>
            {
                // CustomGridLayout holds up to 3000 characters. The flags IsActive,
                // IsCreatableByUser and IsVisible all default to true in the database.
                entity.Property(e => e.CustomGridLayout).HasMaxLength(3000);
                entity.Property(e => e.IsActive).HasDefaultValue(true);
                entity.Property(e => e.IsCreatableByUser).HasDefaultValue(true);
                entity.Property(e => e.IsVisible).HasDefaultValue(true);
                // RecordTypeGuid and RecordTypeVariationGuid get separate newid() values on
                // insert, so a new type left without either starts with two different GUIDs.
                entity.Property(e => e.RecordTypeGuid).HasDefaultValueSql("(newid())");
                entity.Property(e => e.RecordTypeLongName).HasMaxLength(100);
                entity.Property(e => e.RecordTypeShortName).HasMaxLength(32);
                entity.Property(e => e.RecordTypeVariationGuid).HasDefaultValueSql("(newid())");
            });

            modelBuilder.Entity<RenderTemplate>(entity =>
            {
                // RenderTemplates is keyless, so EF reads the table but cannot insert or update
                // rows through SaveChanges. The GUID default and the generated RenderTemplateId
                // describe the columns only.
                entity.HasNoKey();

                entity.Property(e => e.RenderTemplateGuid).HasDefaultValueSql("(newid())");
                entity.Property(e => e.RenderTemplateId).ValueGeneratedOnAdd();
            });

            modelBuilder.Entity<SdvCheckStatus>(entity =>
            {
                // SdvCheckId is the key of the singular SdvCheckStatus table. SdvGroup defaults to
                // 1, and FieldName holds up to 100 characters.
                entity.HasKey(e => e.SdvCheckId);

                entity.ToTable("SdvCheckStatus");

                entity.Property(e => e.FieldName).HasMaxLength(100);
                entity.Property(e => e.SdvGroup).HasDefaultValue(1);
            });

            modelBuilder.Entity<SettingsSystem>(entity =>
            {
                // The key SystemConfigId is a GUID with a newid() default, so the database fills
                // it on insert when EF sends no value, and EF reads it back. Settings_System is
                // the actual table name, overriding the DbSet name SettingsSystems.
                entity.HasKey(e => e.SystemConfigId);

                entity.ToTable("Settings_System");

                entity.Property(e => e.SystemConfigId).HasDefaultValueSql("(newid())");
                entity.Property(e => e.ConfigKey).HasMaxLength(50);
                entity.Property(e => e.ConfigType).HasMaxLength(50);
                entity.Property(e => e.Description).HasMaxLength(250);
                // ServerOnlySetting defaults to true when EF leaves it out of the INSERT.
                // ConfigKey, ConfigType, SettingsCategory and SettingsGroup are each capped at 50
                // characters.
                entity.Property(e => e.ServerOnlySetting).HasDefaultValue(true);
                entity.Property(e => e.SettingsCategory).HasMaxLength(50);
                entity.Property(e => e.SettingsGroup).HasMaxLength(50);
            });

            modelBuilder.Entity<SuppliesCatalog>(entity =>
            {
                // CatalogId is the key of the singular SuppliesCatalog table, and its constraint
                // name is taken as it stands.
                entity.HasKey(e => e.CatalogId).HasName("PK_RemovalMedia_1");

                entity.ToTable("SuppliesCatalog");

                // ManufacturerSku and SupplierSku map to columns spelled with an upper-case SKU,
                // and each holds up to 50 characters.
                entity.Property(e => e.ManufacturerSku)
                    .HasMaxLength(50)
                    .HasColumnName("ManufacturerSKU");
                entity.Property(e => e.ProductName)
                    .HasMaxLength(500)
                    .IsUnicode(false);
                entity.Property(e => e.SupplierSku)
                    .HasMaxLength(50)
                    .HasColumnName("SupplierSKU");
                entity.Property(e => e.TimestampOfCreation).HasColumnType("datetime");
                entity.Property(e => e.TimestampOfLastChange).HasColumnType("datetime");

                // Manufacturer and Supplier are separate foreign keys, each bound to its own named
                // collection on its principal. Manufacturer uses ClientSetNull. Supplier sets no
                // delete behaviour, so EF's convention applies to it: cascade when Supplier is
                // required, client set null when it is optional.
                entity.HasOne(d => d.ManufacturerNavigation).WithMany(p => p.SuppliesCatalogManufacturerNavigations)
                    .HasForeignKey(d => d.Manufacturer)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_SuppliesCatalog_SuppliesCatalog");

                // ProductType is a further foreign key that fills the principal's SuppliesCatalogs
                // collection, under the same ClientSetNull delete rule.
                entity.HasOne(d => d.ProductTypeNavigation).WithMany(p => p.SuppliesCatalogs)
                    .HasForeignKey(d => d.ProductType)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_RemovalMedia_RemovalMediaType");

                entity.HasOne(d => d.SupplierNavigation).WithMany(p => p.SuppliesCatalogSupplierNavigations)
                    .HasForeignKey(d => d.Supplier)
                    .HasConstraintName("FK_SuppliesCatalog_SuppliesCompanies");
            });

            modelBuilder.Entity<SuppliesCompany>(entity =>
            {
                entity.Property(e => e.SuppliesCompanyName).HasMaxLength(50);
                // SuppliesCompanyType defaults to 1 in the database. Neither timestamp column has
                // a default, so both hold whatever the application writes.
                entity.Property(e => e.SuppliesCompanyType).HasDefaultValue(1);
                entity.Property(e => e.TimestampOfCreation).HasColumnType("datetime");
                entity.Property(e => e.TimestampOfLastChange).HasColumnType("datetime");
            });

            modelBuilder.Entity<SuppliesInventory>(entity =>
            {
                // Id is the key of the singular SuppliesInventory table.
                entity.HasKey(e => e.Id).HasName("PK_RemovalMediaNumbering");

                entity.ToTable("SuppliesInventory");

                // DateOfDelivery takes the server clock on insert, and no datetime column type is
                // set for it here. InventoryGuid comes from newid().
                entity.Property(e => e.DateOfDelivery).HasDefaultValueSql("(getdate())");
                entity.Property(e => e.InventoryGuid).HasDefaultValueSql("(newid())");
                // LotNumber and SerialNumber are varchar(500).
                entity.Property(e => e.LotNumber)
                    .HasMaxLength(500)
                    .IsUnicode(false);
                entity.Property(e => e.SerialNumber)
                    .HasMaxLength(500)
                    .IsUnicode(false);
                // Both timestamps default to getdate() on insert. TimestampOfLastChange is
                // refreshed only when the application sets it.
                entity.Property(e => e.TimestampOfCreation)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.TimestampOfLastChange)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");

                // Each inventory row belongs to a catalog entry through CatalogId. The database
                // refuses to delete a catalog entry that still holds inventory.
                entity.HasOne(d => d.Catalog).WithMany(p => p.SuppliesInventories)
                    .HasForeignKey(d => d.CatalogId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_SuppliesInventory_SuppliesCatalog");
            });

            modelBuilder.Entity<SuppliesTransaction>(entity =>
            {
                // TransactionId is the key. Comment holds up to 1000 characters and ReferenceField
                // up to 100.
                entity.HasKey(e => e.TransactionId);

                entity.Property(e => e.Comment).HasMaxLength(1000);
                entity.Property(e => e.ReferenceField).HasMaxLength(100);
                // Timestamp and TimestampOfModification both take the server clock on insert when
                // EF leaves them out.
                entity.Property(e => e.Timestamp)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.TimestampOfModification)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");

                // InventoryId links a transaction to its inventory row, and no delete behaviour is
                // set. With a required InventoryId, deleting an inventory row through EF also
                // deletes the transactions this context tracks. With an optional one, EF nulls
                // InventoryId on them.
                entity.HasOne(d => d.Inventory).WithMany(p => p.SuppliesTransactions)
                    .HasForeignKey(d => d.InventoryId)
                    .HasConstraintName("FK_SuppliesTransactions_SuppliesInventory");
            });

            modelBuilder.Entity<SuppliesType>(entity =>
            {
                // SuppliesTypeId is the key. The display name is varchar(500), and both timestamps
                // default to the server clock.
                entity.HasKey(e => e.SuppliesTypeId).HasName("PK_RemovalMediaType");

                entity.Property(e => e.SuppliesTypeDisplayName)
                    .HasMaxLength(500)
                    .IsUnicode(false);
                entity.Property(e => e.TimestampOfCreation)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
                entity.Property(e => e.TimestampOfLastChange)
                    .HasDefaultValueSql("(getdate())")
                    .HasColumnType("datetime");
            });

            modelBuilder.Entity<UserAccount>(entity =>
            {
                // UserAccounts is keyed by Id. AuditLog, FormData (twice), Records (twice) and
                // UserProfiles all have foreign keys configured to it in this method.
                entity.HasKey(e => e.Id).HasName("PK__UserAcco__3214EC07F911DB55");

                // An account saved without an account type is given type 1 by the database, so a
                // UserAccountTypes row with Id 1 has to exist for the foreign key below to accept
                // it. LogonAllowed defaults to true.
                entity.Property(e => e.AccountTypeId).HasDefaultValue(1);
                entity.Property(e => e.LogonAllowed).HasDefaultValue(true);
                entity.Property(e => e.LogonName).HasMaxLength(128);

                // No delete behaviour is set, so EF's convention governs deleting an account type:
                // it cascades to loaded accounts if AccountTypeId is required and sets it to null
                // if it is optional.
                entity.HasOne(d => d.AccountType).WithMany(p => p.UserAccounts)
                    .HasForeignKey(d => d.AccountTypeId)
                    .HasConstraintName("FK_UserAccounts_UserAccountTypes");
            });

            modelBuilder.Entity<UserAccountType>(entity =>
            {
                entity.HasKey(e => e.Id).HasName("PK__UserAcco__3214EC07D35F6943");

                // UserAccountTypes ids are fixed by the application, not generated.
                entity.Property(e => e.Id).ValueGeneratedNever();
                entity.Property(e => e.AccountTypeName).HasMaxLength(50);
            });

            modelBuilder.Entity<UserPermission>(entity =>
            {
                // UserPermissionsId is the key, and Active defaults to true.
                entity.HasKey(e => e.UserPermissionsId);

                entity.Property(e => e.Active).HasDefaultValue(true);
                entity.Property(e => e.UserPermissionDescription).HasMaxLength(255);
                entity.Property(e => e.UserPermissionName).HasMaxLength(50);
            });

            modelBuilder.Entity<UserProfile>(entity =>
            {
                entity.HasKey(e => e.Id).HasName("PK__UserProf__3214EC07CC55C001");

                // UserProfiles.Id is supplied by the application rather than generated, so a new
                // profile needs its Id set before saving.
                entity.Property(e => e.Id).ValueGeneratedNever();
                // CustomCSS and the six settings columns below are varchar, stored in a
                // single-byte code page. CustomCSS holds up to 500 characters, and the settings
                // columns have no length limit.
                entity.Property(e => e.CustomCss)
                    .HasMaxLength(500)
                    .IsUnicode(false)
                    .HasColumnName("CustomCSS");
                entity.Property(e => e.DashboardLayoutSettings).IsUnicode(false);
                entity.Property(e => e.FilterSettings).IsUnicode(false);
                entity.Property(e => e.GeneralLayoutSettings).IsUnicode(false);
                entity.Property(e => e.InternalFilterSettings).IsUnicode(false);
                entity.Property(e => e.SearchSettings).IsUnicode(false);
                entity.Property(e => e.SortSettings).IsUnicode(false);

                // Each profile belongs to a UserAccount. With no delete behaviour given, EF's
                // convention applies: cascade if UserAccountId is required, set null if it is
                // optional.
                entity.HasOne(d => d.UserAccount).WithMany(p => p.UserProfiles)
                    .HasForeignKey(d => d.UserAccountId)
                    .HasConstraintName("FK_UserProfiles_UserAccounts");
            });

            modelBuilder.Entity<UserRole>(entity =>
            {
                entity.HasKey(e => e.Id).HasName("PK__UserRole__3214EC0733AFBEA1");

                // IsActive defaults to true, and IsDeleted maps to the lower-case isDeleted
                // column.
                entity.Property(e => e.IsActive).HasDefaultValue(true);
                entity.Property(e => e.IsDeleted).HasColumnName("isDeleted");
                entity.Property(e => e.RoleName).HasMaxLength(50);
            });

            modelBuilder.Entity<UserRoleClaim>(entity =>
            {
                // UserRoleId links a claim to its role, and the table name UserRoleClaims comes
                // from the DbSet. Because the relationship is ClientSetNull, the database refuses
                // to delete a role that still has claims.
                entity.HasOne(d => d.UserRole).WithMany(p => p.UserRoleClaims)
                    .HasForeignKey(d => d.UserRoleId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_UserRoleClaims_UserRoles");
            });

            modelBuilder.Entity<UserRolePermissionsAssignment>(entity =>
            {
                // UserPermissionAssignment is the key property of the singular
                // UserRolePermissionsAssignment table. RoleId below is its foreign key to
                // UserRoles.
                entity.HasKey(e => e.UserPermissionAssignment);

                entity.ToTable("UserRolePermissionsAssignment");

                // The database refuses to delete a role while permission assignments still
                // reference it. EF nulls RoleId only on the assignments it has loaded.
                entity.HasOne(d => d.Role).WithMany(p => p.UserRolePermissionsAssignments)
                    .HasForeignKey(d => d.RoleId)
                    .OnDelete(DeleteBehavior.ClientSetNull)
                    .HasConstraintName("FK_UserRolePermissionsAssignment_UserRoles");
            });

            modelBuilder.Entity<UserSetting>(entity =>
            {
                // UserSettingsId is the key, and SignaturePw maps to the SignaturePW column.
                entity.HasKey(e => e.UserSettingsId);

                entity.Property(e => e.SignaturePw).HasColumnName("SignaturePW");
            });

            modelBuilder.Entity<WarteListeKomplett>(entity =>
            {
                // This keyless view splits its columns into two prefixed groups. The database
                // names use lower-case empf_ and upper-case OP_ prefixes, while the C# properties
                // use Empf and Op, so each line maps one property to its column. Rows are
                // read-only.
                entity.HasNoKey();
                entity.ToView("WarteListeKomplett");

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
                // The record number, status, type and unique identifier columns of each group
                // carry no length or type setting and keep EF's conventional mapping.
                entity.Property(e => e.EmpfRecordNumber).HasColumnName("empf_RecordNumber");
                entity.Property(e => e.EmpfRecordStatus).HasColumnName("empf_RecordStatus");
                entity.Property(e => e.EmpfRecordType).HasColumnName("empf_RecordType");
                entity.Property(e => e.EmpfRecordUniqueIdentifier).HasColumnName("empf_RecordUniqueIdentifier");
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
                // The OP_ group has four RecordLabelDate columns, matching the four on Records,
                // where the empf_ group has two.
                entity.Property(e => e.OpRecordLabelDate3)
                    .HasColumnType("datetime")
                    .HasColumnName("OP_RecordLabelDate3");
                entity.Property(e => e.OpRecordLabelDate4)
                    .HasColumnType("datetime")
                    .HasColumnName("OP_RecordLabelDate4");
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
                entity.Property(e => e.OpRecordNumber).HasColumnName("OP_RecordNumber");
                entity.Property(e => e.OpRecordStatus).HasColumnName("OP_RecordStatus");
                entity.Property(e => e.OpRecordType).HasColumnName("OP_RecordType");
                entity.Property(e => e.OpRecordUniqueIdentifier).HasColumnName("OP_RecordUniqueIdentifier");
            });

            modelBuilder.Entity<WatchDogLog>(entity =>
            {
                // WatchDog_Logs uses lower-case column names, so each property in this block has a
                // HasColumnName.
                entity.HasKey(e => e.Id).HasName("PK__WatchDog__3213E83FC549D7EC");

                entity.ToTable("WatchDog_Logs");

                entity.Property(e => e.Id).HasColumnName("id");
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
                entity.Property(e => e.LogLevel)
                    .HasMaxLength(30)
                    .IsUnicode(false)
                    .HasColumnName("logLevel");
                // message has no length limit, so it maps to varchar(max).
                entity.Property(e => e.Message)
                    .IsUnicode(false)
                    .HasColumnName("message");
                // Timestamp is stored as varchar(100) text, not as a date type, so sorting or
                // comparing it in SQL compares characters rather than points in time.
                entity.Property(e => e.Timestamp)
                    .HasMaxLength(100)
                    .IsUnicode(false)
                    .HasColumnName("timestamp");
            });

            modelBuilder.Entity<WatchDogWatchExceptionLog>(entity =>
            {
                entity.HasKey(e => e.Id).HasName("PK__WatchDog__3213E83F6BD2876B");

                // This table uses the same lower-case column scheme as WatchDog_Logs. Message,
                // Path, QueryString, RequestBody, Source, StackTrace and TypeOf have no length
                // limit and map to varchar(max).
                entity.ToTable("WatchDog_WatchExceptionLog");

                entity.Property(e => e.Id).HasColumnName("id");
                // EncounteredAt is text of up to 100 characters, not a date column.
                entity.Property(e => e.EncounteredAt)
                    .HasMaxLength(100)
                    .IsUnicode(false)
                    .HasColumnName("encounteredAt");
                entity.Property(e => e.Message)
                    .IsUnicode(false)
                    .HasColumnName("message");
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

                // Request and response headers and bodies have no length limit and map to
                // varchar(max). Method and IpAddress hold up to 30 characters.
                entity.ToTable("WatchDog_WatchLog");

                entity.Property(e => e.Id).HasColumnName("id");
                entity.Property(e => e.EndTime)
                    .HasMaxLength(100)
                    .IsUnicode(false)
                    .HasColumnName("endTime");
                entity.Property(e => e.Host)
                    .IsUnicode(false)
                    .HasColumnName("host");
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
                entity.Property(e => e.RequestHeaders)
                    .IsUnicode(false)
                    .HasColumnName("requestHeaders");
                entity.Property(e => e.ResponseBody)
                    .IsUnicode(false)
                    .HasColumnName("responseBody");
                entity.Property(e => e.ResponseHeaders)
                    .IsUnicode(false)
                    .HasColumnName("responseHeaders");
                // Only the column name is set for responseStatus, so its type follows EF's
                // convention for the property's CLR type.
                entity.Property(e => e.ResponseStatus).HasColumnName("responseStatus");
                // StartTime, EndTime and TimeSpent are varchar(100) text, so any date or duration
                // arithmetic on them has to parse the strings first.
                entity.Property(e => e.StartTime)
                    .HasMaxLength(100)
                    .IsUnicode(false)
                    .HasColumnName("startTime");
                entity.Property(e => e.TimeSpent)
                    .HasMaxLength(100)
                    .IsUnicode(false)
                    .HasColumnName("timeSpent");
            });
        }
    }
}
