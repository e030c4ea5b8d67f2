namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

/// <summary>
/// Per-user settings; SignaturePw holds the SHA-512 hash of the signature password.
/// </summary>
public partial class UserSetting
{
    public int UserSettingsId { get; set; }

    public int UserId { get; set; }

    public byte[] SignaturePw { get; set; }
}
