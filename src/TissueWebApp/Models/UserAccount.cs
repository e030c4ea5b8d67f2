/*
 * One user account with a logon name, an optional logon-allowed flag and an optional account type.
 * Its collections gather the audit entries, the form versions and records the account created or
 * last changed, and its profiles, each starting empty. The paired collections mirror the CreatedBy
 * and ModifiedBy references on FormDatum and Record.
 */
using System.Collections.Generic;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class UserAccount
{
    public int Id { get; set; }

    public int? AccountTypeId { get; set; }

    public string LogonName { get; set; } = null!;

    /// <summary>
    /// A bool?, so null is distinct from false.
    /// </summary>
    public bool? LogonAllowed { get; set; }

    public virtual UserAccountType? AccountType { get; set; }

    public virtual ICollection<AuditLog> AuditLogs { get; set; } = new List<AuditLog>();

    public virtual ICollection<FormDatum> FormDatumCreatedByNavigations { get; set; } = new List<FormDatum>();

    public virtual ICollection<FormDatum> FormDatumModifiedByNavigations { get; set; } = new List<FormDatum>();

    public virtual ICollection<Record> RecordCreatedByNavigations { get; set; } = new List<Record>();

    public virtual ICollection<Record> RecordLastModifiedByNavigations { get; set; } = new List<Record>();

    public virtual ICollection<UserProfile> UserProfiles { get; set; } = new List<UserProfile>();
}
