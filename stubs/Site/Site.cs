// Stand-in for the CalcHome website (not the site): an HTTP server on 127.0.0.1 that keeps what it is sent
// in a folder and answers from what it keeps.
//   GET  settings?site=NAME       the parts that site offers, one a line (sites/NAME.txt)
//   POST statistic  site, text    a line appended to statistic.txt
//   POST save       dir, name, data   projects/DIR/NAME
//   GET  list?dir=DIR             the names of the projects kept under DIR, one a line
// Usage: dotnet run --project stubs/Site [port] [folder]   (8765 and stubs/Site/data by default)
using System.Net;
using System.Text;

public static class Site
{
    public static HttpListener Start(int port, string folder)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (HttpListenerException) { break; } catch (ObjectDisposedException) { break; }
                lock (listener) Answer(context, folder);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static string Safe(string name) =>
        string.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.StartsWith('.') ? null : name;

    static void Answer(HttpListenerContext context, string folder)
    {
        HttpListenerRequest request = context.Request;
        var query = System.Web.HttpUtility.ParseQueryString(request.Url.Query);
        if (request.HttpMethod == "POST")
            query = System.Web.HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
        int status = 200;
        string answer = "";
        switch (request.Url.AbsolutePath.Trim('/'))
        {
            case "settings":
                string site = Path.Combine(folder, "sites", (Safe(query["site"]) ?? "-") + ".txt");
                if (File.Exists(site)) answer = File.ReadAllText(site); else status = 404;
                break;
            case "statistic":
                File.AppendAllText(Path.Combine(folder, "statistic.txt"), query["site"] + ";" + query["text"] + "\n");
                break;
            case "save":
                string dir = Safe(query["dir"]), name = Safe(query["name"]?.Trim());
                if (dir == null || name == null) { status = 400; break; }
                Directory.CreateDirectory(Path.Combine(folder, "projects", dir));
                File.WriteAllText(Path.Combine(folder, "projects", dir, name), query["data"] ?? "");
                break;
            case "list":
                string projects = Path.Combine(folder, "projects", Safe(query["dir"]) ?? "-");
                if (Directory.Exists(projects))
                    answer = string.Join("\n", Directory.GetFiles(projects).Select(Path.GetFileName).Order());
                break;
            default:
                status = 404;
                break;
        }
        byte[] bytes = Encoding.UTF8.GetBytes(answer);
        context.Response.StatusCode = status;
        context.Response.ContentType = "text/plain; charset=utf-8";
        context.Response.OutputStream.Write(bytes);
        context.Response.Close();
    }

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        string folder = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
        Start(port, folder);
        Console.WriteLine($"CalcHome site stand-in on http://127.0.0.1:{port}/, folder {folder}");
        Thread.Sleep(Timeout.Infinite);
    }
}
