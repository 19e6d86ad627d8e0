/*
 * The client's settings, read from PEClient.config.json beside the program: the REST server's
 * address and the project name. A missing file leaves the defaults (the server stand-in on this
 * machine).
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace VELRINIX.PEIS.ClientInfrastructure.SystemParams
{
    public class ProjectConfiguration
    {
        public const string FileName = "PEClient.config.json";

        private static readonly Lazy<ProjectConfiguration> instance = new Lazy<ProjectConfiguration>(Load);

        public static ProjectConfiguration Instance => instance.Value;

        /// <summary>REST 服务地址</summary>
        public string ServerUrl { get; set; } = "http://127.0.0.1:5080/";

        /// <summary>项目名称</summary>
        public string ProjectName { get; set; } = "PEIS";

        private static ProjectConfiguration Load()
        {
            string path = Path.Combine(AppContext.BaseDirectory, FileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<ProjectConfiguration>(File.ReadAllText(path)) : new ProjectConfiguration();
        }
    }
}
