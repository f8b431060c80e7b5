/*
 * Body posted to the configured licence-check URL, filled from header fields 0, 1 and 4.
 */
namespace VelviMex.UserInterface.ViewModels.Auth
{
    public class JalvatecActivationIndexViewModel
    {
        public int Application { get; set; }
        public string Code { get; set; }
        public string DeviceCode { get; set; }
    }
}
