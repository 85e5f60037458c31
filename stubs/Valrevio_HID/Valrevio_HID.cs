// Stand-in for the tracker device's SDK, which cannot be had here. The simulated tracker is a JSON
// file named by the environment variable VALREVIO_DEVICE, else device.json in the current folder.
// After SearchValrevioDevice the file is looked at every 200 ms: its appearance calls the connect
// callback, its removal the disconnect callback, a larger "home" the home callback. Queries answer
// from the file's current content; each command prints one line on standard output. The callbacks
// run on the thread that started the search, through its synchronization context.
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

public struct Vector3
{
    public float x, y, z;
}

public struct DeviceIDS
{
    public int deviceTypeID;
}

public struct DeviceVIDS
{
    public int hmdHardwareVId, stationHardwareVId, stationCtrPrimarySoftwareVId, stationSecondarySoftwareVId;
}

public enum ConnectDeviceType
{
    CONNECT_DEVICE_HMDANDCONTROLLER = 1,
    CONNECT_LEFTCONTROLLER = 2,
    CONNECT_RIGHTCONTROLLER = 3
}

public enum ValrevioControllerType
{
    LEFT_CONTROLLER,
    RIGHT_CONTROLLER,
    BASE_STATION
}

public enum EDoubleClickKeyType
{
    menu,
    press,
    grip,
    cancel
}

public enum EPlayModel
{
    FlatModel,
    SuspensionModel
}

public static class Valrevio_HID
{
    public delegate void FuncCallBack();

    public static DeviceVIDS ValrevioDeviceVID;
    static FuncCallBack disconnected, connected, homeSet;
    static volatile bool searching;
    static SynchronizationContext context;

    static string DevicePath => Environment.GetEnvironmentVariable("VALREVIO_DEVICE") ?? "device.json";

    /// <summary>
    /// A missing file, or one caught half written, reads as no content.
    /// </summary>
    static int Read(string key, int absent)
    {
        try
        {
            return (int?)JObject.Parse(File.ReadAllText(DevicePath))[key] ?? absent;
        }
        catch (Exception)
        {
            return absent;
        }
    }

    public static void DisConnectCallBack(FuncCallBack callBack) { disconnected = callBack; }

    public static void ConnectSuccessFunCallBack(FuncCallBack callBack) { connected = callBack; }

    public static void HomeSetting(FuncCallBack callBack) { homeSet = callBack; }

    public static void SearchValrevioDevice()
    {
        Console.WriteLine("device: search");
        searching = true;
        context = SynchronizationContext.Current ?? new SynchronizationContext();
        new Thread(Watch) { IsBackground = true }.Start();
    }

    static void Watch()
    {
        bool present = false;
        int home = 0;
        while (searching)
        {
            bool exists = File.Exists(DevicePath);
            int nowHome = Read("home", -1);
            if (exists && !present)
            {
                home = nowHome;
                Raise(connected);
            }
            else if (!exists && present)
            {
                Raise(disconnected);
            }
            else if (nowHome > home)
            {
                home = nowHome;
                Raise(homeSet);
            }
            present = exists;
            Thread.Sleep(200);
        }
    }

    static void Raise(FuncCallBack callBack)
    {
        if (callBack != null)
        {
            context.Post(state => callBack(), null);
        }
    }

    public static void CloseValrevioDevice()
    {
        searching = false;
        Console.WriteLine("device: closed");
    }

    public static DeviceIDS ValrevioDeviceTypeID()
    {
        return new DeviceIDS { deviceTypeID = Read("deviceTypeID", 0) };
    }

    public static int ValrevioDeviceBattery(int controller)
    {
        string[] keys = { "leftBattery", "rightBattery", "stationBattery" };
        return Read(keys[controller], 255);
    }

    public static void SetVID()
    {
        ValrevioDeviceVID.hmdHardwareVId = Read("hmdHardwareVId", 0);
        ValrevioDeviceVID.stationHardwareVId = Read("stationHardwareVId", 0);
        ValrevioDeviceVID.stationCtrPrimarySoftwareVId = Read("stationCtrPrimarySoftwareVId", 0);
        ValrevioDeviceVID.stationSecondarySoftwareVId = Read("stationSecondarySoftwareVId", 0);
    }

    public static void ResetVID()
    {
        ValrevioDeviceVID = new DeviceVIDS();
    }

    public static DeviceVIDS ValrevioDeviceVersionMessage()
    {
        return ValrevioDeviceVID;
    }

    public static void setHmdTrackingCenter(Vector3 center, string user)
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "device: tracking centre {0} {1} {2} {3}", center.x, center.y, center.z, user));
    }

    public static void SetTurnAroundKey(EDoubleClickKeyType key)
    {
        Console.WriteLine("device: turn-around key " + key);
    }

    public static void setTrackingMode(EPlayModel model)
    {
        Console.WriteLine("device: tracking mode " + model);
    }
}
