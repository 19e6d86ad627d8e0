/*
 * Shared base of the client services: the REST repository of one record kind, a shared instance
 * for the services' static members, and client-side filtering by a predicate for the callers that
 * pass one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices
{
    public abstract class ClientServicesBase<T> where T : class
    {
        protected ClientServicesBase(IRestRepository<T> repository)
        {
            Repository = repository;
        }

        protected IRestRepository<T> Repository { get; }

        /// <summary>A new repository for the static members, which have no injected one.</summary>
        protected static IRestRepository<T> NewRepository() => new RestRepository<T>();

        /// <summary>The records matching the criteria (server) and the predicate (here).</summary>
        protected async Task<List<T>> WhereAsync(Func<T, bool> predicate, object criteria = null) =>
            (await Repository.SearchAsync(criteria)).Where(predicate).ToList();

        /// <summary>
        /// The fields of a criteria record that are set (not null, empty or their type's default),
        /// so that a search form record filters only by what was filled in.
        /// </summary>
        public static JObject SetFields(object record)
        {
            var fields = record == null ? new JObject() : JObject.FromObject(record);
            foreach (var field in fields.Properties().ToList())
            {
                var value = (field.Value as JValue)?.Value;
                if (value == null || (value is string text ? text.Length == 0 : value.GetType().IsValueType && value.Equals(Activator.CreateInstance(value.GetType()))))
                {
                    field.Remove();
                }
            }
            return fields;
        }

        /// <summary>Posts an action and reads its data as a list (empty on failure).</summary>
        protected Task<List<TItem>> ListAsync<TItem>(string action, object body) => ListAsync<TItem>(Repository.Resource, action, body);

        /// <summary>Posts an action of another resource and reads its data as a list.</summary>
        protected async Task<List<TItem>> ListAsync<TItem>(string resource, string action, object body)
        {
            var result = await Repository.PostAsync(resource, action, body);
            return result.success ? result.DataAs<List<TItem>>() ?? new List<TItem>() : new List<TItem>();
        }
    }
}
