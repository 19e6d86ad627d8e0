/*
 * Backs the detailed results view for one check-up. InitAsync loads lookup data: dictionary
 * entries for result judgment and suggestion marks, employees and departments. DetailedProjectCmd
 * reacts to a row picked from MedicalSummaryList. It flags that row, makes it the current
 * MedicalSummary, reloads MedicalRecordDetail for PECode, and shows or hides four result sections
 * by comparing fields of the picked summary with fixed labels. MedicalSummaryList and PECode must
 * already be filled before the command runs, because it reads both and does not load the list
 * itself.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using System;
using System.Linq;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.HR;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{   
    /// <summary>
    /// 项目详细结果单
    /// </summary>
    public  class ProjectDetailedResultsViewModle : BaseViewModel
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="medicalSummaryClientServices"></param>
        /// <param name="projectCodeClientServices"></param>
        /// <param name="patientRegisterClientServices"></param>
        /// <param name="medicalRecordDetailClientServices"></param>
        /// <param name="codeDictClientServices"></param>
        /// <param name="projectResultsClientServices"></param>
        /// <param name="employeeClientServices"></param>
        /// <param name="departmentCodeClientServices"></param> 
        public ProjectDetailedResultsViewModle(MedicalSummaryClientServices medicalSummaryClientServices,
            ProjectCodeClientServices projectCodeClientServices, 
            PatientRegisterClientServices patientRegisterClientServices,
            MedicalRecordDetailClientServices medicalRecordDetailClientServices,
            PECodeDictClientServices codeDictClientServices,
            ProjectResultsClientServices projectResultsClientServices,
            EmployeeClientServices employeeClientServices,
            DepartmentCodeClientServices departmentCodeClientServices
            )
        {
            //详细结果单
            DetailedProjectCmd = new RelayCommand<MedicalSummaryDTO>(async header =>
            {
                //与体检结果进行关联      
                foreach (var data in MedicalSummaryList)
                {
                    // Resets every row to 0 and then sets 1 on rows whose RegisterId matches, so
                    // an earlier pick never stays marked; with rows for RegisterId 5 and 8 and
                    // header.RegisterId 8, the rows end as 0 and 1.
                    data.SelectState = 0;
                    if (data.RegisterId == header.RegisterId)
                    {
                        data.SelectState = 1;
                    }
                }
                // Takes the first row with the picked RegisterId as the current summary; the
                // section checks below read their fields from it, not from the command argument.
                MedicalSummary = MedicalSummaryList.FirstOrDefault(s => s.RegisterId == header.RegisterId);
                // Reloads the detail rows by the PECode property, not by anything on the picked
                // row, so the details stay tied to the current check-up number.
                MedicalRecordDetail = new ObservableCollection<MedicalRecordDetailDTO>(await MedicalRecordDetailClientServices.GetMedicalRecordDetailList(PECode));
                //功能检查单部分对应
                if (MedicalSummary.FunctionName != "功能检查")
                {
                    // Function follows FunctionName: any value other than the exact label, null
                    // included, collapses the section, and it becomes visible only on an exact
                    // match.
                    Function = Visibility.Collapsed;
                }
                else if(MedicalSummary.FunctionName == "功能检查")
                {
                    Function = Visibility.Visible;
                }
                //查体单部分对应
                if(MedicalSummary.InspectionName!="查体")
                {
                    // Examine is driven by InspectionName, with the same exact-match rule.
                    Examine = Visibility.Collapsed;
                }
                else if(MedicalSummary.InspectionName=="查体")
                {
                    Examine = Visibility.Visible;
                }
                //检查结果
                if (MedicalSummary.ExamineName != "检查结果")
                {
                    // Inspection follows ExamineName, while Examine above follows InspectionName;
                    // keep that pairing in mind when editing either block.
                    Inspection = Visibility.Collapsed;
                }
                else if(MedicalSummary.ExamineName=="检查结果")
                {
                    Inspection = Visibility.Visible;
                }
                //胸透检查单
                if (MedicalSummary.ChestName !="胸透检查单")
                {
                    // ChestRadiograph is visible only when ChestName equals its label exactly;
                    // null or any other text collapses it.
                    ChestRadiograph = Visibility.Collapsed;
                }
                else if(MedicalSummary.ChestName=="胸透检查单")
                {
                    ChestRadiograph = Visibility.Visible;
                }
            });
        }

        /// <summary>
        /// 初始方法
        /// </summary>
        /// <returns></returns>
        public async Task InitAsync()
        {
            // Requests entries for both dictionary codes in a single call and stores the combined
            // list in CodeDictList.
            CodeDictList = await VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict.PECodeDictClientServices.GetDictByCodes(
                new List<string>() { "ResultJudgmentMark","SuggestMarks" });
            // Wraps the employee list in an ObservableCollection so that a bound list sees later
            // Add and Remove calls.
            EmployeeDtos = new ObservableCollection<HREmployeeDTO>(await VELRINIX.PEIS.ClientInfrastructure.ClientServices.HR.EmployeeClientServices.GetEmployeeList());

            // Department list for the view, loaded last; the three loads run one after another.
            Dept = await DepartmentCodeClientServices.GetDepartmentCodeList();
        }


        /// <summary>
        /// 根据体检编号查询方法
        /// </summary>
        /// <returns></returns>
        private async void Init(string pECode)
        {
            //根据选中的项目查询本次体检情况
            MedicalSummaryList = new ObservableCollection<MedicalSummaryDTO>(await MedicalSummaryClientServices.GetMedicalSummaryList(PECode));
            // The loads run one after another; because Init is async void, a caller cannot await
            // it to learn when CombinationName and ExaminationDoctor are set.
            MedicalRecordDetail = new ObservableCollection<MedicalRecordDetailDTO>(await MedicalRecordDetailClientServices.GetMedicalRecordDetailList(PECode));
            ProjectInformationList = new ObservableCollection<TJProjectCodeDTO>(await ProjectCodeClientServices.GetProjectInformationList(PECode));//体检项目信息收集
            RegisterInfoRecordDto = await PatientRegisterClientServices.QueryRegisterInfoRecord(PECode);
            // Copies two header fields out of the register record so the view binds to plain
            // strings; RegisterInfoRecordDto must be non-null at this point.
            CombinationName = RegisterInfoRecordDto.CombinationName;
            ExaminationDoctor = RegisterInfoRecordDto.ExaminationDoctor;
            
        } 


        /// <summary>
        /// 详细结果单命令
        /// </summary>
        public RelayCommand<MedicalSummaryDTO> DetailedProjectCmd { get; }


        /// <summary>
        /// Check-up number used as the key by Init and by DetailedProjectCmd when they load detail
        /// rows.
        /// </summary>
        public virtual string PECode { get; set; }

        /// <summary>
        /// Register record for PECode, filled by Init and the source of CombinationName and
        /// ExaminationDoctor.
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoRecordDto { get; set; }


        /// <summary>
        /// 不带结果项目编码
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> ProjectInformationList { get; set; }

        /// <summary>
        /// 体检子项信息
        /// </summary>
        public virtual ObservableCollection<MedicalRecordDetailDTO> AllMedicalRecordDetail { get; set; }

        /// <summary>
        /// 医嘱建议
        /// </summary>
        public virtual ObservableCollection<MedicalAdviceDTO> MedicalAdvicesList { get; set; }

        /// <summary>
        /// 功能性检查
        /// </summary>
        public virtual ObservableCollection<ProjectResultsDTO> ProjectResultsList { get; set; }
        /// <summary>
        /// 组合名称
        /// </summary>
        public virtual string CombinationName { get; set; }

        /// <summary>
        /// 检查医师
        /// </summary>
        public virtual string ExaminationDoctor { get; set; }

        /// <summary>
        /// 查体单显示情况
        /// </summary>
        public virtual Visibility Inspection { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 功能检查单显示情况
        /// </summary>
        public virtual Visibility Examine { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 检查单显示情况
        /// </summary>
        public virtual Visibility Function { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 胸透检查单
        /// </summary>
        public virtual Visibility ChestRadiograph { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 绿色文字显示的检查项目
        /// </summary>
        public virtual ObservableCollection<MedicalRecordDetailDTO> MedicalRecordDetail { get; set; }

        /// <summary>
        /// 根据体检编号查询体检汇总
        /// </summary>
        public virtual MedicalSummaryDTO MedicalSummary { get; set; }

        /// <summary>
        /// 根据体检编号查询体检汇总
        /// </summary>
        public virtual ObservableCollection<MedicalSummaryDTO> MedicalSummaryList { get; set; }

        /// <summary>
        /// 结论性文本 下井之前应完成哪些复查：尿铅、周围血象等
        /// </summary>
        public virtual List<string> ResultJudgmentMarkText { get; set; }


        /// <summary>
        /// Combined ResultJudgmentMark and SuggestMarks entries as loaded by InitAsync.
        /// </summary>
        public virtual List<PECodeDictDTO> CodeDictList { get; set; }


        /// <summary>
        /// Employee list loaded by InitAsync.
        /// </summary>
        public virtual ObservableCollection<HREmployeeDTO> EmployeeDtos { get; set; }

        /// <summary>
        /// 科室
        /// </summary>
        public virtual List<DepartmentCodeDTO> Dept { get; set; }

        /// <summary>
        /// 结论性标记
        /// </summary>
        public virtual List<PECodeDictDTO> ResultJudgmentMark { get; set; }


    }
}
