/* Starts an outside program or opens a file with the program the system gives it. */
using System.Diagnostics;

namespace VELRINIX.PEIS.PEClient.PERes
{
    public static class FileHelper
    {
        public static void ProcessStart(string path) => Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
    }
}
