/*
 * Holds an optional version string and an optional update address.
 */
namespace VelviMex.UserInterface.ViewModels.Update
{
    public class UpdateIndexViewModel
    {
        public string? Version { get; set; }
        public string? UpdateAddress { get; set; }
    }
}
