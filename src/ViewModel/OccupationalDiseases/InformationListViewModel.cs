/*
 * Holds the state and commands for registering a person for an occupational-health check-up and
 * for looking them up. InitAsync loads the lookup lists and the register list. Most commands read,
 * replace or map into the current record, RegisterInfoRecordDto. After a lookup by card number,
 * certificate, PE code or list row, the code reloads groups, dictionaries and group items from the
 * record's UnitNumber and GroupNumber, so those fields must be filled first. Search commands
 * filter fetched items, plans or kept items into bound collections. SaveCmd posts the record,
 * reloads the register list and previews an invoice.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using VELRINIX.PEIS.DTO;
using GalaSoft.MvvmLight.Command;
using AutoMapper;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Project;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Media;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.PEClient.Model;
using VELRINIX.PEIS.PEClient.PERes;
using System.Windows.Input;
using System.Net.Http;
using VELRINIX.PEIS.PEClient.PERes.HttpClinet;
using Newtonsoft.Json.Linq;
using NPOI.XSSF.UserModel;
using System.Data;

using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Documents;
using ExcelColor = System.Windows.Media.Color;  // 使用别名解决冲突
using System.Drawing;
using Image = System.Drawing.Image;
using PE.WebAPI.Models;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases
{
    public class InformationListViewModel : ViewModelBase
    {
        public InformationListViewModel(IMapper mapper)
        {
            Mapper = mapper;
        }

        private IMapper Mapper { get; }

        /// <summary>工种列表（GetAllDepartment 所取）</summary>
        public virtual ObservableCollection<PECodeDictDTO> JobList { get; set; }

        /// <summary>
        /// Loads each lookup list one request after another. GetAllRegisterInfo is started without
        /// await, so the register list loads alongside the later requests, and InitAsync can finish
        /// before that list arrives.
        /// </summary>
        public async Task InitAsync()
        {
            UnitCodeList = await HttpUnit.QueryListPost("0");
            CertificatesTypeList = await HttpDicts.QueryListPost((int)EnumDictType.CertificateType);
            MaritalStatusList = await HttpDicts.QueryListPost((int)EnumDictType.Married);
            RegisterInfoRecordDto.ProfessionID = "99";
            UnitNumberVisibility = Visibility.Hidden;
            GetAllRegisterInfo();//加载体检人员记录
            DepartmentCodeList = await HttpDepartment.QueryList();
            JobStateList = await HttpDicts.QueryListPost((int)EnumDictType.JobState);//职业状态 JobState = 49,
            HISContrast = await HttpHISContrast.QueryList(); //医保病人类别对照
        }
        /// <summary>
        /// Swaps in a new collection instead of clearing the old one, so bindings see the change
        /// through the property.
        /// </summary>
        public async Task GetAllRegisterInfo()
        {
            RegisterInfoSearchList = new ObservableCollection<RegisterInfoSearchDTO>(await HttpGroupRegister.GetAllRegisterInfo());
        }
        /// <summary>
        /// Rebuilds WorkTypeList from CodeDictList entries with both OccupationFlag and
        /// IsUserDefined set. CodeDictList starts empty and is filled by GetAllDepartment, so until
        /// that runs the result is empty.
        /// </summary>
        public void AllWorkType()
        {
            WorkTypeList = new ObservableCollection<PECodeDictDTO>(CodeDictList.Where(m => m.OccupationFlag == true && m.IsUserDefined == true));
        }
        /// <summary>
        /// 获取照片
        /// </summary>
        public virtual ImageSource Picture { get; set; }
        /// <summary>
        /// Loads the groups of the given employer number into UnitGroupList, which the group picker
        /// reads.
        /// </summary>
        public async Task GetAllUnitGroup(string UnitNumber)
        {
            UnitGroupList = await HttpUnitGroup.QueryListAsync(UnitNumber);
        }
        /// <summary>
        /// 工种过滤
        /// </summary>
        /// <param name="workName"></param>
        public void FilterWorkTypeList(string workName)
        {
            // Uses the same base filter as AllWorkType. This differs from GetAllDepartment, which
            // fills WorkTypeList by job-type parent id.
            var result = CodeDictList.Where(m => m.OccupationFlag == true && m.IsUserDefined == true);
            // The match is a case-insensitive substring test because both sides are upper-cased.
            // For example, "weld" matches "Welder". workName must not be null, because ToUpper is
            // called on it.
            WorkTypeList = new ObservableCollection<PECodeDictDTO>(result.Where(m => m.Name.ToUpper().Contains(workName.ToUpper())));
        }
        public async Task GetAllUnitGroupDetails(string groupNumber)
        {
            // AutoMapper maps the group's items into ProjectCodeDtos and creates the list when it
            // is still null. The search commands and SearchProjectCode then filter this list.
            ProjectCodeDtos = Mapper.Map(await HttpGroupDetails.QueryList(groupNumber), ProjectCodeDtos);
        }
        public async Task GetAllDepartment(string UnitNumber)
        {
            //项目分类
            string strPid = ((int)EnumDictType.ProjCategory).ToString();
            // Makes one dictionary request for three parent ids joined by commas. The lines below
            // split the result by Pid into separate lists.
            List<PECodeDictDTO> dtos = await HttpDicts.QueryListPost(strPid + "," + (int)EnumDictType.CertificateType + "," + ((int)EnumDictType.JobType).ToString());
            //项目分类
            CodeDictList = dtos.Where(m => m.Pid == strPid).ToList();
            // Overwrites the certificate types that InitAsync loaded, using the entries returned
            // by this request.
            CertificatesTypeList = dtos.Where(m => m.Pid == ((int)EnumDictType.CertificateType).ToString()).ToList();
            IEnumerable<PECodeDictDTO> tepmJobTypeList = dtos.Where(m => m.Pid == ((int)EnumDictType.JobType).ToString());
            WorkTypeList = new ObservableCollection<PECodeDictDTO>(tepmJobTypeList);
            // JobList refers to the same collection instance. When AllWorkType or
            // FilterWorkTypeList later replaces WorkTypeList, JobList still holds this job-type
            // list.
            JobList = WorkTypeList;
            //危害因素2018-11-7修改为下拉树结构
            CodeDictTreeModel rootCode = new CodeDictTreeModel();
            rootCode.Header = "危害因素";
            rootCode.IsExpanded = true;
            var rootList = CodeDictList.Where(m => m.Pid == strPid);
            foreach (PECodeDictDTO hazardFactor in rootList)
            {
                rootCode.Children.Add(new CodeDictTreeModel { Header = hazardFactor.Name, Code = hazardFactor.Code });
            }
            // Replaces the whole tree object, so the hazard-factor picker is rebuilt every time
            // GetAllDepartment runs.
            RiskFactorsList = rootCode;

            DepartmentCodeList = await HttpDepartment.QueryList();
            // The employer-specific department list comes from the server and is keyed by the
            // UnitNumber argument.
            UnitDeptCodeList = await HttpUnitDept.GetByUnitNumber(UnitNumber);//科室
        }
        /// <summary>
        /// Maps the flat list to tree models and hangs all of them directly under one unnamed root.
        /// Pid is not used to nest them. The returned collection always holds exactly that one
        /// root.
        /// </summary>
        public ObservableCollection<CodeDictTreeModel> treeSelects(List<PECodeDictDTO> query)
        {

            ObservableCollection<CodeDictTreeModel> treeList = new ObservableCollection<CodeDictTreeModel>();
            //查询并转换成新的dtos
            var treeDtos = Mapper.Map<ObservableCollection<CodeDictTreeModel>>(query);
            //新的根结点对象，存储树结构的根
            CodeDictTreeModel rootTreeModel = new CodeDictTreeModel();
            //将转换后的dto集合给根对象做子集
            rootTreeModel.Children = treeDtos;
            treeList.Add(rootTreeModel);
            return treeList;
        }
        /// <summary>
        /// 根据pid与拼音获取代码表数据
        /// </summary>
        /// <param name="pinyin"></param>
        /// <returns></returns>
        public List<PECodeDictDTO> GetPECodeDictDtoByPidPinyin(string pinyin)
        {
            // Matches the pinyin text case-insensitively among entries whose Pid is "94". pinyin
            // must be non-null, and so must the Pinyin of those entries, because ToLower is called
            // on both.
            List<PECodeDictDTO> pecodeDictDtos = CodeDictList.Where(m => m.Pid == ((int)EnumDictType.ProjCategory).ToString() && m.Pinyin.ToLower().Contains(pinyin.ToLower())).ToList();
            return pecodeDictDtos;
        }

        /// <summary>
        /// 获取最新照片
        /// </summary>
        /// <returns></returns>
        public async Task GetHeadPortrait()
        {
            // Fetches the portrait by the current record's RegNumber, so the record must be loaded
            // first. DetailedCmd calls this only after it fetches the record.
            Picture = await ImageHelper.GetHeadPortrait(RegisterInfoRecordDto.RegNumber);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public RelayCommand<RegisterInfoDTO> DeleteCmd
        {
            get
            {
                // A new command instance is built on every read of the property.
                return new RelayCommand<RegisterInfoDTO>(async (registerInfoDto) =>
                {
                    // Posts the row for deletion and shows the server's message whether or not
                    // Success is true.
                    JsonDataResult result = await HttpGroupRegister.DelPost(registerInfoDto);
                    MessageBox.Show(result.Message);
                });
            }
        }
        public async Task InitOccupationalDiseaseSearchDtoAsync(string peCode)
        {
            // Looks up a registration by PE code. When nothing is found it returns and leaves the
            // current record and item list unchanged.
            RegisterInfoDTO registerInfoDto = await HttpGroupRegister.GetRegisterInfoDTOPost(new QueryRegisterInfoModel() { PECode = peCode });
            if (registerInfoDto == null)
                return;
            // The group items are loaded before the record is assigned, so the items are already
            // in place when the new record appears.
            ProjectCodeDtos = Mapper.Map(await HttpGroupDetails.QueryList(registerInfoDto.GroupNumber), ProjectCodeDtos);
            RegisterInfoRecordDto = registerInfoDto;
        }
        public RelayCommand<RegisterInfoSearchDTO> DetailedCmd
        {
            get
            {
                return new RelayCommand<RegisterInfoSearchDTO>(async (header) =>
                {
                    // Fetches the full record for the clicked row by RegNumber and replaces the
                    // current record instance.
                    RegisterInfoRecordDto = await HttpGroupRegister.GetRegisterInfoDTOPost(new QueryRegisterInfoModel() { RegNumber = (int)header.RegNumber });
                    // Copies the row's mapped members onto the fetched record, so for those
                    // members the list row's values win over the fetched ones.
                    Mapper.Map(header, RegisterInfoRecordDto);
                    PECode = RegisterInfoRecordDto.PECode;
                    RegisterInfoRecordDto = Mapper.Map(RegisterInfoRecordDto, RegisterInfoRecordDto);
                    // Both properties now point to the same object, so edits made through one show
                    // through the other.
                    RegisterInfoSearchDto = RegisterInfoRecordDto;
                    // The order matters. The portrait needs RegNumber, the groups and dictionaries
                    // need UnitNumber, and the items need GroupNumber, all taken from the record
                    // loaded above.
                    await GetHeadPortrait();
                    await GetAllUnitGroup(RegisterInfoRecordDto.UnitNumber);
                    await GetAllDepartment(RegisterInfoRecordDto.UnitNumber);

                    await GetAllUnitGroupDetails(RegisterInfoRecordDto.GroupNumber);

                    // Picks the newest HIS contrast entry for this PE code by CreatedOn and falls
                    // back to an empty outpatient number when there is none. HISContrast is loaded
                    // by InitAsync, so that must have completed first.
                    var patientTypeDict = HISContrast.Where(m => m.PECode == PECode).OrderByDescending(n => n.CreatedOn).FirstOrDefault();
                    string outpatientNumber = patientTypeDict == null ? "" : patientTypeDict.OutpatientNumber;
                    //查询绿色通道人员
                    GreenChannelPersonBasicInfo greenChannelPersonBasicInfo = await Http.PostAsync<GreenChannelPersonBasicInfo>("GetGreenChannelPersonBasicInfo", new BasicInfo { CardNumber = RegisterInfoRecordDto.VisitCardNo, OutpatientNumber = outpatientNumber, InpatientNumber = "", PECode = PECode });
                    // The green-channel reply is handed to SetGreenChannelPersonInfo together with
                    // the current record.
                    greenChannelPersonBasicInfo.SetGreenChannelPersonInfo(RegisterInfoRecordDto);
                    RaisePropertyChanged(nameof(RegisterInfoRecordDto));
                });
            }
        }
        public RelayCommand<string> GetSickFromCardCmd
        {
            get
            {
                return new RelayCommand<string>(async (parameter) =>
                {
                    // The card number must be present and exactly 18 characters long. An empty
                    // string fails the length check, and a 15-character number is rejected with
                    // the same message.
                    if (RegisterInfoRecordDto.VisitCardNo == null)
                    {
                        MessageBox.Show("请输入身份证号!");
                        return;
                    }
                    if (RegisterInfoRecordDto.VisitCardNo.Length != 18)
                    {
                        MessageBox.Show("身份证位数需要是18位!");
                        return;
                    }

                    // Looks up the patient in the hospital system by card number.
                    SickBasicInfo sickBasicInfo = await Http.GetAsync<SickBasicInfo>("SickBasicInfo?cardNO=" + RegisterInfoRecordDto.VisitCardNo);

                    if (sickBasicInfo == null)
                    {
                        // When the card has no hospital record, the number is cleared so the user
                        // must enter it again.
                        RegisterInfoRecordDto.VisitCardNo = null;
                        RaisePropertyChanged(nameof(RegisterInfoRecordDto));
                        MessageBox.Show("该号码未建档!");
                        return;
                    }

                    // Checks for an existing registration by the hospital patient number before
                    // creating a new one, so the same patient is not inserted twice.
                    RegisterInfoDTO registerInfoDto = await HttpGroupRegister.GetRegisterInfoDTOPost(new QueryRegisterInfoModel() { VisitNumber = sickBasicInfo.patientNo });
                    if (registerInfoDto != null)
                    {
                        MessageBox.Show("病人已登记!");
                        // Maps the stored registration into the existing record instance instead
                        // of replacing it. Groups, dictionaries and items are then reloaded from
                        // its UnitNumber and GroupNumber.
                        Mapper.Map(registerInfoDto, RegisterInfoRecordDto);
                        RaisePropertyChanged(nameof(RegisterInfoRecordDto));
                        await GetAllUnitGroup(RegisterInfoRecordDto.UnitNumber);
                        await GetAllDepartment(RegisterInfoRecordDto.UnitNumber);
                        await GetAllUnitGroupDetails(RegisterInfoRecordDto.GroupNumber);
                        return;
                    }
                    else
                    {
                        //将获取到的HIS病人信息赋值到体检人员上 
                        RegisterInfoRecordDto.SickBasicInfoSetRegisterInfoDTO(sickBasicInfo);
                        RaisePropertyChanged(nameof(RegisterInfoRecordDto));
                        // Only groups and dictionaries are reloaded here. The group items are not
                        // loaded on this path.
                        await GetAllUnitGroup(RegisterInfoRecordDto.UnitNumber);
                        await GetAllDepartment(RegisterInfoRecordDto.UnitNumber);
                        //查询完数据通过WCF需要将UploadType赋值为UploadDataEnum.INSERT表示新增数据
                        RegisterInfoRecordDto.UploadType = UploadDataEnum.INSERT;
                        if (RegisterInfoRecordDto.IfHYLC == 1)
                        {
                            // The server receives the patient number and current age. When it
                            // answers, the returned age replaces the record's Age before the
                            // insert.
                            ApplyFormInfo applyFormInfo = await Http.PostAsync<ApplyFormInfo>("GeneratePENumberHYLC", new { sickBasicInfo.patientNo, Age = RegisterInfoRecordDto.Age });
                            if (applyFormInfo != null)
                            {
                                RegisterInfoRecordDto.Age = Convert.ToInt32(applyFormInfo.age);
                            }
                        }
                        //将数据插入到体检人员表中
                        RegisterInfoRecordDto.IsOccupationalDiseases |= IsOccupationalDiseases;
                        JsonDataResult resultInsert = await HttpGroupRegister.Insert(new POSTRegisterModel() { RegisterInfoDto = RegisterInfoRecordDto, OutpatientData = new List<MedicalRecordDetailDTO>() });
                        if (resultInsert.Success == false)
                        {
                            MessageBox.Show(resultInsert.Message);
                            return;
                        }
                        //将插入返回的体检人员插入到界面
                        Mapper.Map(resultInsert.Data, RegisterInfoRecordDto);
                        RaisePropertyChanged(nameof(RegisterInfoRecordDto));
                        MessageBox.Show("病人建档成功!");
                    }
                });
            }
        }
        public RelayCommand<string> ReadICCodeCmd
        {
            get
            {
                return new RelayCommand<string>(async (parameter) =>
                {
                    // The external reader's path comes from the ReadICCodePath setting, taken from
                    // the program's folder when relative. This command only starts that program
                    // and reads nothing back from it.
                    var formPath = ConfigReader.GetValue("ReadICCodePath");
                    if (string.IsNullOrEmpty(formPath))
                    {
                        MessageBox.Show("配置文件中取不到路径配置(ReadICCodePath)!");
                        return;
                    }
                    FileHelper.ProcessStart(System.IO.Path.Combine(AppContext.BaseDirectory, formPath));
                });
            }
        }



        public RelayCommand<CodeDictTreeModel> SelectRiskFactorsCmd
        {
            get
            {
                // The selected tree node is ignored. Any selection only sets
                // IsOccupationalDiseases to true, which the saves hand to the record so that the
                // server gives an occupational PE code (ZY…).
                return new RelayCommand<CodeDictTreeModel>((value) =>
                {
                    IsOccupationalDiseases = true;
                });
            }
        }
        public RelayCommand<string> SaveCmd
        {
            get
            {
                return new RelayCommand<string>(async (parameter) =>
                {
                    // Does nothing when there is no current record.
                    if (RegisterInfoRecordDto != null)
                    {
                        // Disables the form while saving. It is re-enabled on an insert failure
                        // (an unreachable server included) and after the invoice step.
                        this.IsEnabled = false;
                        //1、进行插入或更新
                        //1.1先保存预约人员，再保存体检人员流程检查
                        RegisterInfoRecordDto.IsOccupationalDiseases |= IsOccupationalDiseases;
                        JsonDataResult resultInsert;
                        try
                        {
                            resultInsert = await Http.PostAsync<JsonDataResult>("Insert", RegisterInfoRecordDto);
                        }
                        catch (HttpRequestException ex)
                        {
                            // An unreachable server is an insert failure too.
                            resultInsert = new JsonDataResult { Success = false, Message = ex.Message };
                        }
                        if (resultInsert.Success == false)
                        {
                            MessageBox.Show(resultInsert.Message);
                            IsEnabled = true;
                            return;
                        }
                        //插入成功，回到界面上，主要是体检编码
                        Mapper.Map(resultInsert.Data, RegisterInfoRecordDto);
                        RaisePropertyChanged(nameof(RegisterInfoRecordDto));
                        // Reloads the register list so the saved person shows up in it.
                        await GetAllRegisterInfo();
                        //发票打印
                        var dataResultInvoice = await ReportFormHelper.PrintInvoice(RegisterInfoRecordDto);
                        // The invoice preview opens only when report data comes back successfully.
                        // Otherwise nothing is shown.
                        if (dataResultInvoice.Success)
                        {
                            ReportPreview.ShowReport(dataResultInvoice.Data, ReportPreview.InvoiceBilLReportPath);
                        }
                        IsEnabled = true;
                    }
                });
            }
        }
        public virtual string PackageWidth { get; set; }
        public virtual List<UnitCodeDTO> UnitCodeList { get; set; }//单位列表
        public virtual List<DepartmentCodeDTO> DepartmentCodeList { get; set; }//科室列表
        public virtual string SearchPackageList { get; set; }
        public virtual string SearchItemsList { get; set; }
        public virtual string SearchSelectedItemsList { get; set; }
        public virtual List<UnitGroupDTO> UnitGroupList { get; set; }//组别
        ///// <summary>
        ///// 项目代码列表
        ///// </summary>
        public virtual List<TJProjectCodeDTO> ProjectCodeDtos { get; set; }
        public virtual List<UnitDeptCodeDTO> UnitDeptCodeList { get; set; }//科室
        public virtual List<CombinationDetailedDTO> CombinationDetails { get; set; }
        public virtual List<HISContrastDTO> HISContrast { get; set; }
        public virtual List<MedicalRecordDetailDTO> DataRecordDetails { get; set; } = new List<MedicalRecordDetailDTO>();
        /// <summary>
        /// The record being edited. Some commands replace this instance and others map into it, so
        /// the same object is kept. It is not a virtual auto-property, so its setter raises the change
        /// itself, also when the same instance is assigned back; commands that only fill it in place
        /// raise it after filling.
        /// </summary>
        public RegisterInfoDTO RegisterInfoRecordDto { get => registerInfoRecordDto; set { registerInfoRecordDto = value; RaisePropertyChanged(nameof(RegisterInfoRecordDto)); } }
        private RegisterInfoDTO registerInfoRecordDto = new RegisterInfoDTO();
        public virtual bool Sex { get; set; }
        public RelayCommand<string> AddCmd
        {
            get
            {
                return new RelayCommand<string>(async (header) =>
                {
                    // The blank record is assigned before the first await. Callers that run this
                    // command without awaiting it, such as CertificatesNoCommand, therefore see
                    // the new instance as soon as Execute returns.
                    RegisterInfoRecordDto = new RegisterInfoDTO();
                    IsOccupationalDiseases = false;
                    // Reloads the dictionaries and passes today's date, formatted as yyyyMMdd, as
                    // the employer-number argument.
                    await GetAllDepartment(DateTime.Now.ToString("yyyyMMdd"));
                });
            }
        }
        public virtual bool IsOccupationalDiseases { get; set; }
        public RelayCommand<MedicalPlanTypeDTO> ChoiceMedicalPlanCmd
        {
            get
            {
                // Moves a plan from the available list to the chosen list without checking for
                // duplicates. Both collections must already be set, and MedicalPlanDtos is filled
                // by SearchMedicalPlanCmd.
                return new RelayCommand<MedicalPlanTypeDTO>((header) =>
                {
                    MedicalPlanDtolist.Add(header);
                    MedicalPlanDtos.Remove(header);
                });
            }
        }
        public virtual ObservableCollection<MedicalPlanTypeDTO> MedicalPlanDtolist { get; set; }
        public RelayCommand<string> DepartmentCmd
        {
            get
            {
                return new RelayCommand<string>(async (header) =>
                {
                    // PEType true locks the inputs, hides the related section and turns off
                    // recheck. False does the opposite. IsEnabled is the same flag that SaveCmd
                    // toggles.
                    if (this.PEType == true)
                    {
                        IsEnabled = false;
                        IsVisibility = Visibility.Hidden;
                        IsRecheck = false;
                    }
                    else
                    {
                        IsEnabled = true;
                        IsVisibility = Visibility.Visible;
                        IsRecheck = true;
                    }
                    // Reloads the items of the current record's group after the mode switch.
                    ProjectCodeDtos = Mapper.Map(await HttpGroupDetails.QueryList(RegisterInfoRecordDto.GroupNumber), ProjectCodeDtos);
                });
            }
        }
        public virtual ObservableCollection<TJProjectCodeDTO> ProjectCodeKeepList { get; set; } = new ObservableCollection<TJProjectCodeDTO>();
        public virtual ObservableCollection<TJProjectCodeDTO> CombinationList { get; set; } = new ObservableCollection<TJProjectCodeDTO>();
        public RelayCommand<TJProjectCodeDTO> ChoiceProjectCodeCmd
        {
            get
            {
                return new RelayCommand<TJProjectCodeDTO>((header) =>
                {
                    if (ProjectCodeKeepList != null)
                    {
                        // Rejects a second item with the same ProjectCode. Otherwise it moves the
                        // item from the search results to the kept list.
                        if (ProjectCodeKeepList.Where(m => m.ProjectCode == header.ProjectCode).FirstOrDefault() != null)
                        {
                            MessageBox.Show("重复添加");
                            return;
                        }
                        ProjectCodeKeepList.Add(header);
                        CombinationList.Remove(header);
                    }
                });
            }
        }
        public RelayCommand<string> SearchCmd
        {
            get
            {
                return new RelayCommand<string>(async (header) =>
                 {
                     // Fetches the group's items again on every search, so the filter always runs
                     // over the server's current list.
                     ProjectCodeDtos = Mapper.Map(await HttpGroupDetails.QueryList(RegisterInfoRecordDto.GroupNumber), ProjectCodeDtos);
                     SearchPackageList = header;
                     if (header != null)
                     {
                         // The filter is a case-sensitive substring match on Code or Name. For
                         // example, "CT" matches code "CT01". An empty string matches every item,
                         // just like null. SearchPackageList is shared with SearchMedicalPlanCmd.
                         var searchCombinationList = new ObservableCollection<TJProjectCodeDTO>(ProjectCodeDtos.
                             Where(u => u.Code.Contains(SearchPackageList) || u.Name.Contains(SearchPackageList)));
                         CombinationList = Mapper.Map(searchCombinationList, CombinationList);
                     }
                     else
                     {
                         CombinationList = Mapper.Map(ProjectCodeDtos, CombinationList);
                     }
                 });
            }
        }
        public RelayCommand<string> SearchMedicalPlanCmd
        {
            get
            {
                return new RelayCommand<string>(async (header) =>
                 {
                     // Fetches all plan types on every search and filters them by PlanName or
                     // ItemCode in the same way as SearchCmd.
                     ObservableCollection<MedicalPlanTypeDTO> MedicalPlanTypes = new ObservableCollection<MedicalPlanTypeDTO>(await HttpMedicalPlanType.QueryList());
                     SearchPackageList = header;
                     if (header != null)
                     {
                         var searchCombination = new ObservableCollection<MedicalPlanTypeDTO>(MedicalPlanTypes.
                             Where(u => u.PlanName.Contains(SearchPackageList) || u.ItemCode.Contains(SearchPackageList)));
                         MedicalPlanDtos = Mapper.Map(searchCombination, MedicalPlanDtos);
                     }
                     else
                     {
                         MedicalPlanDtos = Mapper.Map(MedicalPlanTypes, MedicalPlanDtos);
                     }
                 });
            }
        }
        public RelayCommand<string> SearchSelectedItemsCmd
        {
            get
            {
                return new RelayCommand<string>((header) =>
                 {
                     // The returned task is not awaited, so the command returns before the filter
                     // has run.
                     SearchSelectedItems(header);
                 });
            }
        }
        public RelayCommand<string> SearchProjectCodeCmd
        {
            get
            {
                return new RelayCommand<string>((header) =>
                {
                    // Runs SearchProjectCode without awaiting the returned task.
                    SearchProjectCode(header);
                });
            }
        }
        public RelayCommand<KeyEventArgs> EnterSelectCommand
        {
            get
            {
                return new RelayCommand<KeyEventArgs>(async (parameter) =>
                {
                    // Reacts only to the Enter key. It reloads dictionaries and groups from
                    // UnitNumber, then items from GroupNumber.
                    if (parameter.Key == Key.Enter)
                    {
                        await GetAllDepartment(RegisterInfoRecordDto.UnitNumber);
                        await GetAllUnitGroup(RegisterInfoRecordDto.UnitNumber);
                        await GetAllUnitGroupDetails(RegisterInfoRecordDto.GroupNumber);
                    }
                });
            }
        }
        public RelayCommand<KeyEventArgs> CertificatesNoCommand
        {
            get
            {
                return new RelayCommand<KeyEventArgs>(async (parameter) =>
                {
                    if (parameter.Key == Key.Enter)
                    {
                        // Looks up an existing registration by certificate type, certificate
                        // number and PE code together.
                        RegisterInfoDTO registerInfoDto = await HttpGroupRegister.GetRegisterInfoDTOPost(new QueryRegisterInfoModel() { IdType = RegisterInfoRecordDto.IdType, IdNumber = RegisterInfoRecordDto.IdNumber, PECode = RegisterInfoRecordDto.PECode });
                        if (registerInfoDto != null)
                        {
                            // Mapper.Map writes into the current instance and returns it, so the
                            // property keeps the same object.
                            RegisterInfoRecordDto = Mapper.Map(registerInfoDto, RegisterInfoRecordDto);
                            MessageBox.Show("已建档!", "信息展示");
                            await GetAllDepartment(RegisterInfoRecordDto.UnitNumber);
                            await GetAllUnitGroup(RegisterInfoRecordDto.UnitNumber);
                            await GetAllUnitGroupDetails(RegisterInfoRecordDto.GroupNumber);
                        }
                        else
                        {
                            MessageBox.Show("未建档!", "信息展示");
                            // AddCmd replaces the record synchronously before its first await.
                            // IdType is therefore set on the new blank record, and the certificate
                            // number that was typed is not carried over.
                            AddCmd.Execute(null);
                            RegisterInfoRecordDto.IdType = ((int)EnumCertificateType.IdCard).ToString();
                            RaisePropertyChanged(nameof(RegisterInfoRecordDto));
                        }
                    }
                });
            }
        }
        public virtual string RiskFactorsText { get; set; }
        public virtual bool IsEnabled { get; set; } = true;
        public virtual List<PECodeDictDTO> CodeDictList { get; set; } = new List<PECodeDictDTO>();
        public virtual ObservableCollection<PECodeDictDTO> WorkTypeList { get; set; } = new ObservableCollection<PECodeDictDTO>();
        public virtual string FilterWorkType { get; set; }
        public virtual List<PECodeDictDTO> CertificatesTypeList { get; set; } = new List<PECodeDictDTO>();
        public virtual List<PECodeDictDTO> MaritalStatusList { get; set; } = new List<PECodeDictDTO>();
        public virtual List<PECodeDictDTO> JobStateList { get; set; } = new List<PECodeDictDTO>();

        /// <summary>
        /// Read by DepartmentCmd to choose between locking and unlocking the inputs.
        /// </summary>
        public virtual bool PEType { get; set; } = true;
        public virtual Visibility PETypeVisibility { get; set; } = Visibility.Hidden;
        public virtual Visibility IsVisibility { get; set; } = Visibility.Hidden;
        public virtual Visibility UnitNumberVisibility { get; set; } = Visibility.Visible;
        public virtual Visibility IsVisibilityInformation { get; set; } = Visibility.Hidden;
        public virtual bool IsRecheck { get; set; } = true;
        public virtual bool IsHitTestVisible { get; set; } = true;
        public virtual string ProfessionName { get; set; }

        //危害因素
        public virtual CodeDictTreeModel RiskFactorsList { get; set; } = new CodeDictTreeModel();
        public virtual string RiskFactorsName { get; set; }
        public virtual string RiskFactorsOtherName { get; set; }
        public virtual bool IsEnabledOtherName { get; set; } = true;
        public virtual Visibility IsVisibilityOtherName { get; set; } = Visibility.Hidden;

        /// <summary>
        /// The register list shown on the screen. GetAllRegisterInfo replaces it, and that runs
        /// from InitAsync and after each save.
        /// </summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchList { get; set; } = new ObservableCollection<RegisterInfoSearchDTO>();
        public virtual RegisterInfoDTO RegisterInfoSearchDto { get; set; } = new RegisterInfoDTO();
        public async Task SearchProjectCode(string searchName)
        {
            // Nothing to search while no items are kept; the filter below runs over the kept
            // items in ProjectCodeKeepList. The results go to SelectedItemsKeep.
            if (ProjectCodeKeepList.Count <= 0)
                return;

            SearchItemsList = searchName;

            if (searchName != null)
            {
                // Applies the same case-sensitive Code or Name substring match as SearchCmd. A
                // null search text copies every kept item.
                var searchProjectCode = new ObservableCollection<TJProjectCodeDTO>(ProjectCodeKeepList.Where(u => u.Code.Contains(SearchItemsList) || u.Name.Contains(SearchItemsList)));
                SelectedItemsKeep = Mapper.Map(searchProjectCode, SelectedItemsKeep);
            }
            else
            {
                SelectedItemsKeep = Mapper.Map(ProjectCodeKeepList, SelectedItemsKeep);
            }
        }
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItemsKeep { get; set; }
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItems { get; set; }
        public virtual ObservableCollection<MedicalPlanTypeDTO> MedicalPlanDtos { get; set; }
        public async Task SearchSelectedItems(string searchName)
        {
            // Returns when no items have been kept yet. Otherwise it filters the kept items into
            // SelectedItems, and null search text copies all of them.
            if (ProjectCodeKeepList.Count <= 0)
                return;

            SearchSelectedItemsList = searchName;
            if (ProjectCodeKeepList != null)
            {
                if (searchName != null)
                {
                    var searchCombination = new ObservableCollection<TJProjectCodeDTO>(ProjectCodeKeepList.Where(u => u.Code.Contains(SearchSelectedItemsList) || u.Name.Contains(SearchSelectedItemsList)));
                    SelectedItems = Mapper.Map(searchCombination, SelectedItems);
                }
                else
                {
                    SelectedItems = Mapper.Map(ProjectCodeKeepList, SelectedItems);
                }
            }
        }

        /// <summary>
        /// Set by DetailedCmd from the loaded record and used there to pick the HIS contrast entry.
        /// </summary>
        public virtual string PECode { get; set; }

    }
}
