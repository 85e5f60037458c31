using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Windows.Forms;

namespace Alribex
{
    /// <summary>
    /// SteamVR's openvrpaths.vrpath: the program's driver folder is added to its external_drivers
    /// once, and every other key is written back as it was.
    /// </summary>
    class OpenVRPath
    {
        string path;

        public OpenVRPath(string path)
        {
            this.path = path;
        }

        public void ReadConfig()
        {
            string driverPath = Path.Combine(Application.StartupPath, "driver");
            JObject jo = JObject.Parse(File.ReadAllText(path));
            JArray drivers = jo["external_drivers"] as JArray;
            if (drivers == null)
            {
                drivers = new JArray();
                jo["external_drivers"] = drivers;
            }

            foreach (JToken driver in drivers)
            {
                if ((string)driver == driverPath)
                {
                    return;
                }
            }

            drivers.Add(driverPath);
            File.WriteAllText(path, jo.ToString(Formatting.Indented));
        }
    }
}
