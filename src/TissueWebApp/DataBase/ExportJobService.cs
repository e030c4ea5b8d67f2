using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;

namespace TissueServer.DataBase
{
    /// <summary>
    /// Prepares the downloads the user has asked for (DateStarted set, DateFinished not yet): writes
    /// the stored export data to a file in ExportFolder, then sets FileLocationServer and
    /// DateFinished. The file is served by DownloadFile at api/system/downloadfile/{filename}.
    /// </summary>
    public class ExportJobService(ILogger<ExportJobService> logger) : BackgroundService
    {
        public static string ExportFolder => Path.Combine(AppContext.BaseDirectory, "Exports");

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    PrepareRequestedDownloads();
                }
                catch (Exception ex)
                {
                    logger.LogError(ex, "Export job failed");
                }
                await Task.Delay(TimeSpan.FromSeconds(2), stoppingToken);
            }
        }

        public static void PrepareRequestedDownloads()
        {
            using var db = new CorneaBankDb1Context();
            foreach (var download in db.ExportDownloads.Where(d => d.DateStarted != null && d.DateFinished == null).ToList())
            {
                Directory.CreateDirectory(ExportFolder);
                download.FileLocationServer = Path.Combine(ExportFolder, download.ExportId + "_" + download.ExportTitle);
                File.WriteAllBytes(download.FileLocationServer, download.ExportData ?? Array.Empty<byte>());
                download.DateFinished = DateTime.UtcNow;
            }
            db.SaveChanges();
        }

        public static IResult DownloadFile(string filename)
        {
            string path = Path.Combine(ExportFolder, Path.GetFileName(filename));
            return File.Exists(path) ? Results.File(path, "application/octet-stream", filename) : Results.NotFound();
        }
    }
}
