namespace TissueServer.GlobalVariables
{
    /// <summary>ExportDownload.DownloadType and ExportDownloadTypes ids; CSVService stores CSV as 1.</summary>
    public enum ConstExportDownloadType
    {
        CSV = 1,
        Database = 2,
        Images = 3
    }

    /// <summary>ExportRequest.Status.</summary>
    public enum ConstRequestStatus
    {
        Requested = 1,
        InPreparation,
        Ready,
        Downloaded,
        DownloadOverdue
    }
}
