/*
 * Pairs an activation code with a MAC address in one request shape.
 */
namespace VelviMex.UserInterface.ViewModels.Auth;

public class AuthActiveViewModel
{
    public string Code { get; set; }

    public string MacAddress { get; set; }
}
