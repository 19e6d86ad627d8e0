/*
 * Backs the group registration screen: it imports staff rows from Excel workbooks into
 * ExcelImports, loads units, code dictionaries, group packages, departments and bookings, and runs
 * booking queries that fill separate lists for unit filtering, registered bookings and name
 * search. Most queries branch on GroupSavemodel.UnitCode. A real unit code limits results to that
 * unit, while "0" applies the shared search fields such as name, phone, ID card and date range,
 * and null makes the search methods do nothing. The search methods read GroupSavemodel, so it must
 * be assigned first, for example by GetAllUnitGroup. InitAsync builds RiskFactorsList, which
 * SelectRiskFactorsCmd later matches against to keep RiskFactorStrs and RiskFactorsText in step.
 * SaveCmd saves the imported rows as bookings of GroupSavemodel's unit, group and department.
 */
#region Using Directives

using DevExpress.Mvvm.UI;
using GalaSoft.MvvmLight.Command;
using VELRINIX.Infrastructure.Common.Util;
using VELRINIX.PEIS.ClientInfrastructure;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.HIS;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using VELRINIX.PEIS.PEClient.Model;
using Microsoft.Win32;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Controls;

#endregion

namespace VELRINIX.PEIS.PEClient.ViewModel.Team
{
    /// <summary>团体登记</summary>
    public class GroupAppointmentRegistrationModel : BaseViewModel
    {
        /// <summary>构造函数</summary>
        /// <param name="unitClientServices"></param>
        /// <param name="unitDeptCodeClientServices"></param>
        /// <param name="unitGroupClientServices"></param>
        /// <param name="medicalAppointmentClientServices"></param>
        /// <param name="patientRegisterClientServices"></param>
        /// <param name="unitRecordClientServices"></param>
        /// <param name="codeDictClientServices"></param>
        /// <param name="hisApplyClientServices"></param>
        /// <param name="hISContrastClientServices"></param>
        /// <param name="hISBasicDicClientServices"></param>
        /// <param name="unitGroupDetailsClientServices"></param>
        /// <param name="chargeDetailedClientServices"></param>
        /// <param name="medicalArchiveClientServices"></param>
        /// <param name="departmentCodeClientServices"></param>
        public GroupAppointmentRegistrationModel(UnitClientServices unitClientServices, UnitDeptCodeClientServices unitDeptCodeClientServices, UnitGroupClientServices unitGroupClientServices,
            MedicalAppointmentClientServices medicalAppointmentClientServices, PatientRegisterClientServices patientRegisterClientServices,
            UnitRecordClientServices unitRecordClientServices, PECodeDictClientServices codeDictClientServices,
            HisApplyClientServices hisApplyClientServices,
            HISContrastClientServices hISContrastClientServices,
            HISBasicDicClientServices hISBasicDicClientServices, UnitGroupDetailsClientServices unitGroupDetailsClientServices,
            ChargeDetailedClientServices chargeDetailedClientServices,
            MedicalArchiveClientServices medicalArchiveClientServices, DepartmentCodeClientServices departmentCodeClientServices)
        {
            // Stores each injected service. InitAsync and the load and search methods below reach
            // UnitClientServices, CodeDictClient, UnitRecordClient, UnitGroupClient,
            // UnitDeptCodeClientServices and MedicalAppointmentClient through these properties.
            UnitDeptCodeClientServices = unitDeptCodeClientServices;
            UnitClientServices = unitClientServices;
            UnitGroupClient = unitGroupClientServices;
            MedicalAppointmentClient = medicalAppointmentClientServices;
            PatientRegisterClient = patientRegisterClientServices;
            UnitRecordClient = unitRecordClientServices;
            CodeDictClient = codeDictClientServices;
            HisApplyClientServices = hisApplyClientServices;
            HISContrastClientServices = hISContrastClientServices;
            HISBasicDicClientServices = hISBasicDicClientServices;
            UnitGroupDetailsClientServices = unitGroupDetailsClientServices;
            ChargeDetailedClientServices = chargeDetailedClientServices;
            MedicalArchiveClientServices = medicalArchiveClientServices;
            DepartmentClientServices = departmentCodeClientServices;
            // Saves the imported persons as registered unit bookings of the unit (UnitCode), group
            // (GroupName) and department (Department) in GroupSavemodel, with the picked hazard
            // factors, then empties the import and reloads the booking lists. As with the searches,
            // nothing is saved while no unit code is given.
            SaveCmd = new RelayCommand<string>(async (p) =>
            {
                if (string.IsNullOrEmpty(GroupSavemodel?.UnitCode) || ExcelImports == null || ExcelImports.Count == 0)
                {
                    ShowWarning("请先加载单位、填写单位代码并导入人员");
                    return;
                }
                try
                {
                    var group = UnitGroupList?.FirstOrDefault(g => g.UnitGroupName == GroupSavemodel.GroupName);
                    CheckSaveList = new ObservableCollection<MedicalAppointmentDTO>(ExcelImports.Select(e => new MedicalAppointmentDTO
                    {
                        Name = e.Name,
                        IDCard = e.IDCard,
                        TelePhone = e.PhoneNumber,
                        // The 17th digit of an 18-digit ID card is odd for a man (1), even for a
                        // woman (0); otherwise the sex is not stated (9).
                        Sex = e.IDCard.Length == 18 && char.IsDigit(e.IDCard[16]) ? ((e.IDCard[16] - '0') % 2).ToString() : "9",
                        PlatformID = ApplicationID,
                        PEUnitNumber = GroupSavemodel.UnitCode,
                        UnitGroupNumber = group?.UnitGroupNumber,
                        UnitGroupName = GroupSavemodel.GroupName,
                        DepartmentsCode = GroupSavemodel.Department,
                        IndividualOrUnit = "Unit",
                        IsRegister = true,
                        RegistrationNumber = GroupSavemodel.RegistrationNumber,
                        RiskFactors = RiskFactorsText,
                        AppointmentDate = DateTime.Now,
                    }));
                    var result = await MedicalAppointmentClient.SaveAsync(CheckSaveList.ToList());
                    if (!result.success)
                    {
                        ShowError(result.msg);
                        return;
                    }
                    ExcelImports.Clear();
                    MedicalAppointmentList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()));
                    await GetCondtionGroupSex(Sex);
                    await GetSearchName(Name);
                    ShowTipMesage($"已保存 {CheckSaveList.Count} 人的预约");
                }
                catch (Exception ex)
                {
                    Log.Error(GetType().FullName, ex);
                    ShowError("保存预约失败！");
                }
            });
        }

        #region 注入的服务与查询条件

        public UnitDeptCodeClientServices UnitDeptCodeClientServices { get; }
        public UnitClientServices UnitClientServices { get; }
        public UnitGroupClientServices UnitGroupClient { get; }
        public MedicalAppointmentClientServices MedicalAppointmentClient { get; }
        public PatientRegisterClientServices PatientRegisterClient { get; }
        public UnitRecordClientServices UnitRecordClient { get; }
        public PECodeDictClientServices CodeDictClient { get; }
        public HisApplyClientServices HisApplyClientServices { get; }
        public HISContrastClientServices HISContrastClientServices { get; }
        public HISBasicDicClientServices HISBasicDicClientServices { get; }
        public UnitGroupDetailsClientServices UnitGroupDetailsClientServices { get; }
        public ChargeDetailedClientServices ChargeDetailedClientServices { get; }
        public MedicalArchiveClientServices MedicalArchiveClientServices { get; }
        public DepartmentCodeClientServices DepartmentClientServices { get; }

        /// <summary>查询条件：姓名、电话、身份证、性别、起止日期、平台、科室、日期字段</summary>
        public virtual string Name { get; set; }
        public virtual string Telphone { get; set; }
        public virtual string IDCard { get; set; }
        public virtual string Sex { get; set; }
        public virtual DateTime? StartTime { get; set; }
        public virtual DateTime? StopTime { get; set; }
        public virtual string ApplicationId { get; set; }
        public virtual string DepartmentsCode { get; set; }
        public virtual string SearchDateType { get; set; }

        #endregion
        /// <summary>
        /// Each read of this property builds a new command. When run, it asks for a workbook and
        /// appends one ExcelImport per data row of every sheet to ExcelImports, which must already
        /// be assigned. Earlier rows are kept, so importing the same file twice adds its rows
        /// twice. The string parameter is not read.
        /// </summary>
        public RelayCommand<string> GetExcel => new RelayCommand<string>((p) =>
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "工作簿文件(*.xlsx,*.xls)|*.xlsx;*.xls|All|*.*";
            // Nothing happens if the dialog is cancelled. When it is confirmed, the file is opened
            // for reading with FileShare.ReadWrite, so a workbook still open in another program
            // can be read, and WorkbookFactory accepts both .xls and .xlsx.
            if (openFileDialog.ShowDialog() == true)
            {
                using FileStream fs = new FileStream(openFileDialog.FileName, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
                //创建excel对象
                IWorkbook workbook = WorkbookFactory.Create(fs);
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    ISheet sheet = workbook.GetSheetAt(i);
                    // A sheet with fewer than two physical rows holds at most a header, so it is
                    // skipped.
                    if (sheet.PhysicalNumberOfRows < 2)
                    {
                        continue;
                    }
                    // Row 0 is taken as the header and data runs from index 1 to the last row,
                    // empty rows between included. Column order is
                    // fixed: 0 is the name, 1 the ID card and 2 the phone, followed by the
                    // measurement, occupational, smoking and drinking fields up to column 17.
                    for (int j = 1; j <= sheet.LastRowNum; j++)
                    {
                        // Counts how many of the 18 columns, 0 to 17, have a cell object; the
                        // total decides Flag below.
                        var flagCount = 0;
                        // Flag1 is "1" for every imported row.
                        ExcelImport importGroup = new ExcelImport
                        {
                            Flag1 = "1"
                        };
                        //创建row对象
                        IRow row = sheet.GetRow(j);
                        // Rows with no ID card cell or an empty one are skipped entirely, so every
                        // imported row has an ID card and column 1 always adds to flagCount.
                        if (row == null || row.GetCell(1) == null || row.GetCell(1).ToString() == "")
                        {
                            continue;
                        }
                        if (row.GetCell(0) != null)
                        {
                            importGroup.Name = row.GetCell(0).ToString();
                            flagCount++;
                        }
                        // Cells that are not string typed are read through NumericCellValue, so a
                        // number-formatted ID card is converted from its double value, written out
                        // in whole digits, rather than from the cell's display text.
                        if (row.GetCell(1) != null && row.GetCell(1).CellType != CellType.String)
                        {
                            importGroup.IDCard = row.GetCell(1).NumericCellValue.ToString("0");
                            flagCount++;
                        }
                        else if (row.GetCell(1) != null)
                        {
                            importGroup.IDCard = row.GetCell(1).ToString();
                            flagCount++;
                        }
                        // The phone number follows the same numeric-or-text rule as the ID card.
                        if (row.GetCell(2) != null && row.GetCell(2).CellType != CellType.String)
                        {
                            importGroup.PhoneNumber = row.GetCell(2).NumericCellValue.ToString();
                            flagCount++;
                        }
                        else if (row.GetCell(2) != null)
                        {
                            importGroup.PhoneNumber = row.GetCell(2).ToString();
                            flagCount++;
                        }
                        // From here on, each column is copied as its ToString text whatever its
                        // type, and a cell that is present but blank still counts toward
                        // flagCount.
                        if (row.GetCell(3) != null)
                        {
                            importGroup.Height = row.GetCell(3).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(4) != null)
                        {
                            importGroup.Weight = row.GetCell(4).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(5) != null)
                        {
                            importGroup.BP = row.GetCell(5).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(6) != null)
                        {
                            importGroup.WrongProfession = row.GetCell(6).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(7) != null)
                        {
                            importGroup.WrongTime = row.GetCell(7).ToString();
                            flagCount++;
                        }

                        if (row.GetCell(8) != null)
                        {
                            importGroup.WrongTimeLength = row.GetCell(8).ToString();
                            flagCount++;
                        }

                        if (row.GetCell(9) != null)
                        {
                            importGroup.RiskFactors = row.GetCell(9).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(10) != null)
                        {
                            importGroup.SmokingHistory = row.GetCell(10).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(11) != null)
                        {
                            importGroup.SmokingYear = row.GetCell(11).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(12) != null)
                        {
                            importGroup.SmokingNumber = row.GetCell(12).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(13) != null)
                        {
                            importGroup.IsDrinkingAlcohol = row.GetCell(13).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(14) != null)
                        {
                            importGroup.TypesAlcoholDrinks = row.GetCell(14).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(15) != null)
                        {
                            importGroup.DrinkingHistory = row.GetCell(15).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(16) != null)
                        {
                            importGroup.DrinkingYear = row.GetCell(16).ToString();
                            flagCount++;
                        }
                        if (row.GetCell(17) != null)
                        {
                            importGroup.DrinkingNumber = row.GetCell(17).ToString();
                            flagCount++;
                        }
                        // SourceOfComplaint is not read from any column. If its current value
                        // parses as an integer it is raised by one, so "2" becomes "3"; otherwise
                        // it is set to "0".
                        if (int.TryParse(importGroup.SourceOfComplaint, out _))
                        {
                            importGroup.SourceOfComplaint = (int.Parse(importGroup.SourceOfComplaint) + 1).ToString();
                        }
                        else
                        {
                            importGroup.SourceOfComplaint = "0";
                        }
                        // Flag is "1" only when all 18 columns had a cell. A row with cells in
                        // columns 0 to 17 gives a count of 18; one missing cell gives 17 and Flag
                        // "0".
                        importGroup.Flag = flagCount == 18 ? "1" : "0";
                        ExcelImports.Add(importGroup);
                    }
                }
            }
        });

        #region 全局变量

        /// <summary>本地人头数</summary>
        public virtual ObservableCollection<ExcelImport> ExcelImports { get; set; }

        #region 详细以报到人数

        /// <summary>已报到的全局变量</summary>
        public virtual ObservableCollection<MedicalRecordDetailDTO> MedicalRecordDetailList { get; set; }

        #endregion 详细以报到人数

        /// <summary>异步初始化事件</summary>
        /// <returns></returns>
        public async Task InitAsync()
        {
            // Prefers the unit list cached as JSON under "UnitCodeList" in the global entity, and
            // falls back to the unit service when that list is null or empty.
            var getUnitCodeList = VELRINIX.Infrastructure.Common.DataResult.JSONHelper.DeserializeObject<List<UnitCodeDTO>>(ApplicationExtension.GetSingle().GetEntityGlobal().GetString("UnitCodeList"));
            if (getUnitCodeList != null && getUnitCodeList.Count > 0)
            {
                UnitCodeList = getUnitCodeList;
            }
            else
            {
                UnitCodeList = await UnitClientServices.GetUnitAsync();
            }

            // The code dictionary follows the same cache-then-service rule under "CodeDictList".
            var getCodeDictList = VELRINIX.Infrastructure.Common.DataResult.JSONHelper.DeserializeObject<List<PECodeDictDTO>>(ApplicationExtension.GetSingle().GetEntityGlobal().GetString("CodeDictList"));
            if (getCodeDictList != null && getCodeDictList.Count > 0)
            {
                CodeDictList = getCodeDictList;
                // RiskFactorsList is the first TJZYRY1 tree node whose Text is the
                // work-content-and-hazard-factors heading, or null if none matches.
                // SelectRiskFactorsCmd reads its Children.
                RiskFactorsList = treeSelects(CodeDictList.Where(p => p.DictType == "TJZYRY1").ToList()).Where(o => o.Text == "作业内容及危害因素").FirstOrDefault();
            }
            else
            {
                CodeDictList = await CodeDictClient.GetListAsync();
                RiskFactorsList = treeSelects(CodeDictList.Where(p => p.DictType == "TJZYRY1").ToList()).Where(o => o.Text == "作业内容及危害因素").FirstOrDefault();
            }
            // Loads bookings with an empty search option, which sets no filter fields.
            MedicalAppointmentList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
            {
            }));
        }

        #endregion 全局变量

        #region 树形结构

        /// <summary>转换树形结构</summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public ObservableCollection<CodeDictTreeModel> treeSelects(List<PECodeDictDTO> query)
        {
            // Builds a two-level tree. Each TJZYRY1 entry, ordered by SortCode, becomes a top node
            // carrying its name as Text and Model, and its children are the entries whose UpDictCode equals its
            // DictCode, with Text, DictType and DictCode copied. Because every entry becomes a top
            // node, a child also appears at the top level: entry A with code 01 and entry B with
            // UpDictCode 01 give top nodes A and B, with B under A. The children start unticked,
            // as nothing is picked yet (RiskFactorStrs starts empty).
            var treeMenus = new ObservableCollection<CodeDictTreeModel>();
            var topMenus = query.Where(w => w.DictType == "TJZYRY1").OrderBy(w => w.SortCode);
            foreach (var topMenu in topMenus)
            {
                var subMenu = new CodeDictTreeModel
                {
                    Text = topMenu.DictName,
                    Model = topMenu,
                    Children = new ObservableCollection<CodeDictTreeModel>(query.Where(w => w.UpDictCode == topMenu.DictCode).OrderBy(w => w.SortCode).Select(s => new CodeDictTreeModel { Text = s.DictName, DictType = s.DictType, DictCode = s.DictCode, Model = s, IsChecked = false }))
                };
                treeMenus.Add(subMenu);
            }
            return treeMenus;
        }

        #endregion 树形结构

        #region 团体登记模块

        /// <summary>获取所有单位信息</summary>
        /// <returns></returns>
        public async Task GetAllUnitGroup(string UnitNumber)
        {
            // Replaces GroupSavemodel, dropping any UnitCode chosen earlier. RegistrationNumber is
            // the last two digits of the current year, then UnitNumber, then the month and day as
            // MMdd, all read from the local clock.
            GroupSavemodel = new GroupSaveModel
            {
                RegistrationNumber = DateTime.Now.Year.ToString().Substring(2, 2) + UnitNumber + DateTime.Now.ToString("MMdd"),
            };
            // The unit record is looked up by number, and its Name is what links it to groups
            // through CompanyName.
            var getUnit = await UnitRecordClient.GetCondtionAsync(p => p.UnitNumber == UnitNumber);
            // First asks for undeleted groups whose Email is not "已安排". The wider query without
            // that filter runs only when the service returns null, not when it returns an empty
            // list.
            var group = await UnitGroupClient.GetListAsync(p => p.CompanyName == getUnit.Name && p.IsDelete == false && p.Email != "已安排");
            if (group != null)
            {
                UnitGroupList = group;
            }
            else
            {
                UnitGroupList = await UnitGroupClient.GetListAsync(p => p.CompanyName == getUnit.Name && p.IsDelete == false);
            }
        }

        /// <summary>获取所有科室信息</summary>
        /// <returns></returns>
        public async Task GetAllDepartment(string UnitNumber)
        {
            // Resets GroupSavemodel and builds the registration number the same way as
            // GetAllUnitGroup.
            GroupSavemodel = new GroupSaveModel
            {
                RegistrationNumber = DateTime.Now.Year.ToString().Substring(2, 2) + UnitNumber + DateTime.Now.ToString("MMdd"),
            };
            var getUnitDeptCode = await UnitDeptCodeClientServices.GetUnitDeptCodeTreeSelectListAsync(UnitNumber);
            // The tree-select list is used unless the service returns null; only then is the flat
            // list filtered by UnitNumber loaded.
            if (getUnitDeptCode != null)
            {
                UnitDeptCodeList = getUnitDeptCode;
            }
            else
            {
                UnitDeptCodeList = await UnitDeptCodeClientServices.GetListAsync(p => p.UnitNumber == UnitNumber);
            }
        }

        #region 条件查询

        /// <summary>检索条件组</summary>
        /// <returns></returns>
        public async Task GetCondtionGroup()
        {
            // For a specific unit code, this clears the department and DNumber, drops the
            // registered list MedicalAppointmentCondtionListY, loads that unit's bookings by unit
            // number alone, and then returns.
            if (GroupSavemodel.UnitCode != null && GroupSavemodel.UnitCode != "0")
            {
                GroupSavemodel.UnitDept = "";
                GroupSavemodel.DNumber = 0;
                MedicalAppointmentCondtionListY = null;
                MedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                {
                    PEUnitNumber = GroupSavemodel.UnitCode,
                }));
                return;
            }
            // Code "0" means no single unit. The department and DNumber are reset, the registered
            // list is left as it is, and the query uses the shared search fields. A null UnitCode
            // matches neither branch and changes nothing.
            if (GroupSavemodel.UnitCode == "0")
            {
                GroupSavemodel.UnitDept = "";
                GroupSavemodel.DNumber = 0;
                MedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                {
                    Name = Name,
                    TelePhone = Telphone,
                    IDCard = IDCard,
                    StartDate = StartTime,
                    EndDate = StopTime,
                    PlatformID = ApplicationId,
                    DepartmentsCode = DepartmentsCode,
                    PEUnitNumber = GroupSavemodel.UnitCode,
                    SearchDate = SearchDateType,
                }));
            }
        }

        /// <summary>检索条件组</summary>
        /// <returns></returns>
        public async Task GetCondtionGroupSex(string sexNumber)
        {
            // For a specific unit, fills two lists one query after the other. The first holds all
            // of the unit's bookings of the given sex; MedicalAppointmentCondtionListY holds only
            // those marked as unit bookings that are registered.
            if (GroupSavemodel.UnitCode != null && GroupSavemodel.UnitCode != "0")
            {
                MedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                {
                    Sex = sexNumber,
                    PEUnitNumber = GroupSavemodel.UnitCode,
                }));
                MedicalAppointmentCondtionListY = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                {
                    Sex = sexNumber,
                    IndividualOrUnit = "Unit",
                    PEUnitNumber = GroupSavemodel.UnitCode,
                    IsRegister = true,
                }));
            }
            // For "0", only MedicalAppointmentCondtionList is refreshed, using the shared search
            // fields plus the sex argument.
            if (GroupSavemodel.UnitCode == "0")
            {
                MedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                {
                    Name = Name,
                    TelePhone = Telphone,
                    IDCard = IDCard,
                    StartDate = StartTime,
                    EndDate = StopTime,
                    PlatformID = ApplicationId,
                    DepartmentsCode = DepartmentsCode,
                    PEUnitNumber = GroupSavemodel.UnitCode,
                    SearchDate = SearchDateType,
                    Sex = sexNumber
                }));
            }
        }

        /// <summary>模糊查询体检人名字</summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public async Task GetSearchName(string name)
        {
            // Results go to SearchMedicalAppointmentCondtionList, which AllSelectCmd walks.
            // Nothing runs while UnitCode is null.
            if (GroupSavemodel.UnitCode != null)
            {
                if (GroupSavemodel.UnitCode != "0")
                {
                    SearchMedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                    {
                        PEUnitNumber = GroupSavemodel.UnitCode,
                        Name = name,
                    }));
                }
                else
                {
                    // The "0" branch takes the sex from the Sex property rather than from an
                    // argument, together with the shared search fields.
                    SearchMedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                    {
                        Sex = Sex,
                        Name = name,
                        TelePhone = Telphone,
                        IDCard = IDCard,
                        StartDate = StartTime,
                        EndDate = StopTime,
                        PlatformID = ApplicationId,
                        DepartmentsCode = DepartmentsCode,
                        PEUnitNumber = GroupSavemodel.UnitCode,
                        SearchDate = SearchDateType,
                    }));
                }
            }
        }

        /// <summary>模糊查询体检人名字</summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public async Task GetSearchNameSex(string name, string sexNumber)
        {
            // Like GetSearchName but with the sex passed in. For a specific unit, the query
            // combines unit, sex and name.
            if (GroupSavemodel.UnitCode != null)
            {
                if (GroupSavemodel.UnitCode != "0")
                {
                    SearchMedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                    {
                        PEUnitNumber = GroupSavemodel.UnitCode,
                        Sex = sexNumber,
                        Name = name
                    }));
                }
                else
                {
                    // The "0" branch filters by the name, the sex argument and the shared search
                    // fields.
                    SearchMedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(await MedicalAppointmentClient.GetListAsync(new MedicalAppointmentSearchOption()
                    {
                        Sex = sexNumber,
                        Name = name,
                        TelePhone = Telphone,
                        IDCard = IDCard,
                        StartDate = StartTime,
                        EndDate = StopTime,
                        PlatformID = ApplicationId,
                        DepartmentsCode = DepartmentsCode,
                        PEUnitNumber = GroupSavemodel.UnitCode,
                        SearchDate = SearchDateType,
                    }));
                }
            }
        }

        #endregion 条件查询

        #region 数据列表

        /// <summary>单位列表</summary>
        public virtual List<UnitCodeDTO> UnitCodeList { get; set; }

        /// <summary>字典列表</summary>
        public virtual List<PECodeDictDTO> CodeDictList { get; set; }

        /// <summary>团体套餐列表</summary>
        public virtual List<UnitGroupDTO> UnitGroupList { get; set; }

        /// <summary>单位科室列表</summary>
        public virtual List<UnitDeptCodeDTO> UnitDeptCodeList { get; set; }

        /// <summary>预约列表</summary>
        public virtual ObservableCollection<MedicalAppointmentDTO> MedicalAppointmentList { get; set; }

        /// <summary>条件查询的预约列表</summary>
        public virtual ObservableCollection<MedicalAppointmentDTO> MedicalAppointmentCondtionList { get; set; }

        /// <summary>模糊查询的预约列表</summary>
        public virtual ObservableCollection<MedicalAppointmentDTO> SearchMedicalAppointmentCondtionList { get; set; }

        /// <summary>已登记的预约列表</summary>
        public virtual ObservableCollection<MedicalAppointmentDTO> MedicalAppointmentCondtionListY { get; set; }

        #endregion 数据列表

        #region 全选I-N

        /// <summary>
        /// Sets FlagH on every row of SearchMedicalAppointmentCondtionList to match the header
        /// checkbox. An indeterminate box, where IsChecked is null, counts as unchecked. Before a
        /// name search has filled the list it does nothing; afterwards the list is replaced by
        /// itself so that the grid shows the new ticks.
        /// </summary>
        public RelayCommand<CheckBox> AllSelectCmd => new RelayCommand<CheckBox>(async (checkBox) =>
        {
            if (SearchMedicalAppointmentCondtionList == null)
            {
                return;
            }
            if (checkBox.IsChecked == true)
            {
                foreach (var item in SearchMedicalAppointmentCondtionList)
                {
                    item.FlagH = true;
                }
            }
            else
            {
                foreach (var item in SearchMedicalAppointmentCondtionList)
                {
                    item.FlagH = false;
                }
            }
            SearchMedicalAppointmentCondtionList = new ObservableCollection<MedicalAppointmentDTO>(SearchMedicalAppointmentCondtionList);
        });

        #endregion 全选I-N

        #region 选中风险因素

        /// <summary>
        /// Keeps RiskFactorStrs and RiskFactorsText in step with a ticked tree node. Null nodes and
        /// nodes whose Model is not a PECodeDictDTO are ignored.
        /// </summary>
        public RelayCommand<CodeDictTreeModel> SelectRiskFactorsCmd => new RelayCommand<CodeDictTreeModel>(async (model) =>
        {
            if (model is null)
            {
                return;
            }
            if (model.Model is PECodeDictDTO)
            {
                // The clicked node is matched by Text to a child of RiskFactorsList, so the list
                // stores the tree's own child object. RiskFactorStrs must be assigned before this
                // runs.
                var getRiskFactors = RiskFactorsList.Children.Where(o => o.Text == model?.Text).FirstOrDefault();
                // The text is rebuilt from the whole list each time. Ticking "Noise" and then
                // "Dust" gives "Noise;Dust", and unticking "Noise" afterwards leaves "Dust".
                if (model.IsChecked == true)
                {
                    RiskFactorStrs.Add(getRiskFactors);
                    RiskFactorsText = String.Join(";", RiskFactorStrs.Select(t => t.Text));
                }
                else
                {
                    // Remove takes out the first matching entry; an entry that is not in the list
                    // leaves it unchanged.
                    RiskFactorStrs.Remove(getRiskFactors);
                    RiskFactorsText = String.Join(";", RiskFactorStrs.Select(t => t.Text));
                }
            }
        });

        #endregion 选中风险因素

        #endregion 团体登记模块

        #region 团体预约

        /// <summary>获取保存数据</summary>
        public virtual ObservableCollection<MedicalAppointmentDTO> CheckSaveList { get; set; }

        /// <summary>团体登记保存到数据库的附加数据</summary>
        public virtual GroupSaveModel GroupSavemodel { get; set; }

        public RelayCommand<string> SaveCmd { get; }

        public RelayCommand<MedicalAppointmentDTO> DXCommand { get; }

        #endregion 团体预约

        #region 调用外部保存

        /// <summary>body传值体检编码</summary>
        public static string ApplicationID => System.Convert.ToString(ApplicationService.GetSession(SessionExtend.PlatformID));

        /// <summary>信息合并</summary>
        public virtual List<MedicalArchiveDTO> MergeDTO { get; set; }

        /// <summary>查询是否是全部通道开启</summary>
        public virtual List<HISContrastDTO> HISContrast { get; set; }

        /// <summary>全局的职业病判断</summary>
        public virtual bool IsOccupationalDiseases { get; set; }

        #endregion 调用外部保存

        #region 3.公共接口-参数控制模块

        /// <summary>
        /// A COM-visible toast activator identified by this fixed Guid. Its OnActivate is empty, so
        /// activating a notification runs no code in this class.
        /// </summary>
        [Guid("E343F8F2-CA68-4BF4-BB54-EEA4B3AC4A31")]
        [ComVisible(true)]
        public class MyNotificationActivator : ToastNotificationActivator
        {
            public override void OnActivate(string arguments, Dictionary<string, string> data)
            {
            }
        }

        #endregion

        #region 职业病风险因素

        /// <summary>是否显示职业病危害因素控件</summary>
        public virtual System.Windows.Visibility IsVisibility { get; set; }

        /// <summary>体检编号</summary>
        public string PECount { get; set; }

        /// <summary>风险因素</summary>
        public virtual CodeDictTreeModel RiskFactorsList { get; set; }

        /// <summary>选中的风险因素</summary>
        public virtual List<CodeDictTreeModel> RiskFactorStrs { get; set; }

        /// <summary>选择的风险因素字符串</summary>
        public virtual string RiskFactorsText { get; set; }

        #endregion 职业病风险因素
    }
}
