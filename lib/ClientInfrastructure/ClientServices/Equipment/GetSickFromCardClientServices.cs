/*
 * Client service of the card reader: reads the person's identity card on a reader. The reader
 * device is stood in for by the server's CardReader records (the card last put on each reader).
 */
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Equipment
{
    /// <summary>读卡</summary>
    public class GetSickFromCardClientServices : ClientServicesBase<GetSickFromCardResponse>
    {
        public GetSickFromCardClientServices(IRestRepository<GetSickFromCardResponse> repository) : base(repository)
        {
        }

        /// <summary>读某读卡器（InstrumentCode）上的卡；无卡时为 null</summary>
        public async Task<GetSickFromCardResponse> GetSickFromCardAsync(GetSickFromCardRequest request)
        {
            var result = await Repository.PostAsync("CardReader", "Read", request);
            return result.success ? result.DataAs<GetSickFromCardResponse>() : null;
        }
    }

    /// <summary>读卡请求</summary>
    public class GetSickFromCardRequest
    {
        /// <summary>读卡器（如身份证读卡器 "Id"）</summary>
        public string InstrumentCode { get; set; }
    }

    /// <summary>卡上的人员信息</summary>
    public class GetSickFromCardResponse
    {
        /// <summary>身份证号</summary>
        public string PID { get; set; }

        public string Name { get; set; }

        public string Sex { get; set; }
    }
}
