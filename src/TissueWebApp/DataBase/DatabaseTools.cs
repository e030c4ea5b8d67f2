namespace TissueServer.DataBase
{
    /// <summary>
    /// The export jobs run in this program (ExportJobService), so their process is this process.
    /// </summary>
    public static class DatabaseTools
    {
        public static int? GetMainProcessIDForExportJobs() => Environment.ProcessId;

        /// <summary>A job claimed by an earlier run of the program is no longer running.</summary>
        public static bool CheckProcessIDExportJobsStillRunningAndFailureCounter(int processId) => processId == Environment.ProcessId;
    }
}
