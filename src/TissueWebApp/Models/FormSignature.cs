/*
 * Records one signature on a form version, found through FormVersionGuid: signer id and name,
 * time, optional reason, a revoked flag, and a stored hash kept with a hash version number.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Models;

public class FormSignature
{
    public long FormSignatureId { get; set; }

    public Guid FormSignatureGuid { get; set; }

    public DateTime Timestamp { get; set; }

    public bool SignatureRevoked { get; set; }

    public int UserId { get; set; }

    public string SignerName { get; set; } = null!;

    public string? SignatureReason { get; set; }

    public Guid FormVersionGuid { get; set; }

    public int SignationHashVersion { get; set; }

    public string SignatureHash { get; set; } = null!;

    public virtual FormDatum FormVersion { get; set; } = null!;
}
