/*
 * Names an account type and lists the accounts of that type, starting as an empty list.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class UserAccountType
{
    public int Id { get; set; }

    public string AccountTypeName { get; set; } = null!;

    public virtual ICollection<UserAccount> UserAccounts { get; set; } = new List<UserAccount>();
}
