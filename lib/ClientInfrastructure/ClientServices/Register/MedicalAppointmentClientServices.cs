/*
 * Client service of the examination appointments (bookings): a search by the fields of
 * MedicalAppointmentSearchOption that are set, and a date range on the chosen date field; and the
 * save of a list of bookings.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register
{
    /// <summary>体检预约</summary>
    public class MedicalAppointmentClientServices : ClientServicesBase<MedicalAppointmentDTO>
    {
        public MedicalAppointmentClientServices(IRestRepository<MedicalAppointmentDTO> repository) : base(repository)
        {
        }

        /// <summary>按条件查预约；未设置的条件不参与</summary>
        public Task<List<MedicalAppointmentDTO>> GetListAsync(MedicalAppointmentSearchOption option)
        {
            // A null option is replaced by an empty one, so every criterion is unset; under the
            // repository's Search contract, properties without a value do not restrict the result.
            option ??= new MedicalAppointmentSearchOption();
            // Keys are the server's field names. Every key is sent even when its value is null,
            // and under the Search contract text values match by containing and the others by
            // equality.
            var where = new Dictionary<string, object>
            {
                ["Name"] = option.Name,
                ["TelePhone"] = option.TelePhone,
                ["IDCard"] = option.IDCard,
                ["Sex"] = option.Sex,
                ["PlatformID"] = option.PlatformID,
                ["DepartmentsCode"] = option.DepartmentsCode,
                ["PEUnitNumber"] = option.PEUnitNumber,
                ["IndividualOrUnit"] = option.IndividualOrUnit,
                ["IsRegister"] = option.IsRegister,
            };
            // A blank or empty SearchDate falls back to AppointmentDate; otherwise the caller's
            // field name is used as given.
            string dateField = string.IsNullOrWhiteSpace(option.SearchDate) ? "AppointmentDate" : option.SearchDate;
            // The same field name keys both the From and the To dictionary, giving a range on that
            // one field. For example, with SearchDate blank, From is AppointmentDate = StartDate
            // and To is AppointmentDate = EndDate.
            return Repository.SearchAsync(where, new Dictionary<string, object> { [dateField] = option.StartDate }, new Dictionary<string, object> { [dateField] = option.EndDate });
        }

        /// <summary>保存预约（新预约由服务端给 Id）</summary>
        public Task<JsonDataResult> SaveAsync(List<MedicalAppointmentDTO> appointments) => Repository.SaveAsync(appointments);
    }

    /// <summary>预约查询条件</summary>
    public class MedicalAppointmentSearchOption
    {
        public string Name { get; set; }

        public string TelePhone { get; set; }

        public string IDCard { get; set; }

        public string Sex { get; set; }

        public string PlatformID { get; set; }

        public string DepartmentsCode { get; set; }

        /// <summary>单位编号</summary>
        public string PEUnitNumber { get; set; }

        /// <summary>个人或单位预约（"Unit"）</summary>
        public string IndividualOrUnit { get; set; }

        /// <summary>
        /// Nullable, so leaving it unset sends null and does not restrict by registration state.
        /// </summary>
        public bool? IsRegister { get; set; }

        /// <summary>
        /// Lower bound of the range, sent as From on the field named by SearchDate.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Upper bound of the range, sent as To on the same field.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>日期范围所限的字段名（默认预约日期 AppointmentDate）</summary>
        public string SearchDate { get; set; }
    }
}
