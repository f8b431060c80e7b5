/*
 * Carries the licence server's reply; AuthenticationMiddleware reads only ExpirationDate, which it
 * encrypts and caches.
 */
namespace VelviMex.UserInterface.ViewModels.Auth;

public class AuthActiveResponseViewModel
{
    public string ActivationToken { get; set; }

    public string IP { get; set; }

    public int Port { get; set; }

    public DateTime ExpirationDate { get; set; }
}
