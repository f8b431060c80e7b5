/*
 * Holds requests while the web service version is lower than the version reported for the system,
 * and downloads the new package for an external updater process. A marker file under Updating
 * records when a download started, so requests within ten minutes get 426 without a second
 * download. Once a package exists and no updater is running, the updater is launched and the host
 * is stopped.
 */
using System.Diagnostics;
using System.Net;
using VelviMex.Core.Domian;
using VelviMex.Services.Update;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Hosting;

namespace VelviMex.UserInterface.Middlewares;

public class UpdateMiddleware
{
    private readonly RequestDelegate _next;

    public UpdateMiddleware(RequestDelegate next)
    {
        _next = next;
    }

    /// <summary>
    /// Builds the hour followed by zero-padded minutes with no separator: 9:05 gives "905" and
    /// 14:30 gives "1430".
    /// </summary>
    private string GetTimeString()
    {
        string hourstr = DateTime.Now.Hour.ToString();
        string minutestr = DateTime.Now.Minute.ToString();
        if (minutestr.Length < 2) minutestr = "0" + minutestr;
        return hourstr + minutestr;
    }

    public Task Invoke(HttpContext httpContext, IUpdateService updateService, IHostApplicationLifetime lifeTime,
        Microsoft.AspNetCore.Hosting.IHostingEnvironment hostingEnvironment)
    {
        // These relative paths resolve against the process's current directory, while the updater
        // path below uses ContentRootPath.
        string updatingDir = "Updating";
        string updateFile = updatingDir + "/update";
        string webServiceFile = updatingDir + "/webservice.zip";
        string webServiceTempFile = updatingDir + "/webservicetemp.zip";
        // Both versions are read on every request. No update is needed while the web service
        // version is at least the system version.
        int versionOfWebService = updateService.GetCurrentVersionOfWebService();
        int versionOfJalvatecNsSystem = updateService.GetCurrentVersionOfJalvatecNSSystem();
        if (versionOfWebService < versionOfJalvatecNsSystem)
        {
            string urlOfWebService = updateService.GetDownloadUrlOfWebService();
            // With no download URL, the request passes through even though an update is pending.
            if (string.IsNullOrWhiteSpace(urlOfWebService)) return _next(httpContext);
            // An empty marker fails to parse below, which counts as an expired window, so the
            // first request downloads.
            if (!File.Exists(updateFile))
            {
                File.Create(updateFile).Dispose();
            }

            string downloadedfilepath = string.Empty;
            // A finished package with no running updater means an earlier download completed, so
            // the updater is launched and this host is stopped.
            Process[] processCollection = Process.GetProcessesByName("VelviMex.Updater");
            if (processCollection.Length == 0 && File.Exists(webServiceFile))
            {
                ProcessStartInfo process = new ProcessStartInfo(Path.Combine(hostingEnvironment.ContentRootPath,
                                                                 "Updating\\Updater\\VelviMex.Updater.exe"));
                process.UseShellExecute = true;
                Process.Start(process);
                lifeTime.StopApplication();
                httpContext.Response.StatusCode = 426;
                return Task.CompletedTask;
            }

            string dt = File.ReadAllText(updateFile);
            bool isValidTime = true;
            try
            {
                DateTime currentDate = DateTime.Now;
                // A stamp written seven minutes ago blocks the download, and one written twelve
                // minutes ago lets it run.
                TimeSpan ts = currentDate.Subtract(Convert.ToDateTime(dt));
                if (ts.TotalMinutes < 10) // این فایل 10 دقیقه نگه داشته میشود که تا دانلود مجدد انجام نشود
                    isValidTime = false;
            }
            catch
            {
                isValidTime = true;
            }

            if (isValidTime) // اجرای دانلود و ریخت و پاش ها
            {
                // The stamp is written before the download, so requests in the next ten minutes do
                // not start a second download.
                File.WriteAllText(updateFile, DateTime.Now.ToString());
                using WebClient client = new WebClient();
                // Downloading to a temporary name and moving it afterwards means webservice.zip
                // appears only once the file is complete.
                client.DownloadFile(urlOfWebService, webServiceTempFile);
                File.Move(webServiceTempFile, webServiceFile);
                ProcessStartInfo process = new ProcessStartInfo(Path.Combine(hostingEnvironment.ContentRootPath,
                                                                 "Updating\\Updater\\VelviMex.Updater.exe"));
                process.UseShellExecute = true;
                Process.Start(process);
                // The caller gets 426, and the host stops after launching the updater.
                httpContext.Response.StatusCode = 426;
                if (string.IsNullOrWhiteSpace(downloadedfilepath)) lifeTime.StopApplication();
                return Task.CompletedTask;
            }

            // Inside the ten-minute window the request is refused with 426 and nothing is
            // downloaded.
            httpContext.Response.StatusCode = 426;
            return Task.CompletedTask;
        }

        return _next(httpContext);
    }
}
