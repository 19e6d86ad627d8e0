/*
 * Turns the report ids stored on each check-up record into report names for the search and export
 * commands. InitOccupationalDiseaseSearch loads the records of the criteria in
 * RegisterInfoSearchDto into RegisterInfoSearchDtoList, loads all report information and then
 * rewrites each record's comma-separated ReportInformationName from ids to names. SearchCmd and
 * ExportCmd both run it, and ExportCmd then calls Export, which writes the listed records to an
 * Excel file the user picks. SearchSelectedItemsCmd loads the report information of one PE code's
 * record into ReportInformations. GetCoreType and IsNullable give the table's column types.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using MiniExcelLibs;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.Model;
using System.Collections.ObjectModel;
using System.Data;
using System.Threading.Tasks;
using VELRINIX.Infrastructure.Common;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.System;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    /// <summary>
    /// 职业体检PEServices
    /// </summary>
    public class PersonalMedicalReportViewModel : BaseViewModel
    {
        public PersonalMedicalReportViewModel(PatientRegisterClientServices patientRegisterClientServices,
            SysReportClientServices sysReportClientServices,
            MedicalSummaryClientServices medicalSummaryClientServices,
            ProjectCodeClientServices projectCodeClientServices,
            PECodeDictClientServices codeDictClientServices,
            UnitClientServices unitClientServices,
            ReportInformationClientServices reportInformationClientServices)
        {
            //查询方法
            SearchCmd = new RelayCommand<string>(async PECode =>
            {
                await InitOccupationalDiseaseSearch();
            });

            //导出excel
            ExportCmd = new RelayCommand<string>(async PECode =>
            {
                await InitOccupationalDiseaseSearch();
                Export();
            });

            //本人的报告
            SearchSelectedItemsCmd = new RelayCommand<string>(async PECode =>
            {
                var record = (await PEClientService.GetOccupationalDiseaseSearch(new RegisterInfoDTO { PECode = PECode })).FirstOrDefault(r => r.PECode == PECode);
                var ids = (record?.ReportInformationName ?? "").Split(',');
                ReportInformations = new ObservableCollection<ReportInformationDTO>((await ReportInformationClientServices.GetReportInformationList()).Where(r => ids.Contains(r.Id.ToString())));
            });
        }


        /// <summary>
        /// 职业体检报告初始化
        /// </summary>
        /// <returns></returns>
        public async Task InitOccupationalDiseaseSearch()
        {
            // The records of the criteria, loaded afresh, so their fields hold ids again.
            RegisterInfoSearchDtoList = new ObservableCollection<RegisterInfoSearchDTO>(await PEClientService.GetOccupationalDiseaseSearch(RegisterInfoSearchDto));
            // Loads every report definition; the mapping below looks ids up among these items.
            ReportInformation = new ObservableCollection<ReportInformationDTO>(await ReportInformationClientServices.GetReportInformationList());
            // A second collection over the same items, used as the lookup source in the loop.
            ReportInformations = new ObservableCollection<ReportInformationDTO>(ReportInformation);

            // Resets SelectedItems to an empty collection on each run.
            SelectedItems = new ObservableCollection<TJProjectCodeDTO>();
            foreach (var registerInfoSearchDto in RegisterInfoSearchDtoList)
            {
                // ReportInformationName holds ids separated by commas, such as "3,7"; Split keeps
                // empty parts, so a trailing comma gives an empty id that matches nothing, and a
                // record without reports (null) maps to an empty text.
                string[] reportIds = (registerInfoSearchDto.ReportInformationName ?? "").Split(',');
                string reportNames = "";

                // Names are added in the order the ids appear: with report 3 named A and report 7
                // named B, "3,7" becomes "A,B" and "7,3" becomes "B,A"; an id with no matching
                // record adds nothing, and a repeated id adds its name twice.
                for (int i = 0; i < reportIds.Length; i++)
                {
                    foreach (ReportInformationDTO record in ReportInformations)
                    {
                        // Compares the text of Id with the id part exactly, so " 7" with a space
                        // does not match report 7.
                        if (record.Id.ToString() != reportIds[i])
                        {
                            continue;
                        }

                        // The first match sets the text and later matches add a comma before their
                        // name, so the result never starts with a comma.
                        if (reportNames == "")
                        {
                            reportNames = record.ReportName;
                        }
                        else
                        {
                            reportNames = reportNames + "," + record.ReportName;
                        }
                    }
                }
                // Overwrites the field in place; each run loads the records again first, so
                // ExportCmd maps ids, not names, even if SearchCmd already has.
                registerInfoSearchDto.ReportInformationName = reportNames;
            }
        }


        /// <summary>
        /// Runs the report-name mapping; the string argument is unused.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<string> SearchCmd { get; }

        /// <summary>
        /// Maps report names first and only then calls Export.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<string> ExportCmd { get; }


        #region 导出excel
        /// <summary>
        /// 导出
        /// </summary>
        public void Export()
        {
            var dialog = new SaveFileDialog { Filter = "Excel文件|*.xlsx", FileName = "个人报告.xlsx" };
            if (dialog.ShowDialog() != true) return;
            // One column a property, typed by its core type (int? gives int), one row a listed record.
            var properties = typeof(RegisterInfoSearchDTO).GetProperties();
            var dt = new DataTable();
            foreach (var property in properties)
            {
                dt.Columns.Add(property.Name, GetCoreType(property.PropertyType));
            }
            foreach (var record in RegisterInfoSearchDtoList)
            {
                dt.Rows.Add(properties.Select(p => p.GetValue(record) ?? DBNull.Value).ToArray());
            }
            TableToExcel(dt, dialog.FileName);
        }


        /// <summary>
        /// 获取type的CoreType
        /// 1.如果type是值类型，并且是泛型，那么返回Nullable<>中的类型
        /// 2.如果type是引用类型返回类型本身
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public Type GetCoreType(Type t)
        {
            // Traces: int? is a nullable value type and yields int; string is a reference type and
            // comes back unchanged; int is not nullable and also comes back unchanged; null skips
            // IsNullable and is returned as null.
            if (t != null && IsNullable(t))
            {
                if (!t.IsValueType)
                {
                    return t;
                }
                else
                {
                    return Nullable.GetUnderlyingType(t);
                }
            }
            else
            {
                return t;
            }
        }

        /// <summary>
        /// 判断类型是否可为空
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public static bool IsNullable(Type t)
        {
            // Reference types count as nullable; a value type counts only when it is built from
            // Nullable<>, so int? gives true and int gives false; t must be non-null.
            return !t.IsValueType || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>));
        }

        /// <summary>
        /// DataTable导出到Excel文件
        /// </summary>
        /// <param name="dt">源DataTable</param>
        /// <param name="file">保存位置</param>
        public void TableToExcel(DataTable dt, string file)
        {
            MiniExcel.SaveAs(file, dt, overwriteFile: true);
        }

        #endregion


        #region 属性

        /// <summary>
        /// 体检信息汇总
        /// </summary>
        public virtual ObservableCollection<ReportInformationDTO> ReportInformation { get; set; }


        /// <summary>
        /// 体检人员信息
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoSearchDto { get; set; }

        /// <summary>
        /// 体检过的项目信息
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItems { get; set; }

        /// <summary>
        /// 根据汇总查询时，体检项目的所有检查情况
        /// </summary>
        public virtual ObservableCollection<ReportInformationDTO> ReportInformations { get; set; }

        /// <summary>
        /// 报告详情查询命令
        /// </summary>
        public RelayCommand<string> SearchSelectedItemsCmd { get; }

        /// <summary>
        /// 全部体检记录
        /// </summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchDtoList { get; set; }

        #endregion
    }
}
