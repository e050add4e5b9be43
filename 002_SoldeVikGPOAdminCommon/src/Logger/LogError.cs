/*
 * The string overload does the writing under a shared lock, which serializes writers within the
 * process. The exception overload turns the exception into text and forwards it.
 */
using System;
using System.IO;
using SoldeVik.GPOAdmin.Common;

namespace SoldeVik.Logger
{
    /// <summary>
    /// Writes each message, with its time, to ErrorLog.txt in the program's data folder.
    /// </summary>
    public static class LogError
    {
        private static readonly object fileLock = new object();

        private static string LogFilePath
        {
            get { return AppConstants.tortatiaDirPath + "\\ErrorLog.txt"; }
        }

        public static void Publish(string message)
        {
            // All file work is inside this try, so a failure to log is dropped and never raises
            // into callers, which call this from their own catch blocks.
            try
            {
                lock (fileLock)
                {
                    // Creating the folder on every call lets the first entry succeed before the
                    // folder exists. It does nothing when the folder already exists.
                    Directory.CreateDirectory(AppConstants.tortatiaDirPath);
                    File.AppendAllText(LogFilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void Publish(Exception ex)
        {
            // A null exception still writes a line holding only the timestamp.
            Publish(ex == null ? "" : ex.ToString());
        }
    }
}
