/*
 * Provides two kinds of lookup. The configuration getters read appSettings through
 * ConfigurationManager and return null when a key is absent. The path builders join folder names
 * with backslashes beneath the roaming ApplicationData folder plus "\Talnevia". No method creates
 * directories or checks that they exist.
 */
using System;
using System.Configuration;

namespace Talnevia.Utils
{
    class AppData
    {
        public static String getBaseUrl()
        {
            return ConfigurationManager.AppSettings["baseUrl"];
        }

        public static String getCode()
        {
            return ConfigurationManager.AppSettings["code"];
        }

        public static String getEnvironment()
        {
            return ConfigurationManager.AppSettings["environment"];
        }

        public static String getAddinVersion()
        {
            return ConfigurationManager.AppSettings["version"];
        }

        /// <summary>
        /// Returns the raw setting string, not a bool; callers must parse or compare it themselves.
        /// </summary>
        public static String isLogEnable()
        {
            return ConfigurationManager.AppSettings["enableLog"];
        }

        public static String getAppDataDir()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Talnevia";
        }

        public static String getAppDataDir(String specialDir)
        {
            return getAppDataDir() + "\\" + specialDir;
        }

        public static String getLogFileDir()
        {
            return getAppDataDir() + "\\log.txt";
        }

        public static String getCacheDir()
        {
            return getAppDataDir() + "\\cache";
        }

        /// <summary>
        /// Appends the key as a file name with no escaping: getCacheDir("data_2.1") gives the
        /// ApplicationData folder followed by "\Talnevia\cache\data_2.1".
        /// </summary>
        public static String getCacheDir(String specialFile)
        {
            return getCacheDir() + "\\" + specialFile;
        }

        public static String getJStorageDir()
        {
            return getAppDataDir() + "\\userdata.json";
        }
        public static String getBrowserDataDir()
        {
            return getAppDataDir() + "\\browser-data";
        }

        /// <summary>
        /// The popup folder is a subfolder of getBrowserDataDir's path.
        /// </summary>
        public static String getBrowserPopupDataDir()
        {
            return getAppDataDir() + "\\browser-data\\popup";
        }

    }
}
