using System.Net;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json.Nodes;
using VelviMex.Core.Domian;
using VelviMex.Services.Authentication;
using Xunit;

namespace VelviMex.Tests;

public class AuthTests : IDisposable
{
    private readonly ServiceFactory _service = new();

    public void Dispose() => _service.Dispose();

    /// <summary>
    /// A user whose password is stored the way AuthenticationService stores it.
    /// </summary>
    private void SeedUser(string password, bool active = true)
    {
        var service = _service.Service<IAuthenticationService>();
        var hash = (string)service.GetType().GetMethod("encryptUnreversableToText", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(service, new object[] { password });
        _service.Seed(new User { PersonId = 7, Username = "sara", Password = hash, Active = active });
    }

    [Fact]
    public async Task Sign_in_returns_and_stores_a_token_and_refuses_wrong_or_empty_input()
    {
        SeedUser("s3cret");
        var client = _service.CreateClient();

        var signIn = await client.PostAsJsonAsync("/Auth/SignIn", new { UserName = "sara", Password = "s3cret" });
        var body = JsonNode.Parse(await signIn.Content.ReadAsStringAsync());
        var wrong = await client.PostAsJsonAsync("/Auth/SignIn", new { UserName = "sara", Password = "guess" });
        var empty = await client.PostAsJsonAsync("/Auth/SignIn", new { UserName = "sara", Password = "" });

        Assert.Equal(HttpStatusCode.OK, signIn.StatusCode);
        Assert.Equal(7, (int)body["personId"]);
        Assert.Equal((string)body["token"], _service.Rows<Token>().Single(x => x.PersonId == 7).token);
        Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
        Assert.Equal(-1, (int)JsonNode.Parse(await wrong.Content.ReadAsStringAsync())["personId"]);
        Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
    }

    [Fact]
    public async Task An_inactive_user_cannot_sign_in()
    {
        SeedUser("s3cret", active: false);

        var signIn = await _service.CreateClient().PostAsJsonAsync("/Auth/SignIn", new { UserName = "sara", Password = "s3cret" });

        Assert.Equal(HttpStatusCode.Unauthorized, signIn.StatusCode);
    }

    [Fact]
    public void A_token_verifies_for_its_person_until_it_expires()
    {
        _service.Seed(new Token { PersonId = 7, token = "live", ApplicationId = 1, ExpirationDate = DateTime.Now.AddHours(1) },
            new Token { PersonId = 8, token = "old", ApplicationId = 1, ExpirationDate = DateTime.Now.AddMinutes(-1) });
        var service = _service.Service<IAuthenticationService>();

        Assert.True(service.VerifyToken(7, "live"));
        Assert.False(service.VerifyToken(8, "old"));
        Assert.False(service.VerifyToken(8, "live"));
    }
}
