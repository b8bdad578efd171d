using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;

// Runs the game as a new user would: the time server stand-in on this machine, then the host
// with its own save folder, fed typed commands; returns what the game printed.
public sealed class GameRun : IDisposable
{
    public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-save-" + Guid.NewGuid().ToString("N"));
    public int OffsetDays;
    public readonly Dictionary<string, string> Environment = new Dictionary<string, string>();

    public GameRun() { Directory.CreateDirectory(SaveFolder); }

    /// <summary>Writes the user save as the game's SerializationDictionary does: key, value, key, value...,
    /// each key under the "M1_" prefix.</summary>
    public void Save(params object[] keyValues)
    {
        var keys = keyValues.Where((_, i) => i % 2 == 0).Select(k => "M1_" + k);
        var values = keyValues.Where((_, i) => i % 2 == 1).Select(v => v.ToString());
        File.WriteAllText(Path.Combine(SaveFolder, "1_UserData"), JsonSerializer.Serialize(new { keys, values }));
    }

    /// <summary>Every key and value of a save file ("1_UserData", "Mission", ...).</summary>
    public Dictionary<string, string> SaveFile(string file)
    {
        JsonElement root = JsonDocument.Parse(File.ReadAllText(Path.Combine(SaveFolder, file))).RootElement;
        var values = root.GetProperty("values").EnumerateArray().Select(v => v.GetString()).ToList();
        return root.GetProperty("keys").EnumerateArray().Select((k, i) => (k.GetString(), values[i])).ToDictionary();
    }

    /// <summary>What each `screen` printed; item 0 is what came before the first.</summary>
    public static string[] Screens(string output) => output.Split("\nGameCanvas\n");

    public static int Count(string text, string part) => text.Split(part).Length - 1;

    /// <summary>A value of the user save, null when the game never saved it.</summary>
    public string Saved(string key) => SaveFile("1_UserData").GetValueOrDefault("M1_" + key);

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

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose() { try { Directory.Delete(SaveFolder, true); } catch (IOException) { } }
}
