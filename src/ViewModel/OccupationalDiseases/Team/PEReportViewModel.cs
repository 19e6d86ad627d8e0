/*
 * Drives the occupational report screen. SearchCmd sends the criteria in RegisterInfoSearchDto to
 * a service search and puts the returned rows in RegisterInfoSearchDtoList. Init fills the lookup
 * lists: sex entries, report definitions for the check-up number in the criteria, and units.
 * DetailedCmd loads the project list for one selected row. PrintReportCmd previews and prints the
 * report of the PE code given. RegisterInfoSearchDto must be assigned
 * before SearchCmd or Init runs, because both read it.
 */
using GalaSoft.MvvmLight.Command;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.System;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE.System;
using VELRINIX.PEIS.PEClient.Model;
using VELRINIX.PEIS.PEClient.PERes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    /// <summary>
    /// 职检员报表操作
    /// </summary>
    public class PEReportViewModel : BaseViewModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="patientRegisterClientServices"></param>
        /// <param name="sysReportClientServices"></param>
        /// <param name="medicalSummaryClientServices"></param>
        /// <param name="projectCodeClientServices"></param>
        /// <param name="codeDictClientServices"></param>
        /// <param name="unitClientServices"></param>
        public PEReportViewModel(PatientRegisterClientServices patientRegisterClientServices,
            SysReportClientServices sysReportClientServices,
            MedicalSummaryClientServices medicalSummaryClientServices,
            ProjectCodeClientServices projectCodeClientServices,
            PECodeDictClientServices codeDictClientServices,
            UnitClientServices unitClientServices)
        {
            //查询方法
            SearchCmd = new RelayCommand<string>(async PECode =>
            {
                // The command argument is ignored; the search uses RegisterInfoSearchDto as it
                // stands.
                await InitOccupationalDiseaseSearch();
            });

            //打印报告
            PrintReportCmd = new RelayCommand<string>(async PECode =>
            {
                // The person of the PE code given: registration, projects and summaries in the report preview.
                var dataResultReport = await ReportFormHelper.PrintReport(PECode);
                if (dataResultReport.Success)
                {
                    ReportPreview.ShowReport(dataResultReport.Data, ReportPreview.PEReportPath);
                }
                else
                {
                    ShowTipMesage(dataResultReport.Message);
                }
            });



            //详细报告
            DetailedCmd = new RelayCommand<RegisterInfoSearchDTO>(async header =>
            {
                //根据选择的体检编号加载体检项目
                await MedicalSummaryClientServices.GetMedicalSummaryList(header.PECode);
                // Fills NotFinishedProjectCodeList with the project information for the picked
                // row's PECode, replacing the list loaded for the previous row.
                NotFinishedProjectCodeList = new ObservableCollection<TJProjectCodeDTO>(await ProjectCodeClientServices.GetProjectInformationList(header.PECode));
            });
        }


        /// <summary>
        /// 报告初始化
        /// </summary>
        /// <returns></returns>
        public async Task InitOccupationalDiseaseSearch()
        {
            // Passes the whole criteria object to the service and wraps the returned rows for
            // binding; each call replaces the list rather than appending to it.
            RegisterInfoSearchDtoList = new ObservableCollection<RegisterInfoSearchDTO>(await VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.PEClientService.GetOccupationalDiseaseSearch(RegisterInfoSearchDto));

        }

        /// <summary>
        /// 报告初始化详细报告方法
        /// </summary>
        public async Task DetailedReport()
        {
            // Awaits Init, so DetailedReport ends after the lists are filled and a failed service
            // call reaches its caller.
            await Init();
        }


        /// <summary>
        /// 报告初始化方法
        /// </summary>
        /// <returns></returns>
        public async Task Init()
        {
            // The query model carries only the check-up number from the criteria, so the report
            // list is looked up for that PECode.
            TreeModel queryModel = new TreeModel();
            queryModel.QueryPECodeList = RegisterInfoSearchDto.PECode;
            // One call fetches entries for all three dictionary codes into a single list.
            CodeDictList = await VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict.PECodeDictClientServices.GetDictByCodes(new List<string>() { "Sex", "SpeLandscape", "ResultJudgmentMark" });
            // Keeps only entries whose DictCode is Sex; for example, two Sex entries and five
            // ResultJudgmentMark entries yield a SexList of two.
            SexList = CodeDictList.FindAll(s => s.DictCode == "Sex");
            // Report definitions found for the query model's check-up number.
            ReportList = new ObservableCollection<SysReportDTO>(await VELRINIX.PEIS.ClientInfrastructure.ClientServices.System.SysReportClientServices.GetSysReportBy(queryModel));
            UnitCodeList = await UnitClientServices.GetUnitCodeList();
        }
     
        /// <summary>
        /// 报告搜索
        /// </summary>
        public RelayCommand<string> SearchCmd { get; }
     
        /// <summary>
        /// 报告打印
        /// </summary>
        public RelayCommand<string> PrintReportCmd { get; }
        
        /// <summary>
        /// 查看详细体检结果
        /// </summary>
        public RelayCommand<RegisterInfoSearchDTO> DetailedCmd { get; }
    

        /// <summary>
        /// 体检记录
        /// </summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchDtoList { get; set; }

        
        /// <summary>
        /// 报表
        /// </summary>
        public virtual ObservableCollection<SysReportDTO> ReportList { get; set; }

        
        /// <summary>
        /// 项目情况
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> NotFinishedProjectCodeList { get; set; }


        /// <summary>
        /// 检索条件
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoSearchDto { get; set; }


        /// <summary>
        /// Combined Sex, SpeLandscape and ResultJudgmentMark entries from Init; SexList is cut from
        /// this list.
        /// </summary>
        public virtual List<PECodeDictDTO > CodeDictList { get; set; }

       
        /// <summary>
        /// Sex entries taken from CodeDictList by Init.
        /// </summary>
        public virtual List<PECodeDictDTO> SexList { get; set; }


        public virtual string Sex { get; set; }


        /// <summary>
        /// 报表模板
        /// </summary>
        public virtual string ReportTemplate { get; set; }


        /// <summary>
        /// Starts as an anonymous object with Name and Age, so a binding has a value before
        /// anything else is assigned.
        /// </summary>
        public virtual object DocumentSource { get; set; } = new { Name = "张三", Age = 20 };


        /// <summary>
        /// 检索出单位
        /// </summary>
        public virtual List<UnitCodeDTO> UnitCodeList { get; set; }

    }
}
