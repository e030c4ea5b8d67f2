/*
 * Writes one audit event through CorneaDb01_AuditLogManagement and checks that it reaches the
 * separate audit database with its text, its user and its module filled in. The request user comes
 * from DatabaseFixture.Accessor, the fixture's Windows name, and the stored user and module ids
 * are compared with the matching rows of the main database.
 */
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using PelleNia.TissueServer.TissueServerAuditingClassLibrary.ExternalDb_Logging;

namespace TissueServer.Tests;

[Collection("db")]
public class AuditTests
{
    [Fact]
    public void AuditEventLandsInAuditDatabaseWithTextUserAndModule()
    {
        var accessor = DatabaseFixture.Accessor();
        var info = new AuditLogInformation { _logSourceName = "Record", RecordNumber = "12" };

        // Event 7 with the key "SpenderRecordOpen" must store text that starts with "{0}: Akte
        // geöffnet" and ends with " 12", the RecordNumber passed in info; the returned id is the
        // entry's AuditLogEntryGuid.
        var id = new CorneaDb01_AuditLogManagement(accessor).AddAuditLogEvent(7, LogEventSeverity.Information, "SpenderRecordOpen", info);

        Assert.NotNull(id);
        using var audit = new CorneaDb01AuditContext();
        var row = audit.AuditLogs.Single(a => a.AuditLogEntryGuid == id);
        Assert.StartsWith("{0}: Akte geöffnet", row.EventData);
        Assert.EndsWith(" 12", row.EventData);
        Assert.Equal(DatabaseFixture.LogonName, row.LoggedOnUserName);
        Assert.Equal("Record", row.ModuleName);
        using var db = new CorneaBankDb1Context();
        Assert.Equal(db.UserAccounts.Single(u => u.LogonName == DatabaseFixture.LogonName).Id, row.LoggedOnUserId);
        Assert.Equal(db.ProgramModules.Single(m => m.ModuleName == "Record").Id, row.ModuleId);
    }
}
