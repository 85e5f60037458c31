using Log4Net.SoftLogger;
using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Threading;

namespace Alribex
{
    /// <summary>
    /// The update and report server, at the addresses in App.config's appSettings.
    /// </summary>
    static class HttpServer
    {
        /// <summary>
        /// The server's newest version; 0.0 until its answer has arrived.
        /// </summary>
        public static int pcMainVersion, pcSecondVersion;

        /// <summary>
        /// Asks for the newest version on a thread of its own, then raises AlriBex_Update_Events
        /// through the synchronization context of the caller, the UI thread. A failure is only
        /// logged.
        /// </summary>
        public static void UploadSoftWare()
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            Thread thread = new Thread(() =>
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        client.Encoding = Encoding.UTF8;
                        CheckUpdateMessage message = new CheckUpdateMessage(client.DownloadString(ConfigurationManager.AppSettings["UpdateAddress"]));
                        pcMainVersion = message.main_version;
                        pcSecondVersion = message.second_version;
                    }
                    context.Post(state => ValrevioEvent.EventDispatch(VALREVIOEventType.AlriBex_Update_Events), null);
                }
                catch (Exception ex)
                {
                    Loger.Instance.Error("VALREVIO Soft:Check update with error:" + ex.Message);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Logs a caught error and reports it to the server. It runs inside catch blocks, so a
        /// failure to send is logged and never thrown.
        /// </summary>
        public static void CatchException(string message)
        {
            Loger.Instance.Error("VALREVIO Soft:" + message);
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.UploadString(ConfigurationManager.AppSettings["ReportAddress"], message);
                }
            }
            catch (Exception ex)
            {
                Loger.Instance.Error("VALREVIO Soft:Report error with error:" + ex.Message);
            }
        }
    }
}
