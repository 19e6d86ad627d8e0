/*
 * The answer form that the REST server and the client services share: a success flag, a message
 * and the data. The lower-case names are the ones the JSON carries; the upper-case ones are what
 * most callers read, so both stand for the same values.
 */
using Newtonsoft.Json;

namespace VELRINIX.Infrastructure.Common.DataResult
{
    public class JsonDataResult
    {
        public bool success { get; set; }

        public string msg { get; set; }

        public object data { get; set; }

        /// <summary>件数（列表的总条数）</summary>
        public int count { get; set; }

        [JsonIgnore]
        public bool Success { get => success; set => success = value; }

        [JsonIgnore]
        public string Message { get => msg; set => msg = value; }

        [JsonIgnore]
        public object Data { get => data; set => data = value; }

        /// <summary>把 data 转成调用方要的类型</summary>
        public T DataAs<T>() => data == null ? default : JSONHelper.DeserializeObject<T>(JSONHelper.SerializeObject(data));
    }

    public static class JSONHelper
    {
        public static string SerializeObject(object value) => JsonConvert.SerializeObject(value);

        public static T DeserializeObject<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonConvert.DeserializeObject<T>(json);
    }
}
