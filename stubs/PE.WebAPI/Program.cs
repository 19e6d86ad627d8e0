/*
 * Stand-in for the PE REST back end (the real service cannot be had). A small ASP.NET Core app:
 * every call is POST /api/{resource}/{action} with a JSON body and answers
 * {success, msg, data, count}. Each resource is a list of JSON records kept in memory, seeded from
 * data/seed.json. Save/Search/Get/Delete work on any resource; any other action is a method
 * {resource}_{action}(DataStore, JObject) of the partial class Actions (see Actions/).
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PE.WebAPI
{
    public static class Server
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>Builds the app; args may give --urls and --SeedFile like any setting.</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            var app = builder.Build();
            string seed = Path.Combine(AppContext.BaseDirectory, app.Configuration["SeedFile"] ?? "data/seed.json");
            var store = new DataStore(File.Exists(seed) ? File.ReadAllText(seed) : "{}");
            app.MapPost("/api/{resource}/{action}", async (string resource, string action, HttpRequest request) =>
            {
                string text = await new StreamReader(request.Body).ReadToEndAsync();
                JObject body = string.IsNullOrWhiteSpace(text) ? new JObject() : JToken.Parse(text) as JObject ?? new JObject { ["Items"] = JToken.Parse(text) };
                Result result;
                try
                {
                    lock (store) result = Dispatch(store, resource, action, body);
                }
                catch (Exception ex)
                {
                    result = Result.Fail(ex.Message);
                }
                return Results.Text(JsonConvert.SerializeObject(result), "application/json");
            });
            return app;
        }

        public static Result Dispatch(DataStore store, string resource, string action, JObject body)
        {
            var method = typeof(Actions).GetMethod(resource + "_" + action, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            if (method != null) return (Result)method.Invoke(null, new object[] { store, body });
            switch (action.ToLowerInvariant())
            {
                case "save": return Result.Ok(store.Save(resource, body["Items"] ?? body));
                case "search":
                    var list = store.Search(resource, body["Where"] as JObject, body["From"] as JObject, body["To"] as JObject);
                    return Result.Ok(list, list.Count);
                case "get":
                    var item = store.Get(resource, body["Id"]);
                    return item == null ? Result.Fail("未找到记录") : Result.Ok(item);
                case "delete":
                    int removed = store.Delete(resource, body["Id"]);
                    return removed == 0 ? Result.Fail("未找到记录") : Result.Ok(removed, removed);
                default: return Result.Fail($"未知操作 {resource}/{action}");
            }
        }
    }

    public class Result
    {
        public bool success { get; set; }
        public string msg { get; set; }
        public object data { get; set; }
        public int count { get; set; }

        public static Result Ok(object data, int count = 0, string msg = "操作成功") => new Result { success = true, msg = msg, data = data, count = count };
        public static Result Fail(string msg) => new Result { success = false, msg = msg };
    }

    /// <summary>Actions beyond Save/Search/Get/Delete, one static method {resource}_{action} each.</summary>
    public static partial class Actions
    {
    }
}
