/*
 * Installs USB drivers and runtime prerequisites from a "vs" folder beside the executable. It
 * first runs a driver installer chosen by OS version, then scans the installer dependency registry
 * for Visual C++ runtime entries and launches the redistributable for each one not found, then
 * runs the DFU driver installer with elevation. Each process is waited on before the next starts,
 * so the installers run one at a time in this fixed order.
 */
using System;
using System.Diagnostics;

using Microsoft.Win32;

namespace ConsoleApplication6
{
    class Program
    {
        static void Main(string[] args)
        {
            // Installer paths are built from the application's own folder, so they do not depend
            // on the working directory.
            var path = AppDomain.CurrentDomain.BaseDirectory;

            try
            {
                // Only versions 6.x and 10.x get a USB driver. 6.1 takes the Win7 package, 6.2 and
                // 6.3 the Win8.1 one, and any other (6.0, 10.0) the Win10 one. app.manifest lets
                // Windows 8.1 and 10 report their own versions, not 6.2.
                if (Environment.OSVersion.Version.Major == 6 || Environment.OSVersion.Version.Major == 10)
                {
                    if (Environment.OSVersion.Version.Major == 6 && Environment.OSVersion.Version.Minor == 1)
                    {
                        Process.Start(path + "\\vs\\Win7\\x64\\dpinst_amd64.exe").WaitForExit();
                    }
                    else if (Environment.OSVersion.Version.Minor == 2 || Environment.OSVersion.Version.Minor == 3)
                    {
                        Process.Start(path + "\\vs\\Win8.1\\x64\\dpinst_amd64.exe").WaitForExit();
                    }
                    else
                    {
                        Process.Start(path + "\\vs\\Win10\\dpinst_amd64.exe").WaitForExit();
                    }
                }

                var is2013 = false;
                var is2015 = false;
                var isSAT32 = false;
                var is2013x86 = false;
                // If this key is missing, OpenSubKey returns null and the next line throws, which
                // the catch rethrows.
                var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Classes\Installer\Dependencies", true);
                var subkeys = key.GetSubKeyNames();
                foreach (var subkey in subkeys)
                {
                    var entry = key.OpenSubKey(subkey);
                    // The value is read before the subkey is closed; only entries with a
                    // DisplayName are checked.
                    var val = entry.GetValue("DisplayName");
                    entry.Close();
                    if (val != null)
                    {
                        // Matching is by substring, so a full name such as "Microsoft Visual C++
                        // 2013 Redistributable (x64) - 12.0" still sets the flag.
                        if (val.ToString().Contains(@"C++ 2013 Redistributable (x64)"))
                        {
                            is2013 = true;
                        }
                        // An installed 2017 x64 entry also sets is2015, so the 2015 installer is
                        // then skipped.
                        if (val.ToString().Contains(@"C++ 2015 Redistributable (x64)") ||
                            val.ToString().Contains(@"C++ 2017 Redistributable (x64)"))
                        {
                            is2015 = true;
                        }
                        if (val.ToString().Contains(@"C++ 2013 Redistributable (x86)"))
                        {
                            is2013x86 = true;
                        }
                    }
                }
                key.Close();

                // A flag still false means no matching entry was found, so that redistributable is
                // installed.
                if (!is2013)
                {
                    Process.Start(path + "\\vs\\vc_redist_x64_2013.exe").WaitForExit();
                }

                if (!is2015)
                {
                    Process.Start(path + "\\vs\\vc_redist_x64_2015.exe").WaitForExit();
                }

                if (!is2013x86)
                {
                    Process.Start(path + "\\vs\\vc_redist_x86_2013.exe").WaitForExit();
                }

                if (!isSAT32)
                {
                    // The "runas" verb asks Windows to start this installer elevated, which shows
                    // a UAC prompt.
                    Process.Start(new ProcessStartInfo() { FileName = path + "\\vs\\Win\\GD32 MCU Dfu Drivers.exe", Verb = "runas" }).WaitForExit();    
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
