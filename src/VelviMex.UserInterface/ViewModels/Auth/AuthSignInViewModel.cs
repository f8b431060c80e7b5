/*
 * Holds the user name and password pair sent for sign-in.
 */
namespace VelviMex.UserInterface.ViewModels.Auth;

public class AuthSignInViewModel
{
    public string UserName { get; set; }

    public string Password { get; set; }
}
