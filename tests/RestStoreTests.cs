/*
 * The store that every screen's records go through: save, search by criteria, get, delete.
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using Xunit;

namespace PEIS.Tests
{
    /// <summary>
    /// Joins the "server" collection, so these tests share the one ServerFixture that xUnit creates
    /// for it.
    /// </summary>
    [Collection("server")]
    public class RestStoreTests
    {
        public class ProbeRecordDTO
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public int Age { get; set; }
        }

        private readonly IRestRepository<ProbeRecordDTO> rest;

        /// <summary>
        /// The repository comes from the fixture's client service registration, which points at the
        /// running server.
        /// </summary>
        public RestStoreTests(ServerFixture server) => rest = server.Get<IRestRepository<ProbeRecordDTO>>();

        [Fact]
        public async Task SavedRecordsAreFoundByCriteriaAndRangeAndGoneAfterDelete()
        {
            // DataAs reads the stored record back from the save result, so saved carries the Id
            // used by later get and delete calls.
            var saved = (await rest.SaveAsync(new ProbeRecordDTO { Name = "张三", Age = 40 })).DataAs<ProbeRecordDTO>();
            await rest.SaveAsync(new ProbeRecordDTO { Name = "李四", Age = 25 });
            Assert.False(string.IsNullOrEmpty(saved.Id));

            Assert.Equal(new[] { "张三" }, (await rest.SearchAsync(new { Name = "张" })).ConvertAll(r => r.Name));
            // With an empty Name and an upper bound of Age 30, only 李四 (25) is expected; 张三 (40)
            // falls outside the range.
            Assert.Equal(new[] { "李四" }, (await rest.SearchAsync(new { Name = "" }, to: new { Age = 30 })).ConvertAll(r => r.Name));
            Assert.Empty(await rest.SearchAsync(new { Name = "王" }));

            saved.Age = 41;
            // The record already has an Id, so this save is expected to update it rather than add
            // a new one.
            await rest.SaveAsync(saved);
            Assert.Equal(41, (await rest.GetAsync(saved.Id)).Age);

            Assert.True((await rest.DeleteAsync(saved.Id)).Success);
            Assert.Null(await rest.GetAsync(saved.Id));
            // Deleting the same Id a second time is expected to fail.
            Assert.False((await rest.DeleteAsync(saved.Id)).Success);
        }

        [Fact]
        public async Task UnknownActionIsRefusedWithAMessage()
        {
            // The server doesn't know this action, and its failure message is expected to name it.
            var result = await rest.PostAsync("NoSuchAction", new { });
            Assert.False(result.Success);
            Assert.Contains("NoSuchAction", result.Message);
        }
    }
}
