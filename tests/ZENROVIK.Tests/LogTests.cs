using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    public class LogTests
    {
        /// <summary>
        /// J29/J24: Logger writes its log file into GlobalVariables.LOGFOLDERPATH, the folder the
        /// advanced settings window zips and mails. Logger spells the folder "logs" and
        /// GlobalVariables "Logs"; Windows paths ignore case, so the folders are compared that way.
        /// </summary>
        [Fact]
        public void LogException_WritesIntoTheSentLogFolder()
        {
            string marker = "log-test " + Guid.NewGuid();
            try
            {
                throw new InvalidOperationException(marker);
            }
            catch (Exception ex)
            {
                Logger.LogException("LOG TEST", ex);
            }

            string logFolder = GlobalVariables.LOGFOLDERPATH.Replace('\\', Path.DirectorySeparatorChar);
            string written = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "*.log", SearchOption.AllDirectories)
                .Single(f => File.ReadAllText(f).Contains("EXCEPTION: " + marker));
            Assert.Equal(logFolder, Path.GetDirectoryName(written), StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// J29: lines that several threads log at the same moment all reach the log file.
        /// </summary>
        [Fact]
        public void LogFunction_FromSeveralThreadsAtOnce_KeepsEveryLine()
        {
            string marker = "log-thread " + Guid.NewGuid();
            Parallel.For(0, 200, i => Logger.LogFunction(marker));

            string written = string.Concat(Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "*.log", SearchOption.AllDirectories)
                .Select(File.ReadAllText));
            Assert.Equal(200, Regex.Matches(written, Regex.Escape(marker)).Count);
        }
    }
}
