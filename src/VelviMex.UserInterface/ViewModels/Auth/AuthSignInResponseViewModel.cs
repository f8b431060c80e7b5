/*
 * Pairs a token string with a person id as a reply shape.
 */
namespace VelviMex.UserInterface.ViewModels.Auth;

public class AuthSignInResponseViewModel
{
    public string Token { get; set; }

    public int PersonId { get; set; }
}
