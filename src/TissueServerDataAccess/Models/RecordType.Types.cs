namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

/// <summary>
/// The record type ids the pages name: 1 Spender, 2 Brutschrank (own), 5 Brutschrank (foreign),
/// 6 Brutschrank (LU).
/// </summary>
public partial class RecordType
{
    public const int SpenderType = 1;
    public const int BrutschrankType = 2;
    public const int BrutschrankForeignType = 5;
    public const int LocationBasedNoContact = 6;
}
