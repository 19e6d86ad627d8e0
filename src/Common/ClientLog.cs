/*
 * The client's log: appends one timestamped line per entry to logs/{kind}-{date}.log beside the
 * program (Info for operations, Error with the exception for failures).
 */
using System;
using System.IO;

namespace VELRINIX.PEIS.PEClient.Common
{
    public class ClientLog
    {
        private static readonly object gate = new object();
        private readonly string kind;

        public ClientLog(string kind)
        {
            this.kind = kind;
        }

        public void Info(string message) => Write("INFO", message);

        public void Error(string source, Exception ex) => Write("ERROR", $"{source}: {ex}");

        private void Write(string level, string text)
        {
            var dir = Path.Combine(MedicalryConfigHelper.AppPath, "logs");
            lock (gate)
            {
                Directory.CreateDirectory(dir);
                File.AppendAllText(Path.Combine(dir, $"{kind}-{DateTime.Now:yyyyMMdd}.log"),
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {text}{Environment.NewLine}");
            }
        }
    }
}
