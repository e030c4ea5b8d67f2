/*
 * Holds the state shared by the user account views: the selected account, system account, role
 * mapping and profile, the loaded lists of accounts, roles, account types, download types and
 * audit logs, and flags for button visibility. It carries values only and has no logic of its own.
 */
namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.UserAccounts;

using PelleNia.Tissue.TissueServer.TissueServerDataAccess.ConfigModels;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public class UsersObject
{
    public UserAccount? SelectedUserAccount { get; set; }
    public SystemUserAccount? SelectedSysUserAccount { get; set; }
    public List<SystemUserAccount>? SysUserAccounts { get; set; }

    public UserRoleAppMapping? SelectedRoleAppMapping { get; set; }
    public List<UserRoleAppMapping>? RoleAppMappings { get; set; }

    public List<UserAccount>? UserAccounts { get; set; }
    public List<UserAccount>? AllUserAccounts { get; set; }
    public List<AuditLog>? UsersAuditLogs { get; set; }

    /// <summary>
    /// Unlike the nullable lists, these two start empty. They can be enumerated before any data is
    /// loaded without a null check.
    /// </summary>
    public List<UserManagementOverviewDto> UsersManagementOverview { get; set; } = new List<UserManagementOverviewDto>();
    public List<UserManagementOverviewDto> UsersNotSynchronized { get; set; } = new List<UserManagementOverviewDto>();

    public List<ExportDownloadType>? AllDownloadTypes { get; set; }

    public List<UserRole>? AllUserRoles { get; set; }
    public int? UserId { get; set; }

    /// <summary>
    /// Defaults to 0 rather than null, unlike the nullable UserId.
    /// </summary>
    public int selectedUserRoleId { get; set; }
    public bool UserDetailsSaveButtonDisabled { get; set; }
    public bool UserDetailsCancelButtonVisible { get; set; }

    public bool CancelButtonVisible { get; set; }

    public List<UserAccountType>? UserAccountsTypeList { get; set; }
    public bool showButtons { get; set; }
    public string? ExportResponseMessage { get; set; }
    public string? LogonNameBeforeEditSave { get; set; }
    public UserProfile? UserProfile { get; set; }
}
