// Stand-in for the house-ad server: answers the game's ad request (?game=N&platform=P) with the ad
// data kept beside it in ads/N-P.json (the fields of AdData), and serves the images the ads name
// from upload/reklamlar/. The game keeps its own address: point http_proxy at this server.
// Usage: dotnet run --project stubs/AdServer -- PORT [DATA_FOLDER]
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public static class AdServer
{
    public static void Main(string[] args)
    {
        Start(int.Parse(args[0]), args.Length > 1 ? args[1] : AppContext.BaseDirectory).WaitForShutdown();
    }

    public static WebApplication Start(int port, string folder)
    {
        WebApplicationBuilder builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();
        app.MapGet("/", (string game, string platform) => Serve(Path.Combine(folder, "ads", Path.GetFileName(game + "-" + platform + ".json")), "application/json"));
        app.MapGet("/upload/reklamlar/{file}", (string file) => Serve(Path.Combine(folder, "upload", "reklamlar", Path.GetFileName(file)), "image/png"));
        app.Urls.Add("http://127.0.0.1:" + port);
        app.Start();
        return app;
    }

    private static IResult Serve(string path, string contentType)
    {
        return File.Exists(path) ? Results.File(Path.GetFullPath(path), contentType) : Results.NotFound();
    }
}
