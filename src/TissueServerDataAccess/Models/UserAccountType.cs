/*
 * Entity naming an account type and listing the user accounts that refer to it.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class UserAccountType
{
    public int Id { get; set; }

    public string AccountTypeName { get; set; }

    public virtual ICollection<UserAccount> UserAccounts { get; set; } = new List<UserAccount>();
}
