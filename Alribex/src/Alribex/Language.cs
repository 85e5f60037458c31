using Newtonsoft.Json;
using System.IO;

namespace Alribex
{
    /// <summary>
    /// One language package: every menu text, read from a JSON file whose keys are the field names.
    /// </summary>
    class Language
    {
        string path;
#pragma warning disable CS0649 // ReadConfig fills the texts.
        public string ConnectStatus, RiftCat, hideModel, HorizontalMode, CeilingMode, Gear, CardBoard;
        public string UploadSoftName, LanguageChoose, Chinese, English, HelpAndSupport, CheckUpload, DemoScene, Exit;
        public string TurnAroundHotKey, MenuKey, TouchPadKey, GripKey, NullKey;
        public string Connect, NoConnect, BaseStation, Hmd, LeftController, RightController;
        public string Energy, Energy_Low, Energy_Medium, Energy_High;
        public string HomeSetting, PromptUpdate, PCNeedUpload, PCNeedNOUpload;
#pragma warning restore CS0649

        public Language(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// A missing file or malformed JSON throws; a key absent from the file leaves its text null.
        /// </summary>
        public void ReadConfig()
        {
            JsonConvert.PopulateObject(File.ReadAllText(path), this);
        }
    }
}
