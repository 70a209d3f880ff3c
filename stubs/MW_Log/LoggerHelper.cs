// Stand-in for the maker's logging library (which cannot be had): hands on to log4net,
// configured from the program's App.config section "log4net".
using System;
using log4net;

namespace MW_Log
{
    public static class LoggerHelper
    {
        static LoggerHelper()
        {
            log4net.Config.XmlConfigurator.Configure();
        }

        public static void Info(string type, string msg, Exception ex)
        {
            LogManager.GetLogger(type ?? "").Info(msg, ex);
        }
    }
}
