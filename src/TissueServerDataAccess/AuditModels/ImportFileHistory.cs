/*
 * Row shape of the ImportFileHistory table. The audit context maps it without a key, so EF can
 * read rows but not save them.
 */
using System;

namespace PelleNia.Tissue.TissueServer.TissueServerDataAccess.AuditModels;

public partial class ImportFileHistory
{
    public int FileId { get; set; }

    public Guid FileUniqueIdentifier { get; set; }

    public string OriginalFileName { get; set; }

    public string OriginalFileSource { get; set; }

    public string FileContent { get; set; }

    public DateTime ImportDateTime { get; set; }

    public bool ImportCompletedSuccessfilly { get; set; }
}
