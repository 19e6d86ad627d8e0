/*
 * Client service of the physical-examination inquiry: the examinations registered between two
 * dates, each with its progress, which the server computes from the registrations and their
 * projects.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE.PhysicalExaminationInquiry;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.PhysicalExaminationInquiry
{
    /// <summary>体检查询</summary>
    public class PhysicalExaminationInquiryClientServices : ClientServicesBase<PhysicalExaminationInquiryDTO>
    {
        public PhysicalExaminationInquiryClientServices(IRestRepository<PhysicalExaminationInquiryDTO> repository) : base(repository)
        {
        }

        /// <summary>登记日期在两日之间（含）的体检；未设的日期（MinValue）不限</summary>
        public static async Task<ObservableCollection<PhysicalExaminationInquiryDTO>> GetPhysicalExaminationInquiryList(DateTime start, DateTime end)
        {
            var service = new PhysicalExaminationInquiryClientServices(NewRepository());
            var body = new { Start = start == DateTime.MinValue ? (DateTime?)null : start.Date, End = end == DateTime.MinValue ? (DateTime?)null : end.Date.AddDays(1) };
            return new ObservableCollection<PhysicalExaminationInquiryDTO>(await service.ListAsync<PhysicalExaminationInquiryDTO>("Query", body));
        }
    }
}
