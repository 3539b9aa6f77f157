using System;
using System.IO;
using System.Linq;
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
    }
}
