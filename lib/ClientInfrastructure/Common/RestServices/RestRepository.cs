/*
 * Generic access to the REST server for one kind of record T. Every call is a POST of JSON to
 * {ServerUrl}api/{resource}/{action} and answers a JsonDataResult. The resource is T's name less a
 * trailing "DTO"/"Dto" (RegisterInfoDTO -> RegisterInfo), so each record kind has its own store on
 * the server. Save, Search, Get and Delete are the store's own actions; Post reaches any other
 * action (a login, a merge, a hospital-system call).
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.SystemParams;

namespace VELRINIX.PEIS.ClientInfrastructure.Common.RestServices
{
    public interface IRestRepository<T> where T : class
    {
        string Resource { get; }

        Task<JsonDataResult> PostAsync(string action, object body);

        /// <summary>Posts to another resource than T's own.</summary>
        Task<JsonDataResult> PostAsync(string resource, string action, object body);

        /// <summary>新增或修改：记录没有 Id 时服务端分配</summary>
        Task<JsonDataResult> SaveAsync(object record);

        /// <summary>
        /// 查询：each criteria property with a value must match (text contains, others equal);
        /// <paramref name="from"/>/<paramref name="to"/> bound properties by range.
        /// </summary>
        Task<List<T>> SearchAsync(object criteria, object from = null, object to = null);

        Task<T> GetAsync(object id);

        Task<JsonDataResult> DeleteAsync(object id);
    }

    public class RestRepository<T> : IRestRepository<T> where T : class
    {
        private static readonly HttpClient client = new HttpClient();

        public string Resource { get; } = ResourceOf(typeof(T));

        public static string ResourceOf(Type type)
        {
            string name = type.Name;
            return name.EndsWith("DTO", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 3) : name;
        }

        public Task<JsonDataResult> PostAsync(string action, object body) => PostAsync(Resource, action, body);

        public async Task<JsonDataResult> PostAsync(string resource, string action, object body)
        {
            string url = ProjectConfiguration.Instance.ServerUrl.TrimEnd('/') + "/api/" + resource + "/" + action;
            var content = new StringContent(JsonConvert.SerializeObject(body ?? new object()), Encoding.UTF8, "application/json");
            using (var response = await client.PostAsync(url, content))
            {
                string text = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<JsonDataResult>(text);
                if (result == null || !response.IsSuccessStatusCode && result.msg == null)
                {
                    return new JsonDataResult { success = false, msg = $"{(int)response.StatusCode} {response.ReasonPhrase}" };
                }
                return result;
            }
        }

        public Task<JsonDataResult> SaveAsync(object record) => PostAsync("Save", record);

        public async Task<List<T>> SearchAsync(object criteria, object from = null, object to = null)
        {
            var result = await PostAsync("Search", new { Where = criteria, From = from, To = to });
            return result.success ? result.DataAs<List<T>>() ?? new List<T>() : new List<T>();
        }

        public async Task<T> GetAsync(object id)
        {
            var result = await PostAsync("Get", new { Id = id });
            return result.success ? result.DataAs<T>() : null;
        }

        public Task<JsonDataResult> DeleteAsync(object id) => PostAsync("Delete", new { Id = id });
    }
}
