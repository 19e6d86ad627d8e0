/*
 * Drives the team window: it searches group registrations, loads one registration's group
 * projects, and opens a registration's detail in the shared OccupationalDiseasesViewModel. It also
 * adds or removes exam items for one person or for a range of exam numbers. GetAllRegisterInfo
 * turns every property of OccupationalDiseaseSearchDto into a string parameter, runs the search
 * and rebuilds RegisterInfoSearchList; the batch commands call it again when they finish.
 * InitOccupationalDiseaseSearchDtoAsync sets RegisterInfoRecordDto, which SearchProjectCode needs.
 * The batch commands take the typed text from SearchSelectedItemsList, the persons from
 * OccupationalDiseaseSearchDtoList, and the items from SelectedItems for removal or from the first
 * entry of ProjectCodeDtos for addition, which ChooseProjectCodeDtos fills from the projects chosen
 * on the page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.Project;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.Unit;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.TJ.Param;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Project;
using VELRINIX.PEIS.PEClient.Model;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    public partial class FunctionWindowViewModle : BaseViewModel
    {
        private readonly UnitCodeClientServices _unitCodeClientServices;
        private readonly DepartmentCodeClientServices _departmentCodeClientServices;
        private readonly TeamClientServices _teamClientServices;
        private readonly RegisterInfoClientServices _registerInfoClientServices;
        private readonly UnitGroupDetailsClientServices _unitGroupDetailsClientServices;
        private readonly CombinationDetailedClientServices _combinationDetailedClientServices;
        private readonly TJProjectCodeClientServices _tjProjectCodeClientServices;
        private readonly ProjectCodeClientServices _projectCodeClientServices;
        private readonly IMapper _mapper;

        public FunctionWindowViewModle(UnitCodeClientServices unitCodeClientServices, DepartmentCodeClientServices departmentCodeClientServices, TeamClientServices teamClientServices,
            RegisterInfoClientServices registerInfoClientServices, UnitGroupDetailsClientServices unitGroupDetailsClientServices, CombinationDetailedClientServices combinationDetailedClientServices,
            TJProjectCodeClientServices tjProjectCodeClientServices, ProjectCodeClientServices projectCodeClientServices, IMapper mapper)
        {
            _unitCodeClientServices = unitCodeClientServices;
            _departmentCodeClientServices = departmentCodeClientServices;
            _teamClientServices = teamClientServices;
            _registerInfoClientServices = registerInfoClientServices;
            _unitGroupDetailsClientServices = unitGroupDetailsClientServices;
            _combinationDetailedClientServices = combinationDetailedClientServices;
            _tjProjectCodeClientServices = tjProjectCodeClientServices;
            _projectCodeClientServices = projectCodeClientServices;
            _mapper = mapper;
        }

        /// <summary>保项：折扣超过 100% 时项目金额保持为 0，不为负</summary>
        private static void KeepAmountNonNegative(TJProjectCodeDTO projectCode)
        {
            if (projectCode.Amount < 0) projectCode.Amount = 0;
        }

        /// <summary>
        /// Replaces UnitGroupList with a new list holding the given unit's groups on each call.
        /// </summary>
        public async Task GetAllUnitGroup(string UnitNumber)
        {
            var unitGroupList = await _unitCodeClientServices.GetUnitGroup(UnitNumber);
            UnitGroupList = unitGroupList.ToList();
        }

        public async Task GetAllDepartment(string UnitNumber)
        {
            var unitDeptCodeList = await _departmentCodeClientServices.GetUnitDeptCode(UnitNumber);
            UnitDeptCodeList = unitDeptCodeList.ToList();
        }

        /// <summary>
        /// Builds the search parameters by reflection, so each public property of
        /// OccupationalDiseaseSearchDto becomes a parameter named after it; a property added to
        /// that DTO becomes a new parameter without any change here.
        /// </summary>
        public async Task GetAllRegisterInfo()
        {
            try
            {
                var parameter = new Dictionary<string, string>();
                var occupationalDiseaseSearchDtoType = OccupationalDiseaseSearchDto.GetType();
                var occupationalDiseaseSearchDtoProperties = occupationalDiseaseSearchDtoType.GetProperties();
                foreach (var item in occupationalDiseaseSearchDtoProperties)
                {
                    // Null values are sent as empty strings, so the dictionary holds a key for
                    // every property; that is why the TryGetValue checks below find the date keys
                    // whenever the DTO has those properties.
                    if (item.GetValue(OccupationalDiseaseSearchDto) != null)
                        parameter.Add(item.Name, item.GetValue(OccupationalDiseaseSearchDto).ToString());
                    else
                    {
                        parameter.Add(item.Name, "");
                    }
                }

                if (parameter.TryGetValue("EndDate", out var endDate))
                {
                    // Moves the end date to the next day and drops the time, so records from the
                    // whole last day fall before the bound. An empty end date makes
                    // Convert.ToDateTime throw, and the catch below writes that to the console and
                    // rethrows it.
                    parameter["EndDate"] = Convert.ToDateTime(endDate).AddDays(1).ToString("yyyy-MM-dd");//截止时间，时间差1天
                }

                if (parameter.TryGetValue("BeginDate", out var beginDate))
                {
                    // Rebuilds the begin date at midnight of the same day, dropping any time part.
                    // The result uses the current culture's default DateTime format, unlike the
                    // end date's fixed yyyy-MM-dd.
                    var year = Convert.ToDateTime(beginDate).Year;
                    var month = Convert.ToDateTime(beginDate).Month;
                    var day = Convert.ToDateTime(beginDate).Day;
                    var time = Convert.ToDateTime(year + "-" + month + "-" + day + " " + "00:00:00");
                    parameter["BeginDate"] = time.ToString();//开始时间
                }

                var searchResult = await _teamClientServices.SearchFindListAsync(parameter);
                // A new collection is created on each search, so the handler below is attached to
                // this instance only.
                RegisterInfoSearchList = new ObservableCollection<RegisterInfoSearchDTO>(searchResult);

                // The handler runs only on later changes, such as the Clear and Add in
                // InitOccupationalDiseaseSearchDtoAsync, not for the items loaded here. It then
                // re-sets View on every item: SortNum 1 gets the inputting icon, 4 gets the
                // checking icon, and 3 or any other value gets an empty path.
                RegisterInfoSearchList.CollectionChanged
                   += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(async delegate
                   {
                       await RegisterInfoSearchList.ToList().ForEachAsync(async item =>
                       {
                           if (item.SortNum == 1)
                           {
                               item.View = @"/Resources/Images/PENavigation/NavigationCanvasImage/ReportInputing.png";
                           }
                           else if (item.SortNum == 3)
                           {
                               item.View = "";
                           }
                           else if (item.SortNum == 4)
                           {
                               item.View = @"/Resources/Images/PENavigation/NavigationCanvasImage/ReportChecking.png";
                           }
                           else
                           {
                               item.View = "";
                           }
                       });
                   });
            }
            catch (Exception e)
            {
                // Rethrows with the stack intact, so callers such as the batch commands stop
                // before their closing SetLoadCount call and before clearing the input text.
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// 回车查询事件
        /// </summary>
        public RelayCommand<KeyEventArgs> EnterSelectCommand => new RelayCommand<KeyEventArgs>(async parameter =>
        {
            // Only the Enter key starts a search; every other key falls through the switch.
            switch (parameter.Key)
            {
                case Key.Enter:
                    await this.GetAllRegisterInfo();
                    break;
            }
        });
      

        public RelayCommand<string> SearchSelectedItemsCmd => new RelayCommand<string>(async combinationNumber =>
        {
            // The command parameter is used as the combination number to look up.
            await this.SearchProjectCode(combinationNumber);
        });

        /// <summary>
        /// 查看详情事件
        /// </summary>
        public RelayCommand<RegisterInfoSearchDTO> DetailedCmd => new RelayCommand<RegisterInfoSearchDTO>(async(registerInfoSearch) =>
        {
            // The title is set before the detail loads, and the content switches only after
            // InitPeDetail completes, so the project-adjustment view opens on the loaded
            // registration; IsOpen is set to false last.
            OccupationalDiseasesViewModel.Instance.Title = ParameterKeyWords.IsDetail;//以详情方式进入项目编辑窗口
            await OccupationalDiseasesViewModel.Instance.InitPeDetail(registerInfoSearch.RegsiterID);
            DetailedProjectCodes = await _tjProjectCodeClientServices.GetTJProjectCodeByPeid(registerInfoSearch.PEID);//此人的项目

            OccupationalDiseasesViewModel.Instance.ContentName = NavigatorParameter.IndividualProjectAdjustment;
            OccupationalDiseasesViewModel.Instance.IsOpen = false;
        });

        /// <summary>
        /// 职业病诊断检索条件
        /// </summary>
        /// <param name="peCode"></param>
        public async Task InitOccupationalDiseaseSearchDtoAsync(string peCode)
        {
            // long.Parse throws on an empty or non-numeric exam code, before anything is loaded.
            RegisterInfoRecordDto = await _registerInfoClientServices.GetRegisterInfo(long.Parse(peCode));//用于显示数据
            var unitGroupDetails = await _unitGroupDetailsClientServices.GetEntities(p => p.UnitNumber == RegisterInfoRecordDto.UnitNumber && p.UnitGroupNumber == RegisterInfoRecordDto.UnitGroupNumber);
            // Takes the location of the first unit group detail that matches both the
            // registration's unit and group, or null when none match.
            Location = unitGroupDetails.ToList().Select(p => p.Location).FirstOrDefault();
            var registerInfoSearch = _mapper.Map<RegisterInfoSearchDTO>(RegisterInfoRecordDto);
            registerInfoSearch.Location = Location;
            // Clear followed by Add leaves exactly one row, the mapped registration with its
            // location. Both raise CollectionChanged, so a handler attached by GetAllRegisterInfo
            // re-sets the View icons.
            RegisterInfoSearchList.Clear();
            RegisterInfoSearchList.Add(registerInfoSearch);
        }

        /// <summary>
        /// 获取某个单位单位的项目
        /// </summary>
        /// <param name="searchName"></param>
        public async Task SearchProjectCode(string searchName)
        {
            //分别获取得到项目集合和套餐集合
            var combinationDetails = await _combinationDetailedClientServices.GetEntities(p => p.CombinationNumber == searchName);
            // Needs RegisterInfoRecordDto, which InitOccupationalDiseaseSearchDtoAsync sets;
            // called before that, it throws on the null record. Only the group number is matched
            // here, not the unit number. The group's project list is a comma-separated string with
            // blanks dropped, e.g. "A1,,B2," becomes A1 and B2. A missing detail or list gives an
            // empty list.
            var unitGroupDetails = await _unitGroupDetailsClientServices.GetEntities(p => p.UnitGroupNumber == RegisterInfoRecordDto.UnitGroupNumber);
            //去除已选中的项目编号，得到源单位的项目
            //将预约记录表中获取到的项目编码去除单位维护表中已经添加的项目
            var valuesInfo = unitGroupDetails.ToList().Select(p => p.ProjectCodeList).FirstOrDefault()?.Split(',').Where(value => !string.IsNullOrWhiteSpace(value)).ToList() ?? new List<string>();
            // Each search shows only this combination's items.
            SelectedItems.Clear();
            CombinationDetails.Clear();

            foreach (var combinationDetailedDTO in combinationDetails)
            {
                // Each combination item that appears in the group's list becomes a new
                // SelectedItems entry holding only its project number.
                valuesInfo.ForEach(projectInfo =>
                {
                    if (combinationDetailedDTO.ProjectItemNumber == projectInfo)
                    {
                        SelectedItems.Add(new TJProjectCodeDTO { ProjectNumber = projectInfo });
                    }
                });
               
                //将IsExistDb设置为True
                combinationDetailedDTO.IsExistDb = true;
                // Every combination item is appended to CombinationDetails, matched or not, and
                // marked as already stored.
                CombinationDetails.Add(combinationDetailedDTO);
            }

            // These four lists are cleared after the search, so any earlier addition choices are
            // discarded.
            ProjectCodeKeepList.Clear();
            SelectedItemsKeep.Clear();
            CombinationList.Clear();
            ProjectCodeDtos.Clear();
        }

        /// <summary>
        /// 选择加项项目：页面上选中的项目按项目目录（第一个客户登记日期时的价格）放入 ProjectCodeDtos；
        /// 目录中没有的项目原样放入
        /// </summary>
        public async Task ChooseProjectCodeDtos(List<TJProjectCodeDTO> chosen)
        {
            var projectCodeDtos = new List<TJProjectCodeDTO>();
            foreach (var item in chosen)
            {
                projectCodeDtos.Add(await _projectCodeClientServices.GetProjectInfo(item.ProjectNumber, OccupationalDiseaseSearchDtoList.FirstOrDefault()?.RegsiterDate) ?? item);
            }
            ProjectCodeDtos = projectCodeDtos;
        }

        /// <summary>
        /// 批量减项
        /// </summary>
        public RelayCommand<string> BatchBeductionCmd => new RelayCommand<string>(async searchSelectedItemsList =>
        {
            // At least one person must be listed, because the one-or-two-part case below removes
            // items from the first person in the list.
            if (OccupationalDiseaseSearchDtoList.Count == 0)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("客户列表无客户不可操作！");
                return;
            }

            var dataResult =
                await App.ShowMessageAsync("提示", $"减项后体检编号为：{SearchSelectedItemsList}的人减项为：{SelectedItems.Count}", Core.Enums.GrowlType.Confirm);
            if (dataResult == DevExpress.Xpf.Core.MessageBoxResult.OK)
            {
                // Splits on full-width or ASCII commas and keeps empty parts, so the part count
                // picks the mode: one or two parts (or no text) act on the first listed person and
                // three parts act on a range. Any other count removes nothing but still reloads below.
                var inputInfo = (SearchSelectedItemsList ?? string.Empty).Split(new[] { '，', ',' }, StringSplitOptions.None);
                switch (inputInfo.Length)
                {
                    case 1:
                    case 2:
                        {
                            foreach (var selectedItem in SelectedItems)
                            {
                                // Removes every SelectedItems entry from that one person, with one
                                // call per item; the call results are not checked.
                                await _tjProjectCodeClientServices.DeleteTJProjectCode(selectedItem, OccupationalDiseaseSearchDtoList.FirstOrDefault().PEID);
                            }
                        }
                        break;
                    case 3:
                        {
                            //截取体检号和项目
                            long.TryParse(inputInfo[1], out var start);
                            // The first part is not read; parts two and three are the range
                            // bounds, and a part that fails to parse becomes 0. For input
                            // "x,1001,1005", each selected item is removed from every listed exam
                            // number from 1001 to 1005 inclusive, while a reversed range such as
                            // "x,1005,1001" matches nobody.
                            long.TryParse(inputInfo[2], out var end);

                            var peidsInRange = OccupationalDiseaseSearchDtoList.Select(p => p.PEID)
                                 .Where(p => start <= p && p <= end).ToList();

                            //批量操作
                            foreach (var item in peidsInRange)
                            {
                                foreach (var selectedItem in SelectedItems)
                                {
                                    //删除数据
                                    await _tjProjectCodeClientServices.DeleteTJProjectCode(selectedItem, item);
                                }
                            }
                        }
                        break;
                }
                // The list is reloaded after the removals, and the input is cleared only after the
                // reload returns.
                VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount(2, "加载中...");
                await GetAllRegisterInfo();
                VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount();
                SearchSelectedItemsList = null;
            }
        });

        /// <summary>
        /// 批量加项
        /// </summary>
        public RelayCommand<string> BatchIncreaseCmd => new RelayCommand<string>(async searchSelectedItemsList =>
        {
            if (OccupationalDiseaseSearchDtoList.Count == 0)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("客户列表无客户不可操作！");
                return;
            }
            // Both modes add the first entry of ProjectCodeDtos, so at least one must be chosen.
            if (ProjectCodeDtos.Count == 0)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("加项项目为空不可操作！");
                return;
            }

            var dataResult =
                await App.ShowMessageAsync("提示", $"加项后体检编号为：{SearchSelectedItemsList}的人加项为：{ProjectCodeDtos.Count}", Core.Enums.GrowlType.Confirm);
            if (dataResult == DevExpress.Xpf.Core.MessageBoxResult.OK)
            {
                // This split uses the default options, which also keep empty parts, so the part
                // counts mean the same as for removal: one or two parts (or no text) add to the
                // first listed person, and three parts add to a range.
                var inputInfoList = (SearchSelectedItemsList ?? string.Empty).Split(new[] { '，', ',' }).ToList();
                switch (inputInfoList.Count)
                {
                    case 1:
                    case 2:
                        {
                            // Loads the items this person already has; their summed amount is the
                            // base for the department-discount change below.
                            var tJProjectCodeDTOList = await _tjProjectCodeClientServices.GetTJProjectCodeByPeid(OccupationalDiseaseSearchDtoList.FirstOrDefault().PEID);

                            //判断是否和个人体检项目重复；同时添加的时候，是否进行了金额拆分
                            var sumAmounts = tJProjectCodeDTOList.Sum(p => p.Amount);

                            //去重
                            var projectCode = _mapper.Map<TJProjectCodeDTO>(ProjectCodeDtos.FirstOrDefault());
                            // Only a copy of the first entry of ProjectCodeDtos is added. If the person
                            // already has an item with the same project number, nothing is stored
                            // and a warning is shown instead.
                            if (tJProjectCodeDTOList.FirstOrDefault(p => p.ProjectNumber == projectCode.ProjectNumber) == null)
                            {
                                // Applies the entry's percentage discount to its amount; only the
                                // copy is changed, so the ProjectCodeDtos entry keeps its amount.
                                projectCode.Amount = projectCode.Amount * (1 - projectCode.Discount / 100);
                                KeepAmountNonNegative(projectCode);//保项逻辑
                                // An entry whose class name and project name are both the subtotal
                                // label is stored with amount 0.
                                if (projectCode.ClassName == "小计" && projectCode.ProjectName == "小计")
                                {
                                    projectCode.Amount = 0; //如果是合同单位下的所有项目小计=0
                                }

                                // For a department-discount entry, the change is the new amount
                                // minus the person's existing total, e.g. 180 against 500 already
                                // recorded gives -320. For any other remark the change is 0 and
                                // IsAmountcombined becomes 1, which sends a hidden entry into the
                                // next branch.
                                if (projectCode.Remark == "本科室打折")
                                {
                                    projectCode.AmountChange = projectCode.Amount - sumAmounts;
                                }
                                else
                                {
                                    projectCode.AmountChange = 0; //金额拆分设置为0
                                    projectCode.IsAmountcombined = 1;//不进行金额拆分
                                }
                                // A hidden entry with IsAmountcombined 1 is charged as the change
                                // against its main project. The base is the person's stored amount
                                // for that project when present; otherwise it is the project's
                                // retail price for the first listed person's registration date.
                                // For example, 180 against a stored 150 gives 30.
                                if (projectCode.Display == 0 && projectCode.IsAmountcombined == 1)//项目隐藏数小计主项
                                {
                                    var amountInformation = 0.0m;
                                    var projectInfo = await _projectCodeClientServices.GetProjectInfo(projectCode.ProjectNumber, OccupationalDiseaseSearchDtoList.FirstOrDefault()?.RegsiterDate);
                                    var projectCodeSubtraction = tJProjectCodeDTOList.FirstOrDefault(p => p.ProjectNumber == projectInfo.ProjectNumber);
                                    if (projectCodeSubtraction != null)
                                    {
                                        amountInformation = projectCodeSubtraction.Amount;
                                        projectCode.AmountChange = projectCode.Amount - projectCodeSubtraction.Amount;
                                    }
                                    else
                                    {
                                        amountInformation = projectInfo.RetailPrice;
                                    }
                                    // The final change comes from whichever amount was chosen
                                    // above. The remark is replaced as well, so the
                                    // department-discount remark no longer applies when the item
                                    // is stored.
                                    projectCode.Remark = $"{projectCode.ProjectName}项目隐藏数小计主项";//备注信息修改为隐藏主项
                                    projectCode.AmountChange = projectCode.Amount - amountInformation;//修改为主项的金额变更
                                }
                                else if (projectCode.Remark == "本科室打折" && projectCode.IsAmountcombined == 0)
                                {
                                    // Reached only for a department-discount entry whose
                                    // IsAmountcombined arrived as 0. The entry becomes its own
                                    // combined head, and its amount grows by the existing
                                    // uncombined department-discount items under that head, e.g.
                                    // 180 plus 60 stored gives 240 as both the change and the
                                    // amount.
                                    projectCode.ProjectCombinedNumber = projectCode.ProjectNumber;
                                    projectCode.ProjectCombinedName = projectCode.ProjectName;
                                    //拿当前计算的总额-前面已经有的金额，得到合并后的金额
                                    //在数据库金额的基础上进行相加
                                    var data = tJProjectCodeDTOList.Where(p => p.ProjectCombinedNumber == projectCode.ProjectNumber && p.IsCombined == 0 && p.Remark == "本科室打折").ToList().Sum(p => p.Amount);
                                    projectCode.AmountChange = projectCode.Amount + data;
                                    projectCode.Amount = projectCode.AmountChange;


                                }
                                else if (projectCode.IsCombined == 0 && projectCode.Remark != "本科室打折")
                                {
                                    // A visible entry with another remark and IsCombined 0 becomes
                                    // its own combined head and is stored with amount 0.
                                    projectCode.ProjectCombinedNumber = projectCode.ProjectNumber;
                                    projectCode.ProjectCombinedName = projectCode.ProjectName;
                                    projectCode.Amount = 0;//子项剥离主项后，显示的金额为0
                                }
                                // Each add result is appended to AddedProjectList before its code
                                // is checked. On -1 the error is shown and the command ends
                                // without the reload below, leaving the input text in place.
                                projectCode.PEID = OccupationalDiseaseSearchDtoList.FirstOrDefault().PEID;//加给此人
                                var result = await _tjProjectCodeClientServices.Add(projectCode);
                                AddedProjectList.Add(result.AddedProject);
                                if (result.ResultCode == -1)
                                {
                                    ErrorNotificationAsync(result.ResultMessage);
                                    return;
                                }


                            }
                            else
                            {
                                // For an existing item, SetLoadCount is first called with no
                                // arguments and the warning is shown; the list is still reloaded
                                // afterwards.
                                VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount();
                                await App.ShowMessageAsync("提示", $"{projectCode.ProjectName}项目已经存在", Core.Enums.GrowlType.Warning);
                            }

                            VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount(2, "加载中...");
                            await GetAllRegisterInfo();
                            VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount();
                            SearchSelectedItemsList = null;
                        }
                        break;
                    case 3:
                        {
                            //截取体检号和项目
                            long.TryParse(inputInfoList[1], out var start);
                            long.TryParse(inputInfoList[2], out var end);

                            // Range mode works as in removal: parts two and three are inclusive
                            // exam-number bounds, and the first part is not read. The loading
                            // count is then set to the number of persons in range, and each loop
                            // pass ends with one SetLoadCount call that has no arguments.
                            var peidsInRange = OccupationalDiseaseSearchDtoList.Select(p => p.PEID)
                                .Where(p => start <= p && p <= end).ToList();

                            //批量操作--进度条显示
                            VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount(peidsInRange.Count, "加载中...");
                            //批量操作
                            foreach (var item in peidsInRange)
                            {

                                // Each person's own items are loaded, so the duplicate check and
                                // the existing total apply per person. projectCode is a fresh copy
                                // of the ProjectCodeDtos entry for each person, so the amount and
                                // remark changes made for earlier persons do not carry over.
                                var tJProjectCodeDTOList = await _tjProjectCodeClientServices.GetTJProjectCodeByPeid(item);
                                //判断是否和个人体检项目重复；同时添加的时候，是否进行了金额拆分
                                var sumAmounts = tJProjectCodeDTOList.Sum(p => p.Amount);
                                //去重
                                var projectCode = _mapper.Map<TJProjectCodeDTO>(ProjectCodeDtos.FirstOrDefault());
                                if (tJProjectCodeDTOList.FirstOrDefault(p => p.ProjectNumber == projectCode.ProjectNumber) == null)
                                {
                                    projectCode.Amount = projectCode.Amount * (1 - projectCode.Discount / 100);
                                    KeepAmountNonNegative(projectCode);//保项逻辑
                                    if (projectCode.ClassName == "小计" && projectCode.ProjectName == "小计")
                                    {
                                        projectCode.Amount = 0; //如果是合同单位下的所有项目小计=0
                                    }

                                    if (projectCode.Remark == "本科室打折")
                                    {
                                        projectCode.AmountChange = projectCode.Amount - sumAmounts;
                                    }
                                    else
                                    {
                                        projectCode.AmountChange = 0; //金额拆分设置为0
                                        projectCode.IsAmountcombined = 1;//不进行金额拆分
                                    }
                                    if (projectCode.Display == 0 && projectCode.IsAmountcombined == 1)//项目隐藏数小计主项
                                    {
                                        var amountInformation = 0.0m;
                                        // The registration date comes from the person in this pass.
                                        var projectInfo = await _projectCodeClientServices.GetProjectInfo(projectCode.ProjectNumber, OccupationalDiseaseSearchDtoList.FirstOrDefault(p => p.PEID == item)?.RegsiterDate);
                                        var projectCodeSubtraction = tJProjectCodeDTOList.FirstOrDefault(p => p.ProjectNumber == projectInfo.ProjectNumber);
                                        if (projectCodeSubtraction != null)
                                        {
                                            amountInformation = projectCodeSubtraction.Amount;
                                            projectCode.AmountChange = projectCode.Amount - projectCodeSubtraction.Amount;
                                        }
                                        else
                                        {
                                            amountInformation = projectInfo.RetailPrice;
                                        }
                                        projectCode.Remark = $"{projectCode.ProjectName}项目隐藏数小计主项";//备注信息修改为隐藏主项
                                        projectCode.AmountChange = projectCode.Amount - amountInformation;//修改为主项的金额变更
                                    }
                                    else if (projectCode.Remark == "本科室打折" && projectCode.IsAmountcombined == 0)
                                    {
                                        projectCode.ProjectCombinedNumber = projectCode.ProjectNumber;
                                        projectCode.ProjectCombinedName = projectCode.ProjectName;
                                        //拿当前计算的总额-前面已经有的金额，得到合并后的金额
                                        //在数据库金额的基础上进行相加
                                        var data = tJProjectCodeDTOList.Where(p => p.ProjectCombinedNumber == projectCode.ProjectNumber && p.IsCombined == 0 && p.Remark == "本科室打折").ToList().Sum(p => p.Amount);
                                        projectCode.AmountChange = projectCode.Amount + data;
                                        projectCode.Amount = projectCode.AmountChange;


                                    }
                                    else if (projectCode.IsCombined == 0 && projectCode.Remark != "本科室打折")
                                    {
                                        projectCode.ProjectCombinedNumber = projectCode.ProjectNumber;
                                        projectCode.ProjectCombinedName = projectCode.ProjectName;
                                        projectCode.Amount = 0;//子项剥离主项后，显示的金额为0
                                    }
                                    projectCode.PEID = item;//加给此人
                                    var result = await _tjProjectCodeClientServices.Add(projectCode);
                                    AddedProjectList.Add(result.AddedProject);
                                    if (result.ResultCode == -1)
                                    {
                                        ErrorNotificationAsync(result.ResultMessage);
                                        // A failed add stops the range at this person: later
                                        // persons are not processed, and the list is reloaded below,
                                        // which also ends the loading count.
                                        break;
                                    }


                                }
                                else
                                {
                                    VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount();
                                    await App.ShowMessageAsync("提示", $"{projectCode.ProjectName}项目已经存在", Core.Enums.GrowlType.Warning);
                                }
                                VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount();
                            }

                            // After the loop the list is reloaded and the input cleared, as in the
                            // single-person case.
                            VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount(2, "加载中...");
                            await GetAllRegisterInfo();
                            VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount();
                            SearchSelectedItemsList = null;
                        }
                        break;
                }
            }
        });

        /// <summary>
        /// GetAllRegisterInfo replaces this instance on each search, while
        /// InitOccupationalDiseaseSearchDtoAsync clears and refills it.
        /// </summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchList { get; set; } = new ObservableCollection<RegisterInfoSearchDTO>();

        public virtual List<UnitCodeDTO> UnitCodeList { get; set; }

        public virtual string UnitNumber { get; set; }
        public virtual string GroupNumber { get; set; }
        public virtual List<UnitGroupDTO> UnitGroupList { get; set; }
        public virtual List<UnitDeptCodeDTO> UnitDeptCodeList { get; set; }
        public virtual RegisterInfoDTO RegisterInfoSearchDto { get; set; } = new RegisterInfoDTO();

        /// <summary>
        /// SearchProjectCode refills this list, and BatchBeductionCmd removes each of its
        /// entries from the chosen persons.
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItems { get; set; } = new ObservableCollection<TJProjectCodeDTO>();//存储左移查询的项目

        public virtual ObservableCollection<TJProjectCodeDTO> ProjectCodeKeepList { get; set; } = new ObservableCollection<TJProjectCodeDTO>();
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItemsKeep { get; set; } = new ObservableCollection<TJProjectCodeDTO>();

        public virtual ObservableCollection<TJProjectCodeDTO> CombinationList { get; set; } = new ObservableCollection<TJProjectCodeDTO>();//存储左移查询的套餐参数

        /// <summary>
        /// 全部体检项目
        /// </summary>
        public virtual List<TJProjectCodeDTO> ProjectCodeDtos { get; set; } = new List<TJProjectCodeDTO>();
        /// <summary>
        /// 详情：双击的客户的项目
        /// </summary>
        public virtual List<TJProjectCodeDTO> DetailedProjectCodes { get; set; }
        /// <summary>
        /// 左侧检索的项目
        /// </summary>
        public virtual List<CombinationDetailedDTO> CombinationDetails { get; set; } = new List<CombinationDetailedDTO>();

        /// <summary>
        /// Set by InitOccupationalDiseaseSearchDtoAsync; SearchProjectCode reads its group number.
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoRecordDto { get; set; }//体检号查询的对象
        public virtual string PECode { get; set; }
         /// <summary>
         /// The batch commands split this text on commas and set it to null after a run that
         /// completes.
         /// </summary>
         public virtual string SearchSelectedItemsList { get; set; }//批量加减项的输入文本

        /// <summary>检索条件：其每个属性即一个查询参数</summary>
        public virtual RegisterInfoSearchDTO OccupationalDiseaseSearchDto { get; set; } = new RegisterInfoSearchDTO();

        /// <summary>批量加减项的人员</summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> OccupationalDiseaseSearchDtoList { get; set; } = new ObservableCollection<RegisterInfoSearchDTO>();

        /// <summary>加项所得的项目</summary>
        public virtual List<TJProjectCodeDTO> AddedProjectList { get; set; } = new List<TJProjectCodeDTO>();

        /// <summary>体检地点</summary>
        public virtual string Location { get; set; }
    }
}
