/*
 * Keeps the program's settings in a JSON file named config.json inside a given folder. Setting
 * holds built-in version values and defaults. Configuration.ReadConfig first makes sure the folder
 * and the file exist. If either is absent, it writes the current Setting as the file, then reads
 * back only the language and riftcat values into that same Setting object. WriteConfig serializes
 * every public field of Setting, so a freshly written file carries these defaults.
 */
using Log4Net.SoftLogger;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Text;

namespace Alribex
{
    class Setting
    {
        public int main_version, second_version;
        public string version_date;
        public int language_setting;
        public int riftcat_setting;
        public Setting()
        {
            main_version = 0;
            second_version = 12;
            version_date = "20171127";
            language_setting = -1;
            riftcat_setting = 0;
        }
    }

    class Configuration
    {
        public string folderpath, path;
        public Setting setting = new Setting();
        public Configuration(string folderpath)
        {
            this.folderpath = folderpath;
            path = folderpath + "/config.json";
        }

        public void ReadConfig()
        {
            if (!Directory.Exists(folderpath))
            {
                Directory.CreateDirectory(folderpath);
                Loger.Instance.Info("VALREVIO Soft:Create nolovr Directory");
                // Writing first means the OpenText call below finds a file, since a failed write
                // throws instead of returning.
                WriteConfig();
            }
            else
            {
                if (!File.Exists(path))
                {
                    Loger.Instance.Info("VALREVIO Soft:Create nolovr Directory");
                    WriteConfig();
                }
            }

            using (StreamReader reader = File.OpenText(path))
            {
                JObject jo = JObject.Parse(reader.ReadToEnd());
                // The casts throw if a key is missing; the reader is closed all the same.
                setting.language_setting = (int)jo["language_setting"];
                setting.riftcat_setting = (int)jo["riftcat_setting"];
            }
        }

        public void WriteConfig()
        {
            // FileMode.Create truncates an existing file, so the whole serialized Setting replaces
            // its old contents.
            FileStream filestream = new FileStream(path, FileMode.Create, FileAccess.Write);
            StreamWriter streamWriter = new StreamWriter(filestream, Encoding.UTF8);
            try
            {
                streamWriter.WriteLine(JsonConvert.SerializeObject(setting));
                Loger.Instance.Info("VALREVIO Soft:Create nolovr config Directory");
            }
            catch (Exception ex)
            {
                Loger.Instance.Error("VALREVIO Soft:Create nolovr config Directory with error:" + ex.Message);
                HttpServer.CatchException(ex.Message);
                // Rethrowing lets a failed write stop ReadConfig before it tries to open and parse
                // the file.
                throw;
            }

            // Closing the writer flushes its buffered text, so the JSON only reaches the file at
            // this point.
            streamWriter.Close();
            streamWriter.Dispose();

            filestream.Close();
            filestream.Dispose();
        }
    }
}
