/*
 * Response shape for a user account. It carries the account type and user role both as ids and as
 * optional navigation objects, which are filled only if the caller sets them.
 */
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Dtos;

public partial class UserAccountResponse
{

    public int Id { get; set; }

    public int? AccountTypeId { get; set; }

    public string? LogonName { get; set; }

    public bool? LogonAllowed { get; set; }


    public virtual UserAccountType? AccountType { get; set; }


    public virtual int UserRoleId { get; set; }

    public virtual UserRole? UserRole { get; set; }
}
