/*
 * Creates the audit, configuration and main databases from their contexts when missing. Only when
 * the main database was just created does it run the view script and seed the rows other code
 * expects under fixed ids, names or keys. The audit and configuration databases get tables only.
 * All seed rows are added to one context and written by the final SaveChanges.
 */
using Microsoft.EntityFrameworkCore;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.DBConfiguration
{
    /// <summary>
    /// Creates the three databases named in appsettings.json when they are missing: their tables from
    /// the contexts, the main database's views from Views.sql, and the rows the code looks up by
    /// fixed id, name or key.
    /// </summary>
    public static class DatabaseSetup
    {
        /// <summary>
        /// Logon name of seeded account 1, which is stored with LogonAllowed false.
        /// </summary>
        public const string SystemLogonName = "SYSTEM DB1";

        /// <param name="logonName">The user that signs in, with the given permission claims in the admin role.</param>
        public static void EnsureCreated(string logonName, IEnumerable<UserRoleClaim> permissionClaims)
        {
            // The audit and configuration databases are created on every call if missing, whatever
            // happens to the main one.
            using (var audit = new CorneaDb01AuditContext()) audit.Database.EnsureCreated();
            using (var config = new TissueConfigDbContext()) config.Database.EnsureCreated();
            using var db = new CorneaBankDb1Context();
            // EnsureCreated returns false when the database already existed, so the views and seed
            // rows are added only on first creation and an existing database is left unchanged.
            if (!db.Database.EnsureCreated()) return;

            // The script must be embedded in this assembly under the resource name Views.sql, and
            // its whole text is sent as one raw SQL command.
            using (var views = typeof(DatabaseSetup).Assembly.GetManifestResourceStream("Views.sql"))
            using (var reader = new StreamReader(views))
                db.Database.ExecuteSqlRaw(reader.ReadToEnd());

            // Account ids are set explicitly: 1 is the system account and 2 the user from
            // logonName. Each account gets a profile with the same id.
            db.UserAccountTypes.Add(new UserAccountType { Id = 1, AccountTypeName = "User" });
            db.UserAccounts.AddRange(
                new UserAccount { Id = 1, AccountTypeId = 1, LogonName = SystemLogonName, LogonAllowed = false },
                new UserAccount { Id = 2, AccountTypeId = 1, LogonName = logonName, LogonAllowed = true });
            db.UserProfiles.AddRange(new UserProfile { Id = 1, UserAccountId = 1 }, new UserProfile { Id = 2, UserAccountId = 2 });

            // Role 1 receives every given claim through its UserRoleClaims collection, so the
            // claims are inserted with the role; the assignment then links user 2 to it.
            var admin = new UserRole { Id = 1, RoleName = "Administrator", IsActive = true };
            foreach (var claim in permissionClaims)
                admin.UserRoleClaims.Add(claim);
            db.UserRoles.Add(admin);
            db.UserUserRoleAssignments.Add(new UserUserRoleAssignment { UserId = 2, UserRoleId = 1 });

            // Program modules get no explicit id, so their ids are assigned by the database.
            foreach (var module in new[] { "LogIn", "Record", "MatchingManagement", "SuppliesManagement" })
                db.ProgramModules.Add(new ProgramModule { ModuleName = module, IsActive = true });
            db.ProgramModules.Add(new ProgramModule { ModuleName = "Statistics", IsActive = true });
            // Download type ids 1 to 3 match ConstExportDownloadType; the GUIDs are generated anew
            // for each database.
            foreach (var (id, name) in new[] { (1, "CSV"), (2, "Datenbank"), (3, "Bilder") })
                db.ExportDownloadTypes.Add(new ExportDownloadType { DownloadTypeId = id, DownloadTypeGuid = Guid.NewGuid(), DownloadTypeDisplayName = name });
            // Record types, statuses and form types that the code names by id or GUID.
            foreach (var (id, name) in new[] { (1, "Spender"), (2, "Brutschrank"), (3, "Empfänger"), (4, "Transplantat"), (5, "Brutschrank Fremd"), (6, "LU") })
                db.RecordTypes.Add(new RecordType { RecordTypeId = id, RecordTypeShortName = name, RecordTypeLongName = name, IsActive = true, IsVisible = true, IsCreatableByUser = true, RecordTypeGuid = id switch { 3 => new Guid("B5531E4E-5E71-4D94-8AF4-E71CFB1C998A"), 4 => new Guid("3671B3AE-46F7-49E8-80F1-48ECB2FBBBD8"), _ => Guid.NewGuid() } });
            // Tuples are status id, record type id and text; status 12 belongs to record type 2,
            // the others to type 1.
            foreach (var (id, type, text) in new[] { (1, 1, "Neu"), (2, 1, "Abgebrochen"), (3, 1, "Abgeschlossen"), (12, 2, "Kontaminationskontrolle"), (16, 1, "Keine Einwilligung") })
                db.RecordStatusValues.Add(new RecordStatusValue { RecordStatusValueId = id, RecordType = type, RecordStatusText = text, RecordStatusTextShort = text });
            foreach (var (id, name) in new[] { (5, "Einverständnis"), (10, "SL1"), (11, "Endo1"), (12, "SL2"), (13, "Endo2"), (20, "Virologie"), (21, "Medienwechsel"), (22, "Spende und Entnahme"), (34, "Kommentare") })
                db.FormTypes.Add(new FormType { FormTypeId = id, FormTypeDisplayname = name });
            // The contamination control of incubator records (type 2) adds form 46 (without) or 47 (with back-up medium).
            string prompt(string id) => $"<Prompt><Id>{id}</Id><Question>{id}</Question></Prompt>";
            // Forms 46 and 47 share the Datum and Eigenkontrolle prompts, and 47 adds a third.
            // Each prompt uses its id as its question, and PromptsOf in EditCheckAssignBase lists
            // these prompts as field names.
            foreach (var (id, name, fields) in new[] { (46, "Kontaminationskontrolle", prompt("Datum") + prompt("Eigenkontrolle")), (47, "Kontaminationskontrolle mit RSM", prompt("Datum") + prompt("Eigenkontrolle") + prompt("Rückstellmediumkontrolle")) })
            {
                db.FormTypes.Add(new FormType { FormTypeId = id, FormTypeDisplayname = name, FormTypeDescription = $"<Form><Page><Panel><PanelId> InterneKontaminationskontrolle</PanelId>{fields}</Panel></Page></Form>" });
                db.RecordFormMemberships.Add(new RecordFormMembership { RecordTypeId = 2, FormTypeId = id, FormOrder = 10, FormMinOccurance = 0, FormMaxOccurance = -1, VisibleInStack = true });
            }
            // siteName and sitesetting name the site (e.g. "HOM", "DUS"); empty means none.
            foreach (var key in new[] { "SECUniqueDonationNumberInternalStartingDigits", "siteName", "sitesetting" })
                db.SettingsSystems.Add(new SettingsSystem { ConfigKey = key, ConfigValue = "", ConfigType = "string" });
            // One SaveChanges writes all seed rows of the main database together.
            db.SaveChanges();
        }
    }
}
