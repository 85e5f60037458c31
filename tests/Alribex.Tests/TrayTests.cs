/*
 * End-to-end tests of the tray program, each starting it in a fresh or reused copy of its build
 * folder and driving it through FormDriver's text commands: clicks, menu dumps and answers to
 * message boxes. Device state reaches the program through the device file that TrayProgram.Device
 * rewrites, and the update server, where a test needs one, runs on the port written into the
 * program's config. Results are read from the printed menu, output lines, the saved config.json
 * and the log file, all polled because the program updates them on its own timing. Reusing a
 * folder across two starts checks what is saved between runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The tray program as Program starts it, driven through its menu by FormDriver.
/// </summary>
public class TrayTests
{
    /// <summary>
    /// Device type 1 with both controllers and the base station; batteries 80, 20 and 50 are
    /// expected to show as High, Low and Medium, and home 0 is the state before a home position is
    /// set.
    /// </summary>
    const string HmdAndControllers = "{\"deviceTypeID\":1,\"hmdHardwareVId\":1,\"leftBattery\":80,\"rightBattery\":20,\"stationBattery\":50,\"home\":0}";

    static TrayProgram Start(string folder = null, int port = 0)
    {
        // Without a port, a new free port is used, on which nothing listens, so update checks fail
        // unless the test starts an UpdateServer on that port.
        return new TrayProgram(folder ?? TrayProgram.NewFolder(), port == 0 ? Child.FreePort() : port);
    }

    static JObject Config(TrayProgram tray)
    {
        return JObject.Parse(File.ReadAllText(tray.Home("obtavex/config.json")));
    }

    /// <summary>
    /// Waits until the tray program's log holds the text.
    /// </summary>
    static void WaitForLog(TrayProgram tray, string text)
    {
        // Polls about every 100 ms, giving up after 100 tries; the log file must already exist, or
        // ReadAllText throws.
        for (int tries = 0; !File.ReadAllText(Path.Combine(tray.Folder, "log/Alribex.log")).Contains(text); tries++)
        {
            Assert.True(tries < 100, "the log never held " + text);
            Thread.Sleep(100);
        }
    }

    /// <summary>
    /// Waits until the menu item shows the text and image given.
    /// </summary>
    static void WaitForItem(TrayProgram tray, string item, string shown)
    {
        // Each try sends a fresh menu command; an item missing from the menu makes the lookup
        // throw instead of waiting.
        for (int tries = 0; tray.Menu()[item] != shown; tries++)
        {
            Assert.True(tries < 100, item + " never showed " + shown + " but " + tray.Menu()[item]);
            Thread.Sleep(100);
        }
    }

    [Fact]
    public void StartShowsDisconnectedMenuAndWritesDefaults()
    {
        using (TrayProgram tray = Start())
        {
            Dictionary<string, string> menu = tray.Menu();

            Assert.Equal("Status (disconnImage)", menu["Status_toolStripMenuItem"]);
            Assert.Equal("HMD:Not Connected (deviceDisconnImage)", menu["HmdStatus_ToolStripMenuItem"]);
            Assert.Equal("Normal Mode (checkImage)", menu["default_model_ToolStripMenuItem"]);
            Assert.Equal("English (checkImage)", menu["English_ToolStripMenuItem"]);
            Assert.Equal("Check Update    0.12.20171127 (updateImage)", menu["CheckUpdate_ToolStripMenuItem"]);
            Assert.Equal("Exit ()", menu["Exit_ToolStripMenuItem"]);
            // The default tracking centre is sent once at start with the NOLOPC_USER mode.
            Assert.Contains("device: tracking centre 0 0.08 0.062 NOLOPC_USER", tray.Lines);
            Assert.Single(tray.Lines, "device: search");
            // A first start writes config.json with language_setting -1; the other tests show 0
            // after choosing Chinese and 1 after choosing English.
            Assert.Equal(-1, (int)Config(tray)["language_setting"]);
            // The fresh home holds no OpenVR paths file, so the program logs that it found none.
            WaitForLog(tray, "VALREVIO Soft:Not find OpenvrPath");

            // Closing the window must leave the program running with its tray menu still
            // answering.
            tray.Send("closewindow");
            Assert.Equal("Exit ()", tray.Menu()["Exit_ToolStripMenuItem"]);
            Assert.False(tray.Process.HasExited);
        }
    }

    [Fact]
    public void ChineseSystemStartsInChinese()
    {
        string folder = TrayProgram.NewFolder();
        // The zh_CN locale alone, with no saved language, selects Chinese.
        using (TrayProgram tray = new TrayProgram(folder, Child.FreePort(), "zh_CN.UTF-8"))
        {
            Assert.Equal("中文 (checkImage)", tray.Menu()["Chinese_ToolStripMenuItem"]);
        }
    }

    [Fact]
    public void StatusFollowsTheTracker()
    {
        using (TrayProgram tray = Start())
        {
            tray.Device(HmdAndControllers);
            WaitForItem(tray, "Status_toolStripMenuItem", "Status (connImage)");
            tray.Send("open");
            // Opening the menu is expected to bring up the per-device lines with battery levels.
            WaitForItem(tray, "LeftControllerStatus_ToolStripMenuItem", "Left Controller:Connected  Battery: High (deviceConnImage)");
            Dictionary<string, string> menu = tray.Menu();
            Assert.Equal("HMD:Connected (deviceConnImage)", menu["HmdStatus_ToolStripMenuItem"]);
            Assert.Equal("Right Controller:Connected  Battery: Low (deviceConnImage)", menu["RightControllerStatus_ToolStripMenuItem"]);
            Assert.Equal("Base Station:Connected  Battery: Medium (deviceConnImage)", menu["BaseStationStatus_ToolStripMenuItem"]);

            // Dropping the left battery from 80 to 40 moves it from High to Medium.
            tray.Device(HmdAndControllers.Replace("\"leftBattery\":80", "\"leftBattery\":40"));
            WaitForItem(tray, "LeftControllerStatus_ToolStripMenuItem", "Left Controller:Connected  Battery: Medium (deviceConnImage)");
            tray.Device(HmdAndControllers);
            // After the battery goes back to 80, the item is expected to stay at Medium half a
            // second later.
            Thread.Sleep(500);
            Assert.Equal("Left Controller:Connected  Battery: Medium (deviceConnImage)", tray.Menu()["LeftControllerStatus_ToolStripMenuItem"]);

            tray.Send("close");
            // Deleting the device file is expected to show every line as not connected again.
            File.Delete(Path.Combine(tray.Folder, "device.json"));
            WaitForItem(tray, "Status_toolStripMenuItem", "Status (disconnImage)");
            menu = tray.Menu();
            Assert.Equal("HMD:Not Connected (deviceDisconnImage)", menu["HmdStatus_ToolStripMenuItem"]);
            Assert.Equal("Left Controller:Not Connected (deviceDisconnImage)", menu["LeftControllerStatus_ToolStripMenuItem"]);
            Assert.Equal("Right Controller:Not Connected (deviceDisconnImage)", menu["RightControllerStatus_ToolStripMenuItem"]);
            Assert.Equal("Base Station:Not Connected (deviceDisconnImage)", menu["BaseStationStatus_ToolStripMenuItem"]);
        }
    }

    [Theory]
    [InlineData(2, "LeftControllerStatus_ToolStripMenuItem", "Left Controller:Connected (deviceConnImage)")]
    [InlineData(3, "RightControllerStatus_ToolStripMenuItem", "Right Controller:Connected (deviceConnImage)")]
    [InlineData(4, "BaseStationStatus_ToolStripMenuItem", "Base Station:Connected (deviceConnImage)")]
    public void SingleDeviceTypesShowOneLineConnected(int type, string item, string shown)
    {
        using (TrayProgram tray = Start())
        {
            tray.Device("{\"deviceTypeID\":" + type + ",\"leftBattery\":80,\"rightBattery\":80,\"stationBattery\":80}");
            WaitForItem(tray, item, shown);
            Dictionary<string, string> menu = tray.Menu();
            // For device types 2, 3 and 4 only the matching line reads connected; the count covers
            // every menu value, status lines included.
            Assert.Equal(1, menu.Values.Count(text => text.Contains(":Connected")));
        }
    }

    [Fact]
    public void HomeSetShowsBalloon()
    {
        using (TrayProgram tray = Start())
        {
            tray.Device(HmdAndControllers);
            // Waiting for the connected status first makes the program see home 0 before home 1,
            // so the change triggers the balloon.
            WaitForItem(tray, "Status_toolStripMenuItem", "Status (connImage)");
            tray.Device(HmdAndControllers.Replace("\"home\":0", "\"home\":1"));
            Assert.Equal("balloon: Home position set", tray.WaitFor("balloon: "));
        }
    }

    [Fact]
    public void RiftcatModeIsSwitchedSavedAndUsedForRiftcat()
    {
        string folder = TrayProgram.NewFolder();
        using (TrayProgram tray = Start(folder))
        {
            tray.Send("click Cardboard_ToolStripMenuItem");
            // Choosing Cardboard makes the program transmit the Phone mode; exiting through the
            // menu saves it for the next start in the same folder.
            tray.WaitFor("vridge: transmit Phone");
            Assert.Equal("Cardboard (checkImage)", tray.Menu()["Cardboard_ToolStripMenuItem"]);
            Assert.Equal("Gear ()", tray.Menu()["Gear_ToolStripMenuItem"]);
            tray.Send("click Exit_ToolStripMenuItem");
            tray.Process.WaitForExit();
        }

        string[] names = { "TGServer", "TrinusPSVR", "RiftCat" };
        List<Process> processes = names.Select(name =>
        {
            string copy = Path.Combine(folder, name);
            // Copies of sleep named after the three programs run for 60 seconds, so processes with
            // those names exist during the second start.
            File.Copy("/bin/sleep", copy);
            return Process.Start(copy, "60");
        }).ToList();
        try
        {
            using (TrayProgram tray = Start(folder))
            {
                tray.WaitFor("vridge: connect Phone");
                // Gives the program time for several rounds: each user's tracking centre must
                // still be sent exactly once, and the saved Phone mode must be connected only
                // once.
                Thread.Sleep(2500);
                foreach (string user in new[] { "RiftCat", "TrinusVR", "TrinusPSVR" })
                {
                    Assert.Single(tray.Lines, "device: tracking centre 0 0.08 0.062 " + user);
                }
                Assert.Single(tray.Lines, line => line.StartsWith("vridge: connect"));
            }
        }
        finally
        {
            // The sleep processes are killed even when an assertion fails.
            processes.ForEach(process => process.Kill());
        }
    }

    [Fact]
    public void TurnAroundKeyIsSentWithOneCheckMark()
    {
        using (TrayProgram tray = Start())
        {
            tray.Send("click gripkeyToolStripMenuItem");
            tray.WaitFor("device: turn-around key grip");
            Dictionary<string, string> menu = tray.Menu();
            Assert.Equal("Grip Key (checkImage)", menu["gripkeyToolStripMenuItem"]);
            // Choosing one turn-around key must leave the other three unchecked.
            Assert.Equal(new[] { "Menu Key ()", "Touchpad ()", "Off ()" },
                new[] { menu["menukeyToolStripMenuItem"], menu["touchpadkeyToolStripMenuItem"], menu["nullkeyToolStripMenuItem"] });
        }
    }

    [Fact]
    public void TrackingModeIsSentAndKeepsItsMarkAcrossLanguages()
    {
        using (TrayProgram tray = Start())
        {
            tray.Send("click suspension_model_ToolStripMenuItem");
            tray.WaitFor("device: tracking mode SuspensionModel");
            // Switching to Chinese rebuilds the menu texts; the check mark must stay on suspension
            // mode instead of going back to normal mode.
            tray.Send("click Chinese_ToolStripMenuItem");
            Dictionary<string, string> menu = tray.Menu();
            Assert.Equal("悬挂模式(测试) (checkImage)", menu["suspension_model_ToolStripMenuItem"]);
            Assert.Equal("普通模式 ()", menu["default_model_ToolStripMenuItem"]);

            tray.Send("click default_model_ToolStripMenuItem");
            // Clicking normal mode must send FlatModel.
            tray.WaitFor("device: tracking mode FlatModel");
        }
    }

    [Fact]
    public void LanguageIsSwitchedSavedAndKept()
    {
        string folder = TrayProgram.NewFolder();
        using (TrayProgram tray = Start(folder))
        {
            tray.Send("click Chinese_ToolStripMenuItem");
            Dictionary<string, string> menu = tray.Menu();
            Assert.Equal("退出 ()", menu["Exit_ToolStripMenuItem"]);
            Assert.Equal("头盔:未连接 (deviceDisconnImage)", menu["HmdStatus_ToolStripMenuItem"]);
            Assert.Equal("中文 (checkImage)", menu["Chinese_ToolStripMenuItem"]);
            Assert.Equal("English ()", menu["English_ToolStripMenuItem"]);
            // Choosing Chinese saves language_setting 0 at once, while the program is still
            // running.
            Assert.Equal(0, (int)Config(tray)["language_setting"]);
        }
        // A second start in the same folder reads the saved setting, and switching back saves 1.
        using (TrayProgram tray = Start(folder))
        {
            Assert.Equal("退出 ()", tray.Menu()["Exit_ToolStripMenuItem"]);
            tray.Send("click English_ToolStripMenuItem");
            Assert.Equal("Exit ()", tray.Menu()["Exit_ToolStripMenuItem"]);
            Assert.Equal(1, (int)Config(tray)["language_setting"]);
        }
    }

    [Fact]
    public void NewerVersionIsOfferedAndStartsTheUpdater()
    {
        // The server offers 0.13 against the program's 0.12, so the start-up check shows the
        // newer-version balloon.
        using (UpdateServer server = new UpdateServer(0, 13))
        using (TrayProgram tray = Start(port: server.Port))
        {
            Assert.Equal("balloon: A newer version is available", tray.WaitFor("balloon: "));
            tray.Send("click CheckUpdate_ToolStripMenuItem");
            // The answer is sent right after the click so that FormDriver can use it for the
            // message box the click opens; No keeps the program running.
            tray.Send("answer No");
            Assert.Equal("message: A newer version is available. Update now?", tray.WaitFor("message: "));
            Assert.Equal("Exit ()", tray.Menu()["Exit_ToolStripMenuItem"]);

            int from = tray.Lines.Length;
            tray.Send("click CheckUpdate_ToolStripMenuItem");
            tray.Send("answer Yes");
            // Answering Yes starts AutoUpload.exe from the program folder, and the program then
            // exits by itself.
            Assert.EndsWith("/AutoUpload.exe", tray.WaitFor("started: ", from).Trim());
            tray.Process.WaitForExit();
        }
    }

    [Theory]
    [InlineData(0, 12, false)]
    [InlineData(1, 0, true)]
    public void UpdateRuleComparesMainThenSecondVersion(int main, int second, bool offered)
    {
        using (UpdateServer server = new UpdateServer(main, second))
        using (TrayProgram tray = Start(port: server.Port))
        {
            // Leaves time for the start-up check to finish before looking for the balloon.
            Thread.Sleep(1500);
            Assert.Equal(offered, tray.Lines.Contains("balloon: A newer version is available"));
            tray.Send("click CheckUpdate_ToolStripMenuItem");
            tray.Send(offered ? "answer No" : "answer OK");
            Assert.Equal(offered ? "message: A newer version is available. Update now?" : "message: This is the newest version; no update is needed.", tray.WaitFor("message: "));
        }
    }

    [Fact]
    public void NoServerMeansNoUpdate()
    {
        // The default free port has no server, so the check fails, the program logs the error and
        // still reports the newest version.
        using (TrayProgram tray = Start())
        {
            tray.Send("click CheckUpdate_ToolStripMenuItem");
            tray.Send("answer OK");
            Assert.Equal("message: This is the newest version; no update is needed.", tray.WaitFor("message: "));
            WaitForLog(tray, "Check update with error");
        }
    }

    [Fact]
    public void LaunchersStartTheirProgramsAndReportAMissingOne()
    {
        // The server offers 0.12, so no update message gets in the way of the launcher clicks; it
        // also takes the report.
        using (UpdateServer server = new UpdateServer(0, 12))
        using (TrayProgram tray = Start(port: server.Port))
        {
            tray.Send("click HardwareUpdate_ToolStripMenuItem");
            Assert.EndsWith("/noloupdate/VALREVIO_UPDATE.exe", tray.WaitFor("started: ").Trim());
            // Taking the line count first makes WaitFor skip the "started:" line from the hardware
            // updater.
            int from = tray.Lines.Length;
            tray.Send("click DemoScene_toolStripMenuItem");
            Assert.EndsWith("/demoscene/VALREVIO_PC Self-test tool.exe", tray.WaitFor("started: ", from).Trim());

            // With the demo program deleted, the click must show a message, send a report starting
            // with the cs714 code to the server and write that code to the log.
            File.Delete(Path.Combine(tray.Folder, "demoscene/VALREVIO_PC Self-test tool.exe"));
            tray.Send("click DemoScene_toolStripMenuItem");
            tray.Send("answer OK");
            tray.WaitFor("message: ");
            Assert.StartsWith("report: cs714：", server.WaitFor("report: "));
            WaitForLog(tray, "cs714");
        }
    }

    [Fact]
    public void ExitSavesClosesAndEnds()
    {
        using (TrayProgram tray = Start())
        {
            // The config is deleted first, so its presence after exit shows that exit wrote it
            // again, here with riftcat_setting 0.
            File.Delete(tray.Home("obtavex/config.json"));
            tray.Send("click Exit_ToolStripMenuItem");
            // Exit must end the program within 10 seconds with code 0, after closing the device.
            Assert.True(tray.Process.WaitForExit(10000));
            Assert.Equal(0, tray.Process.ExitCode);
            Assert.Contains("device: closed", tray.Lines);
            Assert.Equal(0, (int)Config(tray)["riftcat_setting"]);
            WaitForLog(tray, "VALREVIO Soft:VALREVIO driver exit");
        }
    }

    [Fact]
    public void OpenVrPathsGainTheDriverOnce()
    {
        string folder = TrayProgram.NewFolder();
        string paths = Path.Combine(folder, "home/openvr/openvrpaths.vrpath");
        Directory.CreateDirectory(Path.GetDirectoryName(paths));
        File.WriteAllText(paths, "{\"config\":[\"/steam/config\"],\"external_drivers\":[\"/other/driver\"]}");
        // Two starts in the same folder must together add the driver folder only once, after the
        // entry that was already there, and keep the other keys.
        for (int start = 0; start < 2; start++)
        {
            using (Start(folder))
            {
            }
        }

        JObject written = JObject.Parse(File.ReadAllText(paths));
        Assert.Equal(new[] { "/other/driver", Path.Combine(folder, "driver") }, written["external_drivers"].Values<string>());
        Assert.Equal("/steam/config", (string)written["config"][0]);
    }
}
