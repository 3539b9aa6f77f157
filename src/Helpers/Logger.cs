/*
 * Appends timestamped lines to a per-day log file under the local application data folder and
 * echoes most of them to the console. Each public writer first calls GenerateLogFile so the folder
 * and file exist, then opens the file for append, writes, and closes it, all while holding
 * fileLock. Exceptions inside a write are caught and dropped, so a failed write loses the line and
 * the caller carries on. Log alone filters by the active account's level and writes nothing when
 * there is no account; LogFunction, LogEvent and LogException always write, and LogException
 * writes a multi-line block with no console copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace ZENROVIK.Helpers
{
    public class Logger
    {
        /// <summary>
        /// Path.Combine with a single argument returns it unchanged, so the folder is the local app
        /// data path plus a literal backslash-joined suffix.
        /// </summary>
        private static string filePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)) + "\\ZENROVIK\\logs";
        /// <summary>
        /// The date is read once, when the class is first used, so every entry from this process
        /// goes to that day's file, named in dd-MM-yyyy form.
        /// </summary>
        private static string file = "\\MLCBOYD_" + DateTime.Today.ToString("dd-MM-yyyy") + ".log";
        // The writers below take this lock in turn: while one thread holds the file open, another
        // thread's File.AppendText fails, and its line would be lost.
        private static readonly object fileLock = new object();

        /// <summary>
        /// Filters on the enum's numeric values: a message is written only when its level number is
        /// at least the number stored on the active account. The Off check comes first, so Off
        /// suppresses everything whatever its number.
        /// </summary>
        public static void Log(LogLevel Level, string UserMessage, string CallerClass = "", [CallerMemberName] string Function = "", [CallerLineNumber] int Line = 0)
        {
            if (App.ActiveAccount == null)
            {
                return;
            }

            if (App.ActiveAccount.LogLevel == (int)LogLevel.Off)
            {
                return;
            }

            if (Level >= (LogLevel)App.ActiveAccount.LogLevel)
            {
                // Called before the lock below is taken, and it takes the same lock itself, so a
                // log file deleted since the last write is recreated empty.
                GenerateLogFile();
                lock (fileLock)
                try
                {
                    StreamWriter Log = File.AppendText(filePath + file);

                    // Null or empty names get placeholders so each line keeps the layout "time
                    // level class:line:function:message".
                    if (CallerClass == null || CallerClass == string.Empty)
                        CallerClass = "CLASS";

                    if(Function == null || Function == string.Empty)
                        Function = "FUNCTION";

                    Log.WriteLine(DateTime.Now + " " + Level + " " + CallerClass + ":" + Line + ":" + Function + ":" + UserMessage);
                    // Disposing flushes the text and releases the file handle so the next writer
                    // can open the file again.
                    Log.Dispose();
                    Log = null;

                    System.Console.WriteLine(DateTime.Now + " " + Level + " " + CallerClass + ":" + Line + ":" + Function + ":" + UserMessage);
                }
                catch (Exception)
                {
                    // Do Nothing
                }
            }
        }
        public static void LogFunction(string UserMessage, string CallerClass = "", [CallerMemberName] string Function = "", [CallerLineNumber] int Line = 0)
        {
            GenerateLogFile();
            lock (fileLock)
            try
            {
                StreamWriter Log = File.AppendText(filePath + file);

                if (CallerClass == null || CallerClass == string.Empty)
                    CallerClass = "CLASS";

                if (Function == null || Function == string.Empty)
                    Function = "FUNCTION";

                Log.WriteLine(DateTime.Now + " INFO " + CallerClass + ":" + Line + ":" + Function + ":" + UserMessage);
                Log.Dispose();
                Log = null;

                System.Console.WriteLine(DateTime.Now + " INFO " + CallerClass + ":" + Line + ":" + Function + ":" + UserMessage);
            }
            catch(Exception)
            {
                // Do Nothing
            }
        }

        /// <summary>
        /// Writes "time INFO :line::message"; no class or function name appears in the line.
        /// </summary>
        public static void LogEvent(string UserMessage, [CallerMemberName] string Event = "", [CallerLineNumber] int Line = 0)
        {
            GenerateLogFile();
            lock (fileLock)
            try
            {
                StreamWriter Log = File.AppendText(filePath + file);
                Log.WriteLine(DateTime.Now + " INFO :" + Line + "::" + UserMessage);
                Log.Dispose();
                Log = null;

                System.Console.WriteLine(DateTime.Now + " INFO :" + Line + "::" + UserMessage);
            }
            catch (Exception)
            {
                // Do Nothing
            }
        }

        /// <summary>
        /// ex may be null: each exception field is read through null checks or ?., so a null ex
        /// writes the labels with empty values.
        /// </summary>
        public static void LogException(string UserMessage, Exception ex, [CallerMemberName] string Function = "", [CallerLineNumber] int Line = 0)
        {
            GenerateLogFile();
            lock (fileLock)
            try
            {
                StreamWriter Log = File.AppendText(filePath + file);
                Log.WriteLine("-----------------------ERROR-LOG------------------------");
                Log.WriteLine("DATE-TIME: " + DateTime.Now);
                Log.WriteLine("MESSAGE: " + UserMessage);
                Log.WriteLine("FUNCTION: " + Function);
                Log.WriteLine("LINE: " + Line);
                Log.WriteLine("EXCEPTION: " + ex?.Message);
                Log.WriteLine("EX-TRACE: " + ex?.StackTrace);
                Log.WriteLine("EX-INNER: " + ((ex != null && ex.InnerException != null) ? ex.InnerException.Message : ""));
                Log.WriteLine("EX-SOURCE: " + ex?.Source);
                Log.WriteLine("EX-TARGET: " + ex?.TargetSite?.Name);
                // Frame 0 of a StackTrace built from the exception is the frame that threw;
                // GetFileLineNumber gives 0 when no line information is available.
                Log.WriteLine("EX-LINE: " + (ex != null ? Convert.ToString(new StackTrace(ex, true).GetFrame(0)?.GetFileLineNumber()) : string.Empty));
                Log.WriteLine("--------------------------------------------------------");
                Log.Dispose();
            }
            catch (Exception)
            {
                    // Do Nothing
            }
        }

        /// <summary>
        /// File.Create returns an open stream, which is closed at once so the later File.AppendText
        /// can open the file.
        /// </summary>
        private static void GenerateLogFile()
        {
            lock (fileLock)
            try
            {
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                if (!File.Exists(filePath + file))
                {
                    FileStream objFilestream = File.Create(filePath + file);
                    objFilestream.Close();
                    objFilestream.Dispose();
                }
            }
            catch (Exception)
            {
                // Do Nothing
            }
        }
    }
}
