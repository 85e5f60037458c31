/*
 * Runs the built setup program under Mono against a throwaway file-backed registry and checks
 * which installers it starts, and in what order, for a given set of installed-runtime entries.
 * Setup builds the registry folders, starts the program through Child and reads its "started:"
 * lines back; Expected builds the order the tests demand, with the USB driver for this OS first
 * and the DFU driver last.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// The setup program, run as built, with its own registry folder and the stand-in installers.
/// </summary>
public class SetupTests
{
    /// <summary>
    /// Path of the registry key, relative to the Mono registry folder, whose subkeys the setup
    /// program scans for installed runtimes.
    /// </summary>
    const string Dependencies = "LocalMachine/software/classes/installer/dependencies";

    static string UsbDriver
    {
        get
        {
            // Maps the OS version to the USB driver installer: 6.1 gives Win7, a minor of 2 or 3
            // gives Win8.1, anything else with major 6 or 10 gives Win10; any other major gives
            // null, meaning no USB driver is expected.
            Version version = Environment.OSVersion.Version;
            if (version.Major != 6 && version.Major != 10)
            {
                return null;
            }
            return version.Major == 6 && version.Minor == 1 ? @"\vs\Win7\x64\dpinst_amd64.exe" : version.Minor == 2 || version.Minor == 3 ? @"\vs\Win8.1\x64\dpinst_amd64.exe" : @"\vs\Win10\dpinst_amd64.exe";
        }
    }

    /// <summary>
    /// Runs the setup program on a registry whose Dependencies key holds a subkey for each display
    /// name (null: a subkey without one), or no such key at all; returns the installers it
    /// started, in order, and its exit code.
    /// </summary>
    static (string[] started, int exitCode) Setup(params string[] displayNames)
    {
        string registry = Path.Combine(Path.GetTempPath(), "registry-" + Guid.NewGuid().ToString("N"));
        // Setup(null) leaves displayNames null, so no key is made at all; Setup() makes only the
        // empty Dependencies key. With two names, i runs 0..2: the key itself, then entry1 and
        // entry2.
        for (int i = 0; displayNames != null && i <= displayNames.Length; i++)
        {
            string key = Path.Combine(registry, Dependencies, i == 0 ? "" : "entry" + i);
            Directory.CreateDirectory(key);
            if (i > 0 && displayNames[i - 1] != null)
            {
                // Mono's file-backed registry keeps a key's values in values.xml; a null name
                // leaves the subkey without a DisplayName value.
                File.WriteAllText(Path.Combine(key, "values.xml"), "<values><value name=\"DisplayName\" type=\"string\">" + displayNames[i - 1] + "</value></values>");
            }
        }
        string folder = Child.Repository("ConsoleApplication6/bin/Debug/net48/");
        ProcessStartInfo start = new ProcessStartInfo("mono", "ConsoleApplication6.exe") { WorkingDirectory = folder, RedirectStandardError = true };
        // MONO_REGISTRY_PATH points the setup program's registry at the fresh temp folder;
        // MONO_IOMAP=all lets its backslash paths resolve on this file system.
        start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry;
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (Child setup = new Child(start))
        {
            setup.Process.WaitForExit();
            // Each output line is expected to begin with "started: " plus the setup folder, which
            // is cut off to leave the installer path relative to that folder.
            return (setup.Lines.Select(line => line.Substring(("started: " + folder).Length).Trim()).ToArray(), setup.Process.ExitCode);
        }
    }

    static string[] Expected(params string[] runtimes)
    {
        // The USB driver is included only when UsbDriver is not null, and the DFU driver always
        // comes last.
        return new[] { UsbDriver }.Where(usb => usb != null).Concat(runtimes).Concat(new[] { @"\vs\Win\GD32 MCU Dfu Drivers.exe" }).ToArray();
    }

    [Fact]
    public void InstalledRuntimesAreSkipped()
    {
        // The 2013 x64 entry and the 2017 x64 entry (expected to count for 2015 x64) remove those
        // two runtimes, and the nameless entry is ignored, so only the x86 2013 runtime is left to
        // install.
        var (started, exitCode) = Setup("Microsoft Visual C++ 2013 Redistributable (x64) - 12.0", "Microsoft Visual C++ 2017 Redistributable (x64) - 14.16", null);

        Assert.Equal(Expected(@"\vs\vc_redist_x86_2013.exe"), started);
        Assert.Equal(0, exitCode);
    }

    [Fact]
    public void EmptyDependenciesStartEveryRuntimeInOrder()
    {
        Assert.Equal(Expected(@"\vs\vc_redist_x64_2013.exe", @"\vs\vc_redist_x64_2015.exe", @"\vs\vc_redist_x86_2013.exe"), Setup().started);
    }

    [Fact]
    public void EachRuntimeHasItsOwnEntry()
    {
        // Both calls together show that each runtime is matched against its own name: an x86 2013
        // entry does not satisfy x64 2013, and the reverse also holds.
        Assert.Equal(Expected(@"\vs\vc_redist_x64_2013.exe"), Setup("Microsoft Visual C++ 2015 Redistributable (x64) - 14.0", "Microsoft Visual C++ 2013 Redistributable (x86) - 12.0").started);
        Assert.Equal(Expected(@"\vs\vc_redist_x64_2015.exe", @"\vs\vc_redist_x86_2013.exe"), Setup("Microsoft Visual C++ 2013 Redistributable (x64) - 12.0").started);
    }

    [Fact]
    public void MissingDependenciesKeyFailsBeforeAnyRuntime()
    {
        // No Dependencies key at all: the USB driver is still started first, then the program
        // exits nonzero before any runtime.
        var (started, exitCode) = Setup(null);

        Assert.Equal(new[] { UsbDriver }.Where(usb => usb != null), started);
        Assert.NotEqual(0, exitCode);
    }
}
