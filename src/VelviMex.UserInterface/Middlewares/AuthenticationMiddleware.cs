/*
 * Gates each request with a licence check and then a per-user token check, except for a few path
 * prefixes. The Authorization header is split on ':' into a device code, an activation code, a
 * user id, a token and an application number. A remote licence server confirms the licence. When
 * that server gives no usable answer, an expiry date cached in settings is compared with today's
 * date from an external time service. A failed licence check answers 403, and a failed token check
 * answers 401.
 */
using System.Globalization;
using System.Net;
using VelviMex.Core.Domian;
using VelviMex.Core.Helpers;
using VelviMex.Services.Authentication;
using VelviMex.Services.Configuration;
using VelviMex.UserInterface.ViewModels.Auth;
using VelviMex.UserInterface.ViewModels.Date;
using Setting = VelviMex.Core.Domian.Setting;

namespace VelviMex.UserInterface.Middlewares;

public class AuthenticationMiddleware
{
    private readonly RequestDelegate _next;

    public AuthenticationMiddleware(RequestDelegate next)
    {
        _next = next;
    }

    /// <summary>
    /// Parameters after HttpContext are resolved from the request's services on each call. For
    /// example, the header "DEV:ABC:12:tok:5" gives device DEV, code ABC, user 12, token tok and
    /// application 5.
    /// </summary>
    public Task Invoke(HttpContext httpContext, IAuthenticationService authenticationService,
        ISettingService settingService, IConfiguration configuration)
    {
        PathString path = httpContext.Request.Path;
        string header = httpContext.Request.Headers.Authorization;
        CultureInfo culture = new CultureInfo("en-US");

        // Requests under these prefixes skip both the licence check and the token check.
        if (path.HasValue)
            if (path.Value.StartsWith("/Auth/Active") || path.Value.StartsWith("/Update") ||
                path.Value.StartsWith("/Print"))
                return _next(httpContext);

        try
        {
            // A null header throws here and the outer catch answers 403, so every other path needs
            // a header with at least two fields.
            string DeviceCode = header.Split(':')[0];
            string Code = header.Split(':')[1];
            int application = 3;
            // Field 4 is optional. "DEV:ABC:12:tok" has no fifth part, so the index throws and
            // application stays 3.
            try
            {
                application = Convert.ToInt32(header.Split(':')[4]);
            }
            catch
            {
                application = 3;
            }

            // The encrypted code names the cached-expiry setting, so there is one setting for each
            // activation code.
            string key = VelviMex.Core.Helpers.EncryptionHelper.Encrypt(Code);
            Tuple<AuthActiveResponseViewModel, HttpStatusCode> result = null;
            try
            {
                result = VelviMex.Core.Helpers.RestHelper.PostWithTuple<AuthActiveResponseViewModel,
                    JalvatecActivationIndexViewModel>(configuration["AppSettings:LicenceCheckUrl"],
                    new JalvatecActivationIndexViewModel
                    {
                        DeviceCode = DeviceCode,
                        Code = Code,
                        Application = application
                    });
            }
            catch
            {
                result = null;
            }

            // Any reply other than 200, 400 or 401, including no reply at all, falls back to the
            // cached expiry.
            if (result == null || (result.Item2 != HttpStatusCode.Unauthorized && result.Item2 != HttpStatusCode.OK && result.Item2 != HttpStatusCode.BadRequest))
            {
                KeybitDate keybitDate = VelviMex.Core.Helpers.RestHelper.Get<KeybitDate>(
                    "https://api.keybit.ir/time/?timezone=Asia/Tehran");
                Setting valueExpDate = settingService.GetSetting("App2" + key);
                if (valueExpDate == null)
                {
                    httpContext.Response.StatusCode = 403;
                    return Task.CompletedTask;
                }

                // The expiry is parsed under the current culture, while today's date from the time
                // service is parsed as en-US.
                DateTime expDate = DateTime.Parse(EncryptionHelper.Decrypt(valueExpDate.Value));
                DateTime en = DateTime.Parse(keybitDate.date.other.gregorian.usual.en, culture);
                var newExDate = new DateTime(expDate.Year, expDate.Month, expDate.Day, 0, 0, 0, new GregorianCalendar());
                // Only the day counts: an expiry dated today still passes, and the day after it
                // answers 403.
                if (newExDate.Date < en.Date)
                {
                    httpContext.Response.StatusCode = 403;
                    return Task.CompletedTask;
                }
            }
            else if (result.Item2 == HttpStatusCode.OK)
            {
                // Each 200 reply refreshes the cached expiry. ToString uses the current culture's
                // format, so the DateTime.Parse above must run under the same culture to read it
                // back.
                Setting setting = new Setting
                {
                    Name = "App2" + key,
                    Value = EncryptionHelper.Encrypt(result.Item1.ExpirationDate.ToString())
                };
                settingService.InsertOrUpdate(setting);
            }
            else
            {
                // A 400 or 401 from the licence server denies the request.
                httpContext.Response.StatusCode = 403;
                return Task.CompletedTask;
            }
        }
        catch
        {
            // Any exception in the licence block, such as a failed time request or an unparseable
            // date, denies with 403.
            httpContext.Response.StatusCode = 403;
            return Task.CompletedTask;
        }

        // Sign-in needs a valid licence but no user token.
        if (path.HasValue)
            if (path.Value.StartsWith("/Auth/SignIn"))
                return _next(httpContext);

        if (header != null)
            try
            {
                // A missing or non-numeric user id field throws and the request gets 401.
                int userId = Convert.ToInt32(header.Split(':')[2]);
                string token = header.Split(':')[3];

                if (authenticationService.VerifyToken(userId, token)) return _next(httpContext);
            }
            catch
            {
                httpContext.Response.StatusCode = 401;
                return Task.CompletedTask;
            }

        // Reached when VerifyToken returns false.
        httpContext.Response.StatusCode = 401;
        return Task.CompletedTask;
    }
}

public static class AuthenticationMiddlewareExtensions
{
    /// <summary>
    /// Registers AuthenticationMiddleware through UseMiddleware, which builds it with the next
    /// delegate in the pipeline.
    /// </summary>
    public static IApplicationBuilder UseAuthenticationMiddleware(
        this IApplicationBuilder builder)
    {
        return builder.UseMiddleware<AuthenticationMiddleware>();
    }
}
