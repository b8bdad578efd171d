using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

// Runs the game as a new user would: the time server stand-in on this machine, then the host
// with its own save folder, fed typed commands; returns what the game printed.
public sealed class GameRun : IDisposable
{
    public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N"));
    public int OffsetDays;
    public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

    public GameRun() { Directory.CreateDirectory(SaveFolder); }

    public string Play(string commands)
    {
        int port = FreePort();
        using var server = Start("TimeServer.dll", "--port " + port + " --offset-days " + OffsetDays);
        server.StandardOutput.ReadLine(); // "listening"
        using var host = Start("Host.dll", "", port);
        host.StandardInput.Write(commands + "\nquit\n");
        host.StandardInput.Close();
        var output = host.StandardOutput.ReadToEndAsync();
        var errors = host.StandardError.ReadToEndAsync();
        if (!host.WaitForExit(300_000)) host.Kill(true);
        server.Kill(true);
        return output.Result + errors.Result;
    }

    Process Start(string dll, string arguments, int port = 0)
    {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + arguments)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = SaveFolder;
        info.Environment["UNITY_WEB_REDIRECT"] = "http://127.0.0.1:" + port;
        foreach (var pair in Environment) info.Environment[pair.Key] = pair.Value;
        return Process.Start(info);
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose() { try { Directory.Delete(SaveFolder, true); } catch (IOException) { } }
}
