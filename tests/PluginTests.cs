/*
 * Runs the plug-in as the host does, against stubs/site.py started on a free port for each test.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obsalin;
using Xunit;

public class PluginTests : IDisposable
{
    /// <summary>
    /// The stub starts with port 0 and its output is redirected, so the constructor can read the
    /// port it actually bound. The path climbs from the test output folder back to the repository
    /// root.
    /// </summary>
    readonly Process site = Process.Start(new ProcessStartInfo("python3", AppDomain.CurrentDomain.BaseDirectory + "/../../../../stubs/site.py 0") { UseShellExecute = false, RedirectStandardOutput = true });

    public PluginTests()
    {
        // No message loop runs here, so awaits go on without the window's context.
        WindowsFormsSynchronizationContext.AutoInstall = false;
        // Must run before a plugin is built, because the form reads SITE_URL only once, when it is
        // constructed.
        Environment.SetEnvironmentVariable("SITE_URL", "http://127.0.0.1:" + site.StandardOutput.ReadLine());
    }

    /// <summary>
    /// xUnit creates a new class instance per test, so every test gets its own stub process, and
    /// this kills it.
    /// </summary>
    public void Dispose() => site.Kill();

    /// <summary>
    /// Clears the phone prefix and filter, and sets every interval to zero, so runs finish without
    /// real waits. Tests set any rule they need afterwards.
    /// </summary>
    static AppPlugin Plugin(int limit)
    {
        var plugin = new AppPlugin(new Account { Code = "AS", Id = "42", Name = "Test" }, null);
        plugin.FrmPlugin.Keyword.Text = "fiat";
        plugin.FrmPlugin.Category.Text = "auto";
        plugin.FrmPlugin.Limit.Value = limit;
        var cfg = plugin.FrmPlugin.Session.Cfg;
        cfg.FilterPhoneInitial = cfg.PhoneFormat = "";
        cfg.IntervalListMin = cfg.IntervalListMax = cfg.IntervalNextPageMin = cfg.IntervalNextPageMax = cfg.IntervalDetailMin = cfg.IntervalDetailMax = 0;
        return plugin;
    }

    static async Task Until(Func<bool> done)
    {
        // Polls every 50 ms for about 15 s at most and returns without failing; callers assert
        // afterwards.
        for (int i = 0; i < 300 && !done(); i++) await Task.Delay(50);
    }

    static async Task<AppSession> Run(AppPlugin plugin)
    {
        await plugin.Start();
        var session = plugin.FrmPlugin.Session;
        // The run's end is checked through IsProcessing and then asserted, instead of relying on
        // the await of Start alone.
        await Until(() => !session.IsProcessing);
        Assert.False(session.IsProcessing);
        return session;
    }

    [Fact]
    public void NameJoinsCodeAndId()
    {
        string name = Plugin(1).Name();
        Assert.StartsWith("AS", name);
        Assert.EndsWith("42", name);
    }

    [Fact]
    public async Task StartCollectsLeadsAcrossPagesThenCountsThemAsUpdates()
    {
        var plugin = Plugin(4);
        plugin.FrmPlugin.Session.Cfg.PhoneFormat = "39";
        var session = await Run(plugin);
        // With limit 4, the fourth id only arrives from the second list page.
        Assert.Equal(2, session.Page);
        Assert.Equal(new[] { "1", "2", "3", "4" }, session.Results.Select(l => l.Id));
        // The empty phone stays empty and gets no prefix.
        Assert.Equal(new[] { "393331112222", "393475550101", "", "39065550199" }, session.Results.Select(l => l.Phone));
        Assert.Equal("Fiat 500 Lounge", session.Results[1].Title);
        Assert.Equal("Giulia Bianchi", session.Results[1].Name);
        Assert.Equal(4, session.JmlInsert);
        // The second run replaces Results instead of adding to them. Because ListIds kept the ids,
        // all four now count as updates while inserts stay at 4.
        await Run(plugin);
        Assert.Equal(4, session.Results.Count);
        Assert.Equal(4, session.JmlInsert);
        Assert.Equal(4, session.JmlUpdate);
    }

    [Fact]
    public async Task ResetCountZeroesTheCountersShown()
    {
        var plugin = Plugin(1);
        var session = await Run(plugin);
        Assert.Equal(1, session.JmlInsert);
        plugin.ResetCount();
        Assert.Equal(0, session.JmlInsert);
        // The only Label directly on the form is the status line; the field labels sit inside the
        // top panel.
        Assert.StartsWith("Insert 0  Update 0  Ignored 0", plugin.FrmPlugin.Controls.OfType<Label>().Single().Text);
    }

    [Fact]
    public async Task RulesIgnoreAndCountLeads()
    {
        var plugin = Plugin(6);
        var cfg = plugin.FrmPlugin.Session.Cfg;
        cfg.IsSaveOnlyHasPhone = true;
        cfg.FilterPhoneInitial = "0, 34";
        cfg.FilterUrls = "/ad/1,/ad/2,/ad/3,/ad/4";
        var session = await Run(plugin);
        Assert.Equal(new[] { "2", "4" }, session.Results.Select(l => l.Id));
        // Six ads are read: four fail the phone or URL rules and two pass.
        Assert.Equal(4, session.JmlIgnored);
    }

    [Fact]
    public async Task UnreachableSiteEndsTheRunWithTheErrorLogged()
    {
        // Nothing listens on this port, so the first list request fails.
        Environment.SetEnvironmentVariable("SITE_URL", "http://127.0.0.1:1");
        var session = await Run(Plugin(1));
        Assert.Empty(session.Results);
        // One entry is the requested URL and the other is the error, which becomes LastProcess.
        Assert.Equal(2, session.Logs.Count);
        Assert.DoesNotContain("127.0.0.1", session.LastProcess);
    }

    [Fact]
    public async Task StopEndsTheRunAndClosesTheWindow()
    {
        var plugin = Plugin(6);
        var session = plugin.FrmPlugin.Session;
        // A one-second wait after each ad page gives Stop time to act after the first lead, before
        // the second request.
        session.Cfg.IntervalDetailMin = session.Cfg.IntervalDetailMax = 1;
        await plugin.Start();
        await Until(() => session.Results.Count > 0);
        plugin.Stop();
        await Until(() => !session.IsProcessing);
        Assert.False(session.IsProcessing);
        Assert.Single(session.Results);
        Assert.True(plugin.FrmTemplate.IsDisposed);
    }
}
