/*
 * Entity for a logon account with an optional account type, a logon flag, and collections of audit
 * logs, profiles, and form data and records split by creating and modifying user.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class UserAccount
{
    public int Id { get; set; }

    /// <summary>
    /// Nullable, so AccountType is null for accounts without a type.
    /// </summary>
    public int? AccountTypeId { get; set; }

    public string LogonName { get; set; }

    public bool LogonAllowed { get; set; }

    public virtual UserAccountType AccountType { get; set; }

    public virtual ICollection<AuditLog> AuditLogs { get; set; } = new List<AuditLog>();

    public virtual ICollection<FormDatum> FormDatumCreatedByNavigations { get; set; } = new List<FormDatum>();

    public virtual ICollection<FormDatum> FormDatumModifiedByNavigations { get; set; } = new List<FormDatum>();

    public virtual ICollection<Record> RecordCreatedByNavigations { get; set; } = new List<Record>();

    public virtual ICollection<Record> RecordLastModifiedByNavigations { get; set; } = new List<Record>();

    public virtual ICollection<UserProfile> UserProfiles { get; set; } = new List<UserProfile>();
}
