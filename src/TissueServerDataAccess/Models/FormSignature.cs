/*
 * One signature on a form version: signer, reason, time, revoked flag, and a hash string with an
 * int hash version, linked to its FormDatum through FormVersion.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

public partial class FormSignature
{
    public long FormSignatureId { get; set; }

    public Guid FormSignatureGuid { get; set; }

    public DateTime Timestamp { get; set; }

    /// <summary>
    /// Rows with this set still belong to FormDatum.FormSignatures, so a count of standing
    /// signatures must filter on it.
    /// </summary>
    public bool SignatureRevoked { get; set; }

    public int UserId { get; set; }

    public string SignerName { get; set; } = null!;

    public string SignatureReason { get; set; } = null!;

    public Guid FormVersionGuid { get; set; }

    public int SignationHashVersion { get; set; }

    public string SignatureHash { get; set; } = null!;

    public virtual FormDatum FormVersion { get; set; } = null!;
}
