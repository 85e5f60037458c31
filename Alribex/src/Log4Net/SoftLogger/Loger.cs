/*
 * Wraps log4net behind one shared instance whose constructor calls InitLog when the static field
 * is initialised. Each logging method asks log4net for a logger on every call. The logger is named
 * by the empty string or, when an object is passed, by that object's runtime type. The message, or
 * the exception, is then forwarded at the matching level.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository;
using System;
using System.Windows.Forms;

namespace Log4Net.SoftLogger
{
    public partial class Loger
    {
        static Loger instance = new Loger();
        private Loger() { InitLog(); }

        static readonly object padlock = new object();

        public static Loger Instance
        {
            get
            {
                // The static initialiser already sets instance, so the locked path runs only if
                // the field is null here; the second check inside the lock keeps two threads from
                // both creating one.
                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new Loger();
                        }
                    }
                }

                return instance;
            }
        }

        public  void Info( string message)
        {
            log4net.ILog log = LogManager.GetLogger(String.Empty);

            log.Info( message);
        }

        public  void Debug( string message)
        {
            log4net.ILog log = LogManager.GetLogger(String.Empty);
            log.Debug( message);
        }

        public  void Warn( string message)
        {
            log4net.ILog log = LogManager.GetLogger(String.Empty);
            log.Warn(message);
        }
            

        public  void Error( Exception ex)
        {
            log4net.ILog log = log4net.LogManager.GetLogger(String.Empty);
            log.Error(String.Empty, ex);
        }

        public  void Error( string errorMessage)
        {
            log4net.ILog log = log4net.LogManager.GetLogger(String.Empty);
            log.Error(errorMessage);
        }

        public  void Error( Object  obj, Exception ex)
        {
            // A null obj makes GetType throw here; Fatal below handles null by falling back to the
            // unnamed logger.
            log4net.ILog log = log4net.LogManager.GetLogger(obj.GetType());
            log.Error(obj.ToString(), ex);
        }
 
        public  void Fatal(Object obj, Exception ex)
        {
            if (obj == null)
            {
                log4net.ILog log = log4net.LogManager.GetLogger(String.Empty);
                log.Fatal(String.Empty, ex);
            }
            else
            {
                log4net.ILog log = log4net.LogManager.GetLogger(obj.GetType());
                log.Fatal(obj.ToString(), ex);
            }
        }
    }
}
