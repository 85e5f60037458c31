// Stand-in for the Windows programs that the two programs start (driver and runtime installers,
// firmware updater, self-test tool, AutoUpload.exe): it prints which program was started, with its
// arguments, and exits 0. The build copies it under each of their names.
using System;
using System.Reflection;

class Installer
{
    static void Main(string[] args)
    {
        Console.WriteLine("started: " + Assembly.GetEntryAssembly().Location + " " + string.Join(" ", args));
    }
}
