/*
 * Calls of the hospital system through the REST server (resource HIS): an action with a JSON
 * body, or a path with a query string whose pairs become the body. The answer's data is read as
 * the type asked for (null when the call failed); asking for JsonDataResult gives the whole answer.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.PEClient.PERes.HttpClinet
{
    public static class Http
    {
        private const string Resource = "HIS";
        private static readonly RestRepository<JObject> repository = new RestRepository<JObject>();

        public static async Task<T> PostAsync<T>(string action, object body)
        {
            JsonDataResult result = await repository.PostAsync(Resource, action, body);
            if (result is T whole)
                return whole;
            return result.Success ? result.DataAs<T>() : default;
        }

        public static Task<T> GetAsync<T>(string pathAndQuery)
        {
            string[] parts = pathAndQuery.Split('?', 2);
            var query = new JObject();
            if (parts.Length > 1)
            {
                foreach (string pair in parts[1].Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] keyValue = pair.Split('=', 2);
                    query[Uri.UnescapeDataString(keyValue[0])] = keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : string.Empty;
                }
            }
            return PostAsync<T>(parts[0], query);
        }
    }
}
