/*
 * Process-wide values of the client kept in memory: the global entity (cached lists as JSON text
 * by key, e.g. "UnitCodeList") and the session values (e.g. the platform id). A key never stored
 * reads as null, so callers fall back to the server.
 */
using System.Collections.Concurrent;

namespace VELRINIX.Infrastructure.Common.Util
{
    public class ApplicationExtension
    {
        private static readonly ApplicationExtension single = new ApplicationExtension();
        private readonly EntityGlobal entityGlobal = new EntityGlobal();

        public static ApplicationExtension GetSingle() => single;

        public EntityGlobal GetEntityGlobal() => entityGlobal;
    }

    /// <summary>全局实体：按键存放的文本</summary>
    public class EntityGlobal
    {
        internal ConcurrentDictionary<string, string> Values { get; } = new ConcurrentDictionary<string, string>();

        public string GetString(string key) => key != null && Values.TryGetValue(key, out var value) ? value : null;
    }

    /// <summary>会话值</summary>
    public static class ApplicationService
    {
        internal static ConcurrentDictionary<string, object> Sessions { get; } = new ConcurrentDictionary<string, object>();

        public static object GetSession(string key) => key != null && Sessions.TryGetValue(key, out var value) ? value : null;
    }

    /// <summary>会话键</summary>
    public static class SessionExtend
    {
        public const string PlatformID = "PlatformID";
    }
}
