/*
 * Runs Server.dll as a child process and reads the URL it prints on its first output line. While
 * the fixture lives, that URL is published in WWW_PROXY so the game's web requests go through the
 * server. Reset, Pay and Requests call the server's /_admin endpoints directly, blocking on each
 * call. Dispose clears the variable, stops the process and releases the client, and a ProcessExit
 * hook also stops the process if the host exits first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

/// The servers' stand-in (stubs/Server) as a process on a free loopback port, once per test class;
/// the game's WWW goes through it (WWW_PROXY) while the class runs. Admin calls go to it directly.
public sealed class ServerFixture : IDisposable
{
    readonly Process process;
    /// <summary>
    /// UseProxy is off so admin calls go straight to the server, with a ten-second limit on each
    /// call.
    /// </summary>
    readonly HttpClient admin = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
    public readonly string Url;

    public ServerFixture()
    {
        // DOTNET_HOST_PATH, when set, names the dotnet host running the tests; otherwise dotnet is
        // looked up on the PATH.
        var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
        {
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        start.ArgumentList.Add(ServerDll());
        // Port argument 0; the real address is read back from the server's first line.
        start.ArgumentList.Add("0");
        process = Process.Start(start);
        // Stops the child process if the test host exits without Dispose.
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => Kill();
        Task<string> first = process.StandardOutput.ReadLineAsync();
        // Waits up to 60 seconds for the first line; null means the output closed first. On
        // failure, it kills the process and reports the line or "(no answer)".
        if (!first.Wait(TimeSpan.FromSeconds(60)) || first.Result == null || !first.Result.StartsWith("listening on "))
        {
            Kill();
            throw new InvalidOperationException("the server did not start: " + (first.IsCompleted ? first.Result : "(no answer)"));
        }
        // The URL is the rest of the line after the prefix, trimmed.
        Url = first.Result.Substring("listening on ".Length).Trim();
        Environment.SetEnvironmentVariable("WWW_PROXY", Url);
    }

    /// Server.dll as the build put it (the test project's "ServerDll" metadata), else the newest one
    /// beside codes.txt under the repository.
    static string ServerDll()
    {
        // First choice is the path in the test assembly's ServerDll metadata, if a server build is
        // there.
        string built = typeof(ServerFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
            .Where(a => a.Key == "ServerDll").Select(a => a.Value).FirstOrDefault();
        if (IsServer(built))
            return built;
        // Otherwise it climbs from the test output directory to the folder holding
        // stubs/Server/Server.csproj. It then searches every folder below for a matching
        // Server.dll and takes the most recently written one.
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "stubs", "Server", "Server.csproj")))
            dir = dir.Parent;
        string found = dir == null ? null : Directory.EnumerateFiles(dir.FullName, "Server.dll", SearchOption.AllDirectories)
            .Where(IsServer).OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
        if (found == null)
            throw new FileNotFoundException("Server.dll (stubs/Server) not found; build tests/Game.Tests first");
        return found;
    }

    static bool IsServer(string dll)
    {
        // A Server.dll only counts if codes.txt sits in the same directory.
        return !string.IsNullOrEmpty(dll) && File.Exists(dll) && File.Exists(Path.Combine(Path.GetDirectoryName(dll), "codes.txt"));
    }

    public void Reset()
    {
        Post("/_admin/reset");
    }

    /// Marks a payment session (or an order) paid.
    public void Pay(string sessionId, string goodsCode, string price)
    {
        // POST with no body; the arguments travel in the query string.
        Post("/_admin/pay?sessionId=" + sessionId + "&goodsCode=" + goodsCode + "&price=" + price);
    }

    /// The recorded requests of that kind, oldest first.
    public JsonObject[] Requests(string kind)
    {
        // Blocks until the JSON array arrives, then turns each element into an object.
        string json = admin.GetStringAsync(Url + "/_admin/requests?kind=" + kind).Result;
        return JsonNode.Parse(json).AsArray().Select(n => n.AsObject()).ToArray();
    }

    void Post(string path)
    {
        // Throws on a non-success status, so a rejected admin call fails the test.
        admin.PostAsync(Url + path, null).Result.EnsureSuccessStatusCode();
    }

    void Kill()
    {
        try
        {
            // Once the Process is disposed, HasExited throws InvalidOperationException, which the
            // catch swallows; the ProcessExit hook can therefore run after Dispose.
            if (!process.HasExited)
            {
                process.Kill();
                // Waits up to five seconds for the killed process to end.
                process.WaitForExit(5000);
            }
        }
        catch (InvalidOperationException)
        {
        }
    }

    public void Dispose()
    {
        // Cleared first, so web requests made after this no longer go through the server.
        Environment.SetEnvironmentVariable("WWW_PROXY", null);
        Kill();
        process.Dispose();
        admin.Dispose();
    }
}
