using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.DBConfiguration;

namespace TissueServer.Tests;

/// <summary>
/// Fresh databases beside the test binaries, made once per run by the program's own setup code.
/// </summary>
public class DatabaseFixture
{
    public const string LogonName = "TEST\\tester";

    public DatabaseFixture()
    {
        foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.db"))
            File.Delete(file);
        DatabaseSetup.EnsureCreated(LogonName, RoleManagement.GetPermissionCatalogue().Where(c => c.ClaimValue == "Permissions.AuditLogs.View"));
    }

    /// <summary>
    /// A request of the given Windows user, as the sign-in stand-in presents it.
    /// </summary>
    public static IHttpContextAccessor Accessor(string name = LogonName) => new HttpContextAccessor
    {
        HttpContext = new DefaultHttpContext { User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, name) }, "Windows")) }
    };
}

[CollectionDefinition("db")]
public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
