/*
 * Client service of the examination result rows (resource MedicalRecordDetail): one row per
 * examined item of a person, with its actual value, reference and normal/abnormal mark.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    /// <summary>体检结果明细</summary>
    public class MedicalRecordDetailClientServices : ClientServicesBase<MedicalRecordDetailDTO>
    {
        /// <summary>
        /// The repository comes from the constructor. Through AddClientServices it is a
        /// RestRepository&lt;MedicalRecordDetailDTO&gt;, whose resource name drops the trailing
        /// DTO, so calls post to api/MedicalRecordDetail/{action}. The static methods build their
        /// own instance from NewRepository() when no injected one is at hand. The class name ends
        /// in ClientServices, so AddClientServices registers it as transient, and each resolution
        /// gets a new instance with a new repository.
        /// </summary>
        public MedicalRecordDetailClientServices(IRestRepository<MedicalRecordDetailDTO> repository) : base(repository)
        {
        }

        /// <summary>某体检编号中正常标记（Normal）为给定值的明细</summary>
        public Task<List<MedicalRecordDetailDTO>> QueryListMedicalNormal(string peCode, int normal) =>
            WhereAsync(d => d.PECode == peCode, new { PECode = peCode, Normal = normal });

        /// <summary>某体检号（TJBH）的全部明细</summary>
        public Task<List<MedicalRecordDetailDTO>> QueryListMedicalByTJBH(string tjbh) => WhereAsync(d => d.TJBH == tjbh, new { TJBH = tjbh });

        /// <summary>按明细中已填的字段查</summary>
        public Task<List<MedicalRecordDetailDTO>> QueryListMedicalRecordDetail(MedicalRecordDetailDTO criteria) => Repository.SearchAsync(SetFields(criteria));

        /// <summary>某体检编号的全部明细（无注入实例时）</summary>
        public static Task<List<MedicalRecordDetailDTO>> GetMedicalRecordDetailList(string peCode) =>
            new MedicalRecordDetailClientServices(NewRepository()).WhereAsync(d => d.PECode == peCode, new { PECode = peCode });

        /// <summary>某体检编号的全部明细（小结页用，无注入实例时）</summary>
        public static Task<List<MedicalRecordDetailDTO>> GetMedicalSummaryList(string peCode) => GetMedicalRecordDetailList(peCode);
    }
}
