/*
 * Tests the house ad shown at boot and the analytics logger. StartServer reserves a free loopback
 * port, points every HttpClient that uses the default proxy at it, and starts AdServer on that
 * port with the given folder. The game is booted and run for a few frames inside the using block,
 * so the ad data is fetched while the server is up; the assertions run after it is disposed. The
 * theory copies the ad files, rewrites one JSON field and checks which of the banner and mini icon
 * appear. The analytics test calls each declared AnalyticLogManager method with arguments chosen
 * by its first parameter type.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdTests
{
    // The game keeps its own ad address; requests go through the ad server as a proxy.
    private static WebApplication StartServer(string folder)
    {
        // Port 0 lets the system pick a free port, which is read back after Start and released by
        // Stop so the server can bind it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // Set before the server starts; with a null folder no server is started and the proxy
        // points at a port nothing here listens on.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        // A null return is legal in a using statement: nothing is disposed.
        return folder == null ? null : AdServer.Start(port, folder);
    }

    [Fact]
    public void HouseAd_ShowsTheBannerSizedToItsFrameAndOpensTheAddress()
    {
        // Boot runs one frame and Frames five more, so the ad must be fetched and laid out within
        // those six frames, before the server is disposed.
        using (StartServer(AppContext.BaseDirectory))
        {
            Play.Boot();
            Play.Frames(5);
        }
        AdvertisementManager ad = AdvertisementManager.instance;

        // A 640x160 banner in a 600x300 frame: the full width, a quarter of it high.
        Assert.True(ad.isShown && ad.inView && Play.Ui("parent").activeSelf);
        // Scaling 640 to 600 is a factor of 0.9375, and 160 × 0.9375 = 150.
        Assert.Equal(new Vector2(600f, 150f), ad.image.GetComponent<RectTransform>().sizeDelta);
        Assert.True(Play.Ui("miniIcon").activeInHierarchy);
        Assert.Equal("Play Reef Run", ad.iconText.text);

        // Opening the address is checked through what the click prints, captured by Play.Output.
        string output = Play.Output(() => Host.Execute("click image"));
        Assert.Contains("OpenURL: https://ads.example/games/reef-run", output);
        // Clicking the banner both opens the address and hides the banner.
        Assert.False(Play.Ui("parent").activeSelf || ad.inView);
        // The mini icon still opens the same address after the banner is closed.
        Assert.Contains("OpenURL: https://ads.example/games/reef-run", Play.Output(() => Host.Execute("click miniIcon")));

        // ShowAd reopens the banner that the click closed, and CloseAd hides it again.
        Host.Call("AdvertisementManager.ShowAd");
        Assert.True(Play.Ui("parent").activeSelf);
        Host.Call("AdvertisementManager.CloseAd");
        Assert.False(Play.Ui("parent").activeSelf || ad.inView);
    }

    /// <summary>
    /// Each row writes one field with a value and expects whether the banner and the icon show. An
    /// empty url keeps only the icon, and an empty icon keeps only the banner. An empty banner or
    /// yayinDurum "false" hides both, as does the null row, which starts no server.
    /// </summary>
    [Theory]
    [InlineData("yayinDurum", "false", false, false)]
    [InlineData("banner", "", false, false)]
    [InlineData("url", "", false, true)]
    [InlineData("icon", "", true, false)]
    [InlineData(null, null, false, false)]
    public void HouseAd_ShowsOnlyWhatTheAdDataAndServerGive(string field, string value, bool banner, bool icon)
    {
        // Each run gets its own folder, so the rewrite never touches the shared files under the
        // base directory.
        string folder = Path.Combine(Path.GetTempPath(), "ads-" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(folder, "ads"));
        Directory.CreateDirectory(Path.Combine(folder, "upload", "reklamlar"));
        foreach (string image in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "upload", "reklamlar")))
            File.Copy(image, Path.Combine(folder, "upload", "reklamlar", Path.GetFileName(image)));
        string[] data = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ads", "38-ios.json"));
        // Every line containing the quoted field name is replaced whole, e.g. field url and value
        // "" give the line   "url": "",  while a null field keeps every line as it is.
        File.WriteAllLines(Path.Combine(folder, "ads", "38-ios.json"), data.Select(l => field != null && l.Contains("\"" + field + "\"") ? "  \"" + field + "\": \"" + value + "\"," : l));

        // No field named: the server is not there at all.
        using (StartServer(field == null ? null : folder))
        {
            Play.Boot();
            Play.Frames(5);
        }

        // isShown is expected true in every row, even where neither part appears, so it alone does
        // not tell whether anything is visible.
        Assert.True(AdvertisementManager.instance.isShown);
        Assert.Equal(banner, Play.Ui("parent").activeSelf);
        Assert.Equal(icon, Play.Ui("miniIcon").activeInHierarchy);
    }

    [Fact]
    public void Analytics_EveryLogCallSendsItsDesignEvent()
    {
        Play.Boot();
        // DeclaredOnly leaves out inherited members, so only the logger's own methods, static and
        // instance, are called.
        foreach (MethodInfo method in typeof(AnalyticLogManager).GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Only the first parameter's type picks the argument sets; a method without parameters
            // gets null and falls to the empty set.
            Type parameter = method.GetParameters().Select(p => p.ParameterType).FirstOrDefault();
            // Bool methods get the pairs (true, true), (false, false) and (false, true). String
            // methods get pack1 to pack6, and int methods get 1 to 6. Anything else gets one call
            // with no arguments.
            string[][] calls = parameter == typeof(bool) ? new[] { new[] { "true", "true" }, new[] { "false", "false" }, new[] { "false", "true" } }
                : parameter == typeof(string) ? Enumerable.Range(1, 6).Select(i => new[] { "pack" + i }).ToArray()
                : parameter == typeof(int) ? Enumerable.Range(1, 6).Select(i => new[] { i.ToString() }).ToArray()
                : new[] { new string[0] };
            foreach (string[] args in calls)
            {
                // Each set is cut to the parameter count, so a one-bool method gets true, false
                // and false from the three pairs.
                string[] given = args.Take(method.GetParameters().Length).ToArray();
                string output = Play.Output(() => Host.Call("AnalyticLogManager." + method.Name, given));
                // The failure message names the method and the arguments it got.
                Assert.True(output.Contains("GameAnalytics design event: "), method.Name + " " + string.Join(" ", given));
            }
        }
    }
}
