using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace CalcHome.Tests;

// The program run afresh in its own process, driven by commands on standard input as the README's start
// does; the program keeps its state in static fields, so each test has its own process.
public sealed class App : IDisposable
{
    /// <summary>
    /// Found by walking up from the test binaries to the folder holding CalcHome.slnx. If no
    /// ancestor holds it, dir reaches null and Path.Combine throws, so every test fails in the type
    /// initializer.
    /// </summary>
    public static readonly string Root = FindRoot();
    readonly Process p;
    readonly Task<string> log;
    Site owned;

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "CalcHome.slnx"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    // Starts the program at the scene; with a site, the site's stand-in on loopback and the program pointed at it.
    readonly Site site;

    public App(string scene = "wwww", Site site = null)
    {
        this.site = site;
        // The program is run from the same configuration as the tests, so it must already be built
        // under src/bin/<config>/net10.0.
        string config = AppContext.BaseDirectory.Contains("Release") ? "Release" : "Debug";
        string program = Path.Combine(Root, "src", "bin", config, "net10.0", "CalcHome.dll");
        var start = new ProcessStartInfo("dotnet", $"\"{program}\" {scene}")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        // Without a site the variable is not set at all.
        if (site != null) start.Environment["CALCHOME_SITE"] = site.Address;
        p = Process.Start(start);
        // Standard error is drained from the start so a full pipe cannot stall the program. Log
        // returns it once the process ends.
        log = p.StandardError.ReadToEndAsync();
    }

    // A house built from the default site settings, the help closed.
    public static App House(Site site = null)
    {
        var app = new App("wwww", site ?? new Site());
        // Only a site made here belongs to the app and is deleted with it. A caller's site stays
        // the caller's to dispose.
        if (site == null) app.owned = app.site;
        app.Do("frames 400");
        app.Click("Закрыть");
        return app;
    }

    public App Do(string commands)
    {
        // Every command ends in exactly one newline. Outer newlines are trimmed first, so a
        // multi-line batch adds no empty command.
        p.StandardInput.Write(commands.Trim('\n') + "\n");
        p.StandardInput.Flush();
        return this;
    }

    string[] Block(string command)
    {
        Do(command);
        var lines = new List<string>();
        string line;
        // The program ends each reply with a "--" line. A null line means its output closed, so
        // the process has ended.
        while ((line = p.StandardOutput.ReadLine()) != "--")
        {
            if (line == null) throw new Exception("the program ended: " + Log);
            lines.Add(line);
        }
        return lines.ToArray();
    }

    public string[] Screen() => Block("screen");
    // Waits until the program has run the commands sent so far.
    public App Wait() { Screen(); return this; }
    public string[] World() => Block("world");
    public string ScreenText() => string.Join("\n", Screen());

    // The objects named the prefix and a number.
    public string[] Objects(string prefix) =>
        World().Where(l => l.StartsWith(prefix) && l.Split('\t')[0].Substring(prefix.Length).All(char.IsDigit)).ToArray();

    public string Log
    {
        // Closing standard input ends the session: no command can be sent after reading Log.
        get { p.StandardInput.Close(); p.WaitForExit(60_000); return log.Result; }
    }

    /// <summary>
    /// The two frames let the click take effect before the next command is read.
    /// </summary>
    public App Click(string text) => Do("click " + text + "\nframes 2");

    // The screen with the cost panel's section open; the panel is closed after.
    public string[] CostSection(string section)
    {
        // The section's name can also label an earlier control, such as a main-panel button; the
        // cost panel's copy is drawn last.
        Click("Расчет").ClickLast(section);
        string[] s = Screen();
        // The section is clicked again before closing, so the next call, which clicks it once,
        // finds it as this one did.
        ClickLast(section).Click("Закрыть");
        return s;
    }

    // Clicks the last control drawn with that text.
    public App ClickLast(string text)
    {
        // A screen line is kind, rectangle "x y w h", then text, separated by tabs. The click
        // lands at the centre: "10 20 100 30" gives 60 35.
        float[] r = Numbers(Screen().Last(l => l.Split('\t')[2] == text).Split('\t')[1]);
        return Do($"click {r[0] + r[2] / 2} {r[1] + r[3] / 2}\nframes 2");
    }

    // Clicks the nth control of that kind drawn after the last control whose text starts with the label.
    public App ClickAfter(string label, string kind, int nth = 0)
    {
        string[] s = Screen();
        int i = Array.FindLastIndex(s, l => l.Split('\t')[2].StartsWith(label));
        Assert.True(i >= 0, "no control " + label + " in\n" + string.Join("\n", s));
        // ElementAt throws when fewer than nth+1 controls of that kind follow the label.
        string c = s.Skip(i + 1).Where(l => l.StartsWith(kind + "\t")).ElementAt(nth);
        float[] r = Numbers(c.Split('\t')[1]);
        return Do($"click {r[0] + r[2] / 2} {r[1] + r[3] / 2}\nframes 2");
    }

    // Types into the text field after the label.
    public App Type(string label, string text) => ClickAfter(label, "TextField").Do("type " + text + "\nframes 3");

    // The number a label shows after its prefix: the first such label at or after the one starting with `after`.
    public static float Shown(string[] screen, string prefix, string after = "")
    {
        // FindIndex gives -1 when no label starts with `after`; the clamp then searches from the
        // top. An empty `after` matches the first line.
        int from = Math.Max(0, Array.FindIndex(screen, l => l.Split('\t')[2].StartsWith(after)));
        string text = screen.Skip(from).Select(l => l.Split('\t')[2]).First(t => t.StartsWith(prefix)).Substring(prefix.Length);
        // Only the leading number is kept, so "26.88 м3" gives 26.88. First throws when no label
        // has the prefix.
        return float.Parse(new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-' || c == 'E').ToArray()), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Invariant culture keeps '.' as the decimal mark whatever the machine's locale.
    /// </summary>
    public static float[] Numbers(string s) =>
        s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();

    // Columns of a `world` line: 2 position, 3 scale, 4 angles.
    public static float[] Vec(string line, int column) => Numbers(line.Split('\t')[column]);

    public void Dispose()
    {
        try { p.StandardInput.Close(); } catch (IOException) { }
        // A program still running after a minute is killed together with its child processes.
        if (!p.WaitForExit(60_000)) p.Kill(true);
        p.Dispose();
        // The site is removed only after the program has exited, so the program never loses it
        // mid-run.
        owned?.Dispose();
    }
}

// The site's stand-in on a free loopback port with its own folder: the shipped settings, or the parts given.
public sealed class Site : IDisposable
{
    readonly HttpListener listener;
    public readonly string Folder = Directory.CreateTempSubdirectory("calchome-site").FullName;
    public readonly string Address;

    public Site(string nositeParts = null)
    {
        Directory.CreateDirectory(Path.Combine(Folder, "sites"));
        string nosite = Path.Combine(Folder, "sites", "nosite.txt");
        // With no parts, the shipped nosite.txt is copied; otherwise the given text is the whole
        // file.
        if (nositeParts == null) File.Copy(Path.Combine(App.Root, "stubs", "Site", "data", "sites", "nosite.txt"), nosite);
        else File.WriteAllText(nosite, nositeParts);
        // Port 0 makes the system pick a free port. It is released at once so the site's listener
        // can bind it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // global:: names the Site type outside this namespace, not this class.
        listener = global::Site.Start(port, Folder);
        Address = $"http://127.0.0.1:{port}/";
    }

    public string File_(params string[] path) => File.ReadAllText(Path.Combine(new[] { Folder }.Concat(path).ToArray()));

    public void Dispose()
    {
        listener.Close();
        Directory.Delete(Folder, true);
    }
}

// Coordinates equal to a hundredth.
public sealed class Near : IEqualityComparer<float>
{
    public bool Equals(float a, float b) => MathF.Abs(a - b) < 0.01f;
    /// <summary>
    /// Values within a hundredth must hash alike, and only a constant hash guarantees that for
    /// every pair.
    /// </summary>
    public int GetHashCode(float f) => 0;
}
