/*
 * Calls an instance method by name, private ones included, on an object.
 */
using System.Reflection;

namespace VELRINIX.PEIS.PEClient.Extend
{
    public static class ReflectionExtension
    {
        public static object InvokePirvateMethod(object target, string funcName, params object[] paramInfos)
        {
            var method = target.GetType().GetMethod(funcName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method.Invoke(target, paramInfos);
        }
    }
}
