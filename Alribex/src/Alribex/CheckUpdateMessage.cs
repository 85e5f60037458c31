/*
 * Turns an update-check reply into public fields by reading only the first element of a JSON
 * array.
 */
using Log4Net.SoftLogger;
using Newtonsoft.Json.Linq;

namespace Alribex
{
    class CheckUpdateMessage
    {
        public int main_version, second_version;
        public string version_data, updata_content, download_address;
        public CheckUpdateMessage(string message)
        {
            // An empty array throws here, and a missing or non-numeric version key makes its int
            // cast throw.
            JArray array = JArray.Parse(message);
            main_version = (int)array[0]["main_version"];
            second_version = (int)array[0]["second_version"];
            version_data = (string)array[0]["version_data"];
            updata_content = (string)array[0]["updata_content"];
            download_address = (string)array[0]["download_address"];
        }
    }
}
