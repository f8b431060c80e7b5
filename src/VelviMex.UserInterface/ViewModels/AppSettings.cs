/*
 * Bound from the "AppSettings" configuration section; holds a report path and instance list.
 */
namespace VelviMex.UserInterface.ViewModels
{
    public class AppSettings
    {


        #region Properties

        public string ReportPath { get; set; }
        public List<string>? Instances { get; set; }


        #endregion
    }
}
