/*
 * Supplies version information for update checks. It returns a fixed web service database version,
 * a fixed Android version and download link, and the version stored in the first NSSystem row. It
 * also returns the download link of the newest web service release. That link comes from
 * downloading a JSON list at the AppSettings:UpdateListUrl address, deserializing it into
 * WebServiceVersion entries and picking the highest DataBaseVersion above the built-in constant.
 */
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.Update
{
    public class UpdateService: IUpdateService
    {
        #region Fields


        private readonly IRepository<NSSystem> _nssystemRepository;
        private readonly IConfiguration _configuration;

        #endregion
        #region 

        /// <summary>
        /// The database version of this build. GetDownloadUrlOfWebService only offers releases
        /// whose DataBaseVersion is greater than this value.
        /// </summary>
        private const int CURRENT_VERSION_WEBSERVICE_DataBase = 152;
        private const string CURRENT_VERSION_ANDROID = "1.32.0";
        private const string ANDROID_DOWNLOAD_URL = "https://downloads.example/Android/APK/app-release.apk";

        public UpdateService(IRepository<NSSystem> nssystemRepository, IConfiguration configuration)
        {
            _nssystemRepository = nssystemRepository;
            _configuration = configuration;
        }

        #endregion

        #region Methods

        public int  GetCurrentVersionOfWebService()
        {
            return CURRENT_VERSION_WEBSERVICE_DataBase;
        }

        public int GetCurrentVersionOfJalvatecNSSystem()
        {
           var system= _nssystemRepository.GetAll().FirstOrDefault();
           // An empty NSSystem table yields 0 instead of an error.
           if (system == null)
               return 0;
           return system.Version;
        }

        public string GetCurrentVersionOfAndroid()
        {
            return CURRENT_VERSION_ANDROID;
        }

        public string GetDownloadUrlOfAnroid()
        {
            return ANDROID_DOWNLOAD_URL;
        }

        public string GetDownloadUrlOfWebService()
        {

            //raw json file from server
            string url = _configuration["AppSettings:UpdateListUrl"];
            List<WebServiceVersion> versions;
            using (var webClient = new System.Net.WebClient())
            {
                //setting encode to UFT8 is essential
                webClient.Encoding = System.Text.Encoding.UTF8;

                //deserialize back to object
                versions = JsonSerializer.Deserialize<List<WebServiceVersion>>(webClient.DownloadString(url));
            }
            if (versions == null||!versions.Any())
                return "";

            
            var updateWebServices = versions.Where(x => x.DataBaseVersion > CURRENT_VERSION_WEBSERVICE_DataBase).ToList();

            if (updateWebServices == null || ! updateWebServices.Any())
                return "";
            
            // With entries at 150, 153 and 155 and a constant of 152, the filter keeps 153 and
            // 155, and the Url of 155 is returned.
            var needUpdate = updateWebServices.MaxBy(x => x.DataBaseVersion);

            if (needUpdate == null) return "";

            return needUpdate.Url ?? "";
        }

        #endregion
    }


    /// <summary>
    /// The shape of one entry in the update list JSON. UpdateService reads only DataBaseVersion and
    /// Url, and Changes stays an empty list when the JSON omits it.
    /// </summary>
    public class WebServiceVersion
    {
        public WebServiceVersion()
        {
            
            Changes = new List<string>();

        }

        public string Version { get; set; }


        public int DataBaseVersion { get; set; }

        public List<string> Changes { get; set; }

        public bool ForceUpdate { get; set; }

        public string Date { get; set; }
        public string Url { get; set; }
    }
}
