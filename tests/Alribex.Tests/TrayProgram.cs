/*
 * Test plumbing for driving real processes: Child starts a process with redirected input and
 * output, collects its output lines on a background callback and lets tests poll for a line.
 * TrayProgram runs the tray program through FormDriver in a private copy of the build folder, with
 * its own data home, device file, server addresses and locale, and exchanges text commands with
 * it. UpdateServer runs a Python script as the update and report server and returns only once its
 * port accepts connections. Test parallelization is turned off for the whole assembly, so these
 * processes never run side by side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helper: a child process whose lines of standard output are kept and can be waited for.
/// </summary>
class Child : IDisposable
{
    public readonly Process Process;
    /// <summary>
    /// Filled on the process's output callback thread and read by test threads, so every access
    /// locks it.
    /// </summary>
    readonly List<string> lines = new List<string>();

    public Child(ProcessStartInfo start)
    {
        // Redirection needs UseShellExecute off; standard input is redirected so that
        // TrayProgram.Send can write commands.
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        start.RedirectStandardInput = true;
        start.StandardOutputEncoding = Encoding.UTF8;
        Process = new Process { StartInfo = start };
        // A null Data marks the end of the stream and is not stored.
        Process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
        Process.Start();
        // Asynchronous reading must start after Start; from then on the callback fills lines.
        Process.BeginOutputReadLine();
    }

    public string[] Lines
    {
        // Returns a snapshot copy, so callers can enumerate it while new lines keep arriving.
        get { lock (lines) return lines.ToArray(); }
    }

    /// <summary>
    /// Waits for the first line, from the line numbered from on, that starts with text.
    /// </summary>
    public string WaitFor(string text, int from = 0)
    {
        // Polls every 50 ms for up to 30000 ms, so about 600 checks. Passing from as the line
        // count taken before sending a command ignores matching lines that were already there.
        for (int waited = 0; waited < 30000; waited += 50)
        {
            string line = Lines.Skip(from).FirstOrDefault(l => l.StartsWith(text));
            if (line != null)
            {
                return line;
            }
            Thread.Sleep(50);
        }
        // The exception message holds all output so far, to show what the process printed instead.
        throw new TimeoutException("no line " + text + " in:\n" + string.Join("\n", Lines));
    }

    public void Dispose()
    {
        // Kills a process that is still running; the wait that follows makes sure it has ended
        // before the test goes on.
        if (!Process.HasExited)
        {
            Process.Kill();
        }
        Process.WaitForExit();
    }

    public static string Repository(string path)
    {
        string folder = AppDomain.CurrentDomain.BaseDirectory;
        // Walks up from the test binaries until a folder holds Alribex.slnx; at the file system
        // root GetDirectoryName returns null and the next Path.Combine throws.
        while (!File.Exists(Path.Combine(folder, "Alribex.slnx")))
        {
            folder = Path.GetDirectoryName(folder);
        }
        return Path.Combine(folder, path);
    }

    public static int FreePort()
    {
        // Port 0 makes the system pick an unused loopback port; the listener is stopped at once so
        // the caller can bind that port itself.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

/// <summary>
/// Test helper: the tray program, started by FormDriver in a fresh copy of its build folder, with
/// its own home (LocalApplicationData), device file and server port.
/// </summary>
class TrayProgram : Child
{
    public readonly string Folder;

    public TrayProgram(string folder, int port, string language = "C.UTF-8")
        : base(Start(folder, port, language))
    {
        Folder = folder;
        // The constructor returns only after the program has printed "device: search", so tests
        // start against a program that is up.
        WaitFor("device: search");
    }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "alribex-" + Guid.NewGuid().ToString("N"));
        string build = Repository("Alribex/bin/Debug/net48");
        // Log files and device.json are left out, so each copy starts with an empty log and no
        // simulated device connected.
        foreach (string file in Directory.GetFiles(build, "*", SearchOption.AllDirectories).Where(file => !file.Contains("/log/") && !file.EndsWith("device.json")))
        {
            string copy = folder + file.Substring(build.Length);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // Copies the assembly containing FormDriver into the folder as FormDriver.exe, which Start
        // then runs.
        File.Copy(typeof(FormDriver).Assembly.Location, Path.Combine(folder, "FormDriver.exe"));
        Directory.CreateDirectory(Path.Combine(folder, "home"));
        return folder;
    }

    static ProcessStartInfo Start(string folder, int port, string language)
    {
        string server = "http://localhost:" + port + "/";
        // Points the update and report addresses at the given port; when no server runs there,
        // update checks fail.
        File.WriteAllText(Path.Combine(folder, "FormDriver.exe.config"), "<configuration><appSettings>" +
            "<add key=\"UpdateAddress\" value=\"" + server + "update\" /><add key=\"ReportAddress\" value=\"" + server + "report\" />" +
            "</appSettings></configuration>");
        ProcessStartInfo start = new ProcessStartInfo("mono", "FormDriver.exe") { WorkingDirectory = folder };
        // XDG_DATA_HOME relocates the program's local application data into the copy's home
        // folder; VALREVIO_DEVICE names the device file that Device writes.
        start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(folder, "home");
        start.EnvironmentVariables["VALREVIO_DEVICE"] = Path.Combine(folder, "device.json");
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        // LANG and LC_ALL together set the program's system culture; the default C.UTF-8 makes it
        // start in English.
        start.EnvironmentVariables["LANG"] = language;
        start.EnvironmentVariables["LC_ALL"] = language;
        return start;
    }

    public string Home(string path)
    {
        return Path.Combine(Folder, "home", path);
    }

    public void Send(string command)
    {
        Process.StandardInput.WriteLine(command);
    }

    /// <summary>
    /// The menu as the driver prints it: each item's name with its text and image.
    /// </summary>
    public Dictionary<string, string> Menu()
    {
        int from = Lines.Length;
        Send("menu");
        WaitFor("menu end", from);
        // Parses lines such as "item Exit_ToolStripMenuItem: Exit ()": characters 5 up to the
        // first colon give the key, and everything after ": " gives "Exit ()". Text colons like
        // "HMD:Not Connected" come after the first colon, so they stay in the value. A repeated
        // item name would make ToDictionary throw.
        return Lines.Skip(from).TakeWhile(l => l != "menu end").Where(l => l.StartsWith("item "))
            .ToDictionary(l => l.Substring(5, l.IndexOf(':') - 5), l => l.Substring(l.IndexOf(':') + 2));
    }

    /// <summary>
    /// Writes the simulated tracker's file whole, as one rename, so it is never read half written.
    /// </summary>
    public void Device(string json)
    {
        string path = Path.Combine(Folder, "device.json");
        File.WriteAllText(path + ".tmp", json);
        // File.Replace needs an existing destination, so the first write of the device file uses
        // Move instead.
        if (File.Exists(path))
        {
            File.Replace(path + ".tmp", path, null);
        }
        else
        {
            File.Move(path + ".tmp", path);
        }
    }
}

/// <summary>
/// Test helper: the stand-in update and report server on a free port, answering the release given.
/// </summary>
class UpdateServer : Child
{
    public readonly int Port;

    public UpdateServer(int main, int second, int port = 0)
        : base(Start(main, second, port = port == 0 ? FreePort() : port))
    {
        Port = port;
        // Retries a connection every 50 ms; the filter stops catching after about 10 s, so the
        // last SocketException reaches the test.
        for (int waited = 0; ; waited += 50)
        {
            try
            {
                new TcpClient("localhost", Port).Close();
                return;
            }
            catch (SocketException) when (waited < 10000)
            {
                Thread.Sleep(50);
            }
        }
    }

    static ProcessStartInfo Start(int main, int second, int port)
    {
        string release = Path.GetTempFileName();
        // The release file holds a single entry with the requested main and second versions and a
        // fixed version_data.
        File.WriteAllText(release, "[{\"main_version\":" + main + ",\"second_version\":" + second + ",\"version_data\":\"20180101\",\"updata_content\":\"\",\"download_address\":\"\"}]");
        // -u turns off Python's output buffering, so the server's lines reach Child as soon as
        // they are printed.
        return new ProcessStartInfo("python3", "-u \"" + Repository("stubs/update_server.py") + "\" " + port + " " + release);
    }
}
