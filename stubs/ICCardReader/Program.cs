/*
 * Stand-in for the IC-card reader device, which cannot be had here: the program that 读IC卡 on the
 * registration list starts (setting ReadICCodePath). It reads the card put on the reader through
 * the server stand-in's card-reader records (api/CardReader/Read, reader "IC" or the one given as
 * the first argument) at the ServerUrl of PEClient.config.json beside it, and shows the card in its
 * own window, since the client only starts it and reads nothing back.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace ICCardReader
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string config = Path.Combine(AppContext.BaseDirectory, "PEClient.config.json");
            string serverUrl = (File.Exists(config) ? (string)JsonNode.Parse(File.ReadAllText(config))?["ServerUrl"] : null) ?? "http://127.0.0.1:5080/";
            string body = new JsonObject { ["InstrumentCode"] = args.Length > 0 ? args[0] : "IC" }.ToJsonString();
            int exitCode = 1;
            try
            {
                using var client = new HttpClient();
                var response = await client.PostAsync(serverUrl.TrimEnd('/') + "/api/CardReader/Read", new StringContent(body, Encoding.UTF8, "application/json"));
                var answer = JsonNode.Parse(await response.Content.ReadAsStringAsync());
                if ((bool?)answer?["success"] == true)
                {
                    foreach (var field in answer["data"].AsObject())
                        Console.WriteLine($"{field.Key}: {field.Value}");
                    exitCode = 0;
                }
                else
                {
                    Console.WriteLine(answer?["msg"]);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("读卡失败：" + ex.Message);
            }
            if (!Console.IsInputRedirected)
            {
                Console.WriteLine("按回车键关闭");
                Console.ReadLine();
            }
            return exitCode;
        }
    }
}
