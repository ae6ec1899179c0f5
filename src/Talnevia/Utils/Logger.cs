using System;
using System.IO;

namespace Talnevia.Utils
{
    class Logger
    {
        public static void write(String message)
        {
            try
            {
                string log = DateTime.Now.ToString("dd/MM/yy HH:mm:ss") + " => " + message + Environment.NewLine;

                File.AppendAllText(AppData.getLogFileDir(), log);
            }
            catch (Exception e)
            {
                //There is a nested error, we don't need to show to user
            }
        }
    }
}
