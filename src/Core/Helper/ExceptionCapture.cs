/*
 * Records an exception that a screen caught, in the client's error log.
 */
using System;
using VELRINIX.PEIS.PEClient.Common;

namespace VELRINIX.PEIS.Core.Helper
{
    public static class ExceptionCapture
    {
        private static readonly ClientLog Log = new ClientLog("Error");

        public static void Capture(Exception ex) => Log.Error(ex.TargetSite?.DeclaringType?.FullName ?? "Client", ex);
    }
}
