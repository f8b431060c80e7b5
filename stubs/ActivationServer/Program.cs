// Stand-in for the activation (licence) server, which can't be had here. It answers every request
// with 401 Unauthorized: it never activates a code nor confirms a licence.
// Start: dotnet run --project stubs/ActivationServer --urls http://127.0.0.1:5050
namespace ActivationServer;

internal static class Program
{
    private static void Main(string[] args)
    {
        var app = WebApplication.Create(args);

        app.Run(context =>
        {
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return Task.CompletedTask;
        });

        app.Run();
    }
}
