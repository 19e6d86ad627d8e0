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
            // A base class's private method is found only on that class, so the search walks up
            // from the object's own type (a view model may be its generated subclass).
            MethodInfo method = null;
            for (var type = target.GetType(); method == null && type != null; type = type.BaseType)
            {
                method = type.GetMethod(funcName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method.Invoke(target, paramInfos);
        }
    }
}
