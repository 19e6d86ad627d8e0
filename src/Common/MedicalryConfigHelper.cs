/*
 * Paths of the client program: AppPath is the folder the program runs from.
 */
using System;

namespace VELRINIX.PEIS.PEClient.Common
{
    public static class MedicalryConfigHelper
    {
        public static string AppPath => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
    }
}
