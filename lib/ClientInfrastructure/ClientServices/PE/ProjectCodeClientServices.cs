/*
 * Client service of the examination projects. Two resources: ProjectCode, the catalogue of
 * projects with their prices, and TJProjectCode, the projects of each examined person (with
 * their amounts, record card number and whether they are withdrawn).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE
{
    /// <summary>体检项目</summary>
    public class ProjectCodeClientServices : ClientServicesBase<TJProjectCodeDTO>
    {
        public ProjectCodeClientServices(IRestRepository<TJProjectCodeDTO> repository) : base(repository)
        {
        }

        /// <summary>项目计价：确认此人（PECode）记录卡（Projectcode，即项目的 ProjectNumber）对应的项目，成功为 true</summary>
        public async Task<bool> Audits(TJProjectCodeDTO project) => (await Repository.PostAsync("Audits", RecordCard(project))).success;

        /// <summary>撤销项目计价</summary>
        public async Task<bool> Reverses(TJProjectCodeDTO project) => (await Repository.PostAsync("Reverses", RecordCard(project))).success;

        /// <summary>项目记录所带的名：体检编码与项目编号</summary>
        private static object RecordCard(TJProjectCodeDTO project) => new { project.PECode, ProjectNumber = project.Projectcode, project.Pici };

        /// <summary>某体检号（TJBH，项目记录以体检编码 PECode 记）的项目；IsDimple 不为 true 时不含已撤销的</summary>
        public Task<List<TJProjectCodeDTO>> GetExaminationProjects(MedicalAdviceDTO advice) =>
            WhereAsync(p => p.PECode == advice.TJBH && (advice.IsDimple == true || p.DelFlag != "1"), new { PECode = advice.TJBH });

        /// <summary>项目目录中的项目，价格取登记日期时有效的一条</summary>
        public async Task<TJProjectCodeDTO> GetProjectInfo(string projectNumber, DateTime? registerDate)
        {
            var prices = await ListAsync<TJProjectCodeDTO>("ProjectCode", "Search", new { Where = new { ProjectNumber = projectNumber } });
            var date = registerDate ?? DateTime.Now;
            return prices.Where(p => p.ProjectNumber == projectNumber && (p.StartDate == null || p.StartDate <= date))
                .OrderByDescending(p => p.StartDate).FirstOrDefault();
        }

        /// <summary>某体检编号的项目（无注入实例时）</summary>
        public static async Task<List<TJProjectCodeDTO>> GetProjectInformationList(string peCode) =>
            (await NewRepository().SearchAsync(new { PECode = peCode })).Where(p => p.PECode == peCode).ToList();

        /// <summary>项目目录（无注入实例时）</summary>
        public static Task<List<TJProjectCodeDTO>> GetAllTJProjectCodeListAsync() =>
            new ProjectCodeClientServices(NewRepository()).ListAsync<TJProjectCodeDTO>("ProjectCode", "Search", new { });
    }
}
