/*
 * Runs an asynchronous action on each item of a sequence, one after another.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VELRINIX.PEIS.PEClient
{
    public static class TaskExtension
    {
        public static async Task ForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> action)
        {
            foreach (var item in source)
            {
                await action(item);
            }
        }
    }
}
