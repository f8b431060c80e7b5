/*
 * Contract reporting current version numbers and download locations for the web service and the
 * Android app, plus one further integer version.
 */
using VelviMex.Core.Domian;

namespace VelviMex.Services.Update
{
    public interface IUpdateService
    {
        int GetCurrentVersionOfWebService();
        int GetCurrentVersionOfJalvatecNSSystem();
        string GetCurrentVersionOfAndroid();

        string GetDownloadUrlOfAnroid();
        string GetDownloadUrlOfWebService();
    }
}
