/*
 * Keeps a string cache with one file per key under AppData's cache directory. read returns "" when
 * the file is missing, and write logs any failure instead of throwing. saveVersion first deletes
 * every cache file whose path does not end in "_" plus the version, then writes the new entry.
 */
using System;
using System.IO;

namespace Talnevia.Utils
{
    class AppCaching
    {
        public static bool has(String key)
        {
            return File.Exists(AppData.getCacheDir(key));
        }

        public static String read(String key)
        {
            String dataDir = AppData.getCacheDir(key);

            try
            {
                // Only FileNotFoundException is caught here; other IO errors reach the caller.
                return File.ReadAllText(dataDir);
            }
            catch (FileNotFoundException e)
            {
                Logger.write("File Not Found while reading cache " + key);

                return "";
            }
        }

        public static void write(String key, String content)
        {
            String dataDir = AppData.getCacheDir(key);

            try
            {
                File.WriteAllText(dataDir, content);
            }
            catch (Exception e)
            {
                Logger.write("There is exception while writing cache " + key);
            }
        }

        public static void cleanOldVersionFiles(String currentVersion)
        {
            foreach (var file in Directory.GetFiles(AppData.getCacheDir()))
            {
                // With currentVersion "2.1", "…\cache\data_2.1" is kept and "…\cache\data_2.0" is
                // deleted.
                if (!file.EndsWith("_" + currentVersion))
                {
                    //Delete if file name not match with version.
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// The new entry is written after the cleanup, so if dataKey lacks the "_" + version suffix
        /// it survives only until the next cleanup.
        /// </summary>
        public static void saveVersion(String version, String dataKey, String content)
        {
            cleanOldVersionFiles(version);
            write(dataKey, content);
        }
    }
}
