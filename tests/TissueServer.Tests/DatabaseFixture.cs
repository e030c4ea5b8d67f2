using PelleNia.Tissue.TissueServer.TissueServerDataAccess.DBConfiguration;

namespace TissueServer.Tests;

/// <summary>
/// Fresh databases beside the test binaries, made once per run by the program's own setup code.
/// </summary>
public class DatabaseFixture
{
    public const string LogonName = "tester";

    public DatabaseFixture()
    {
        foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.db"))
            File.Delete(file);
        DatabaseSetup.EnsureCreated(LogonName, new[] { "Permissions.AuditLogs.View" });
    }
}

[CollectionDefinition("db")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
