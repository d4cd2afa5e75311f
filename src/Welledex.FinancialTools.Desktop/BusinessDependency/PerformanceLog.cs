using System;
using System.IO;
using Welledex.FinancialTools.BusinessPerformance.Interfaces;

namespace Welledex.FinancialTools.Desktop.BusinessDependency
{
    public class PerformanceLog : IPerformanceLog
    {
        /// <summary>
        /// Static, so every instance in this process shares one file lock.
        /// </summary>
        private static readonly object Gate = new object();

        public void SaveLogInfo(string message) => Write("INFO", message);

        public void SaveLogWarn(string message) => Write("WARN", message);

        public void SaveLogError(string message) => Write("ERROR", message);

        public void SaveLogError(Exception exception, string message) => Write("ERROR", $"{message} {exception}");

        private static void Write(string level, string message)
        {
            // Local time; the file date is read separately, so a line stamped just before midnight
            // can land in the next day's file.
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}";
            Console.WriteLine(line);
            // The console line is already written; IO and access errors on the file are then
            // dropped, so these never reach the caller.
            try
            {
                var folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
                Directory.CreateDirectory(folder);
                lock (Gate)
                    File.AppendAllText(Path.Combine(folder, $"desktop-{DateTime.Now:yyyy-MM-dd}.log"), line + Environment.NewLine);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }

    public class PerformanceTaskManager : IPerformanceTaskManager
    {
    }
}
