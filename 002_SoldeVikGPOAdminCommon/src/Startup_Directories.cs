/*
 * Creates local folders when they are missing and stores one report path in a report.txt file
 * under AppConstants.tortatiaDirPath. saveReportPath and getReportPath work as a pair, and both
 * act only when that directory already exists. When the directory or file is absent, or the read
 * fails, getReportPath returns an empty string.
 */
using System;
using System.IO;

namespace SoldeVik.GPOAdmin.Common
{
    public class Startup_Directories
    {

        /// <summary>
        /// Creating the folder only when it is missing makes repeated startup calls harmless.
        /// </summary>
        public static void checkLocalDirectory()
        {
            if (!Directory.Exists(AppConstants.localPath))
            {
                Directory.CreateDirectory(AppConstants.localPath);
            }
        }
        public static void checkAPPSettingsFileExists()
        {
            if (!File.Exists(AppConstants.localPath))
            {
                Directory.CreateDirectory(AppConstants.localPath);
            }
        }
        /// <summary>
        /// To create report path folder to localhost
        /// </summary>
        /// <param name="Path">report path</param>
        public static void FolderCheck(string Path)
        {
            // CreateDirectory also creates any missing parent folders along Path.
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }
        }
        /// <summary>
        /// saving current report path to local text file
        /// </summary>
        /// <returns>error message</returns>
        public static string saveReportPath(string strReportPath)
        {
            string strErrMsg = string.Empty;
            try
            {
                // The folder is not created here, so nothing is written until something else has
                // made it.
                if (Directory.Exists(AppConstants.tortatiaDirPath))
                {
                    File.WriteAllText(AppConstants.tortatiaDirPath + @"\report.txt", strReportPath);
                }
            }
            catch (Exception)
            {
            }
            return strErrMsg;
        }
        /// <summary>
        /// Geting report files path
        /// </summary>
        public static string getReportPath()
        {
            string strReportPath = string.Empty;
            try
            {
                // Read failures are caught and leave strReportPath empty, so callers see the same
                // result as when no path was saved.
                if (Directory.Exists(AppConstants.tortatiaDirPath))
                {
                    strReportPath = File.ReadAllText(AppConstants.tortatiaDirPath + @"\report.txt");
                }
            }
            catch (Exception)
            {
            }
            return strReportPath;
        }
    }
}
