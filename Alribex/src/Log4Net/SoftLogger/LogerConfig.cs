/*
 * Configures log4net in code rather than from a config file: a single rolling file appender with a
 * fixed line pattern is built and attached to the repository of Loger's assembly, so everything
 * logged through that repository lands in one file.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using System.IO;
using System.Windows.Forms;

namespace Log4Net.SoftLogger
{
    public partial class Loger
    {
        /// <summary>
        /// Logs to log/Alribex.log beside the program, a new file each day.
        /// </summary>
        private void InitLog()
        {
            PatternLayout layout = new PatternLayout("%date [%thread] %-5level - %message%newline%exception");
            RollingFileAppender appender = new RollingFileAppender();
            appender.File = Path.Combine(Application.StartupPath, "log", "Alribex.log");
            appender.AppendToFile = true;
            // Date rolling keeps writing to the same path and moves the previous period's file
            // aside when the date changes; AppendToFile keeps earlier lines of the current day
            // across restarts.
            appender.RollingStyle = RollingFileAppender.RollingMode.Date;
            appender.Layout = layout;
            // The appender applies File, RollingStyle and the other properties only here, so this
            // call must come after all of them are set.
            appender.ActivateOptions();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Loger).Assembly), appender);
        }
    }
}
