using System.Diagnostics;

namespace CalcHome.Tests;

// Runs the program afresh in its own process, commands on standard input, as the README's start does.
public static class App
{
    public static readonly string Root = FindRoot();

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "CalcHome.slnx"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    // The program's build beside this one (Debug or Release).
    static string Program()
    {
        string config = AppContext.BaseDirectory.Contains("Release") ? "Release" : "Debug";
        return Path.Combine(Root, "src", "bin", config, "net10.0", "CalcHome.dll");
    }

    public record Output(string Screen, string Log)
    {
        // The blocks that `screen` and `world` print, in order.
        public string[] Blocks => Screen.Split("--\n");
        public string Last => Blocks[^2];
    }

    public static Output Run(string commands, string scene = "wwww", Dictionary<string, string> env = null)
    {
        var start = new ProcessStartInfo("dotnet", $"\"{Program()}\" {scene}")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
        };
        foreach (var kv in env ?? new()) start.Environment[kv.Key] = kv.Value;
        using Process p = Process.Start(start);
        Task<string> err = p.StandardError.ReadToEndAsync();
        Task<string> output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("\r", ""));
        p.StandardInput.Close();
        if (!p.WaitForExit(120_000)) { p.Kill(true); throw new TimeoutException(commands); }
        return new Output(output.Result, err.Result);
    }

    // Lines of a `world` block whose object name starts with the prefix.
    public static string[] Objects(string world, string prefix) =>
        world.Split('\n').Where(l => l.StartsWith(prefix)).ToArray();

    // Columns of a `world` line: name, layer, position, scale, angles.
    public static float[] Vec(string line, int column) =>
        line.Split('\t')[column].Split(' ').Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
}
