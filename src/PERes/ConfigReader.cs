/* Reads one setting by name from the client's config file beside the program (null when absent). */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using VELRINIX.PEIS.ClientInfrastructure.SystemParams;

namespace VELRINIX.PEIS.PEClient.PERes
{
    public static class ConfigReader
    {
        public static string GetValue(string key)
        {
            string path = Path.Combine(AppContext.BaseDirectory, ProjectConfiguration.FileName);
            return File.Exists(path) ? (string)JObject.Parse(File.ReadAllText(path))[key] : null;
        }
    }
}
