/*
 * Drives the occupational-disease history screen: staff search registrations, pick one, and the
 * view model loads that person's archive, work history, past history, photo and personal-history
 * dictionary. RegisterInfoRecordDto is the state every loader reads. DetailedCmd and SearchCmd
 * replace it, and EnterSelectCommand checks it, before calling InitAsync. InitAsync fetches the
 * rest in a fixed order and then broadcasts this instance through the Messenger. Both history
 * grids are padded to at least ten rows, and the revoke commands send a rebuilt row to the service
 * and then reload the grid. Saving runs as sequential server calls, and outcomes are announced to
 * other screens with DarkMessageModel messages.
 */
using AutoMapper;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Equipment;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.ClientInfrastructure.Event.Messager;
using VELRINIX.PEIS.ClientInfrastructure.Helpers;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.MedicalHistory;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.Model;
using VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.History;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{ 
    /// <summary>
    /// 防保登记页面VM
    /// </summary>
    public partial class PhysicianVisitsViewModel : BaseViewModel
    {
        private readonly PatientRegisterClientServices medicalRegisterClientServices;
        private readonly MedicalArchiveClientServices medicalArchiveClientServices;
        private readonly PECodeDictClientServices codeDictClientServices;
        private readonly WorkHistoryClientServices workHistoryClientServices;
        private readonly PastHistoryClientServices pastHistoryClientServices;
        /// <summary>
        /// Two constructor parameters of type PatientRegisterClientServices are kept in separate
        /// fields; the card-reading command uses this one.
        /// </summary>
        private readonly PatientRegisterClientServices patientRegisterClientServices;
        private readonly PersonalHistoryRecordClientServices personalHistoryRecordClientServices;
        private readonly PersonalHistoryDictionariesClientServices personalHistoryDictionariesClientServices;
        private readonly HeadPortraitClientServices headPortraitClientServices;
        private readonly OccupationalDiseasesClientServices occupationalDiseasesClientServices;
        private readonly GetSickFromCardClientServices getSickFromCardClientServices;

        /// <summary>
        /// The services are only stored here; nothing is loaded until a search or a command runs.
        /// </summary>
        public PhysicianVisitsViewModel(
                    PatientRegisterClientServices medicalRegisterClientServices,
                    MedicalArchiveClientServices medicalArchiveClientServices,
                    PECodeDictClientServices codeDictClientServices,
                    WorkHistoryClientServices workHistoryClientServices,
                    PastHistoryClientServices pastHistoryClientServices,
                    PatientRegisterClientServices patientRegisterClientServices,
                    PersonalHistoryRecordClientServices personalHistoryRecordClientServices,
                    PersonalHistoryDictionariesClientServices personalHistoryDictionariesClientServices,
                    HeadPortraitClientServices headPortraitClientServices,
                    OccupationalDiseasesClientServices occupationalDiseasesClientServices,
                    GetSickFromCardClientServices getSickFromCardClientServices
                    )
        {
            this.medicalRegisterClientServices = medicalRegisterClientServices;
            this.medicalArchiveClientServices = medicalArchiveClientServices;
            this.codeDictClientServices = codeDictClientServices;
            this.workHistoryClientServices = workHistoryClientServices;
            this.pastHistoryClientServices = pastHistoryClientServices;
            this.patientRegisterClientServices = patientRegisterClientServices;
            this.personalHistoryRecordClientServices = personalHistoryRecordClientServices;
            this.personalHistoryDictionariesClientServices = personalHistoryDictionariesClientServices;
            this.headPortraitClientServices = headPortraitClientServices;
            this.occupationalDiseasesClientServices = occupationalDiseasesClientServices;
            this.getSickFromCardClientServices = getSickFromCardClientServices;
        }

        #region 排序过滤 人员信息 

        /// <summary>
        /// 查询人员信息
        /// </summary>
        public async Task InitOccupationalDiseaseSearch()
        {
            try
            {
                // The result replaces RegisterInfoSearchDtoList with a new collection, so the
                // binding sees one property change rather than per-item notifications. An empty
                // result clears the list, and a null result makes the collection constructor throw
                // into the generic catch.
                var entities = await occupationalDiseasesClientServices.GetRegisterInfoSearchAsync(OccupationalDiseasesRequest);

                RegisterInfoSearchDtoList = new ObservableCollection<RegisterInfoSearchDTO>(entities);
            }
            catch (TaskCanceledException)
            {

            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("初始化失败!");
            }
        }

        #endregion

        #region 初始化以及绑定指导检查左边 病史登记 根据体检编码 病史登记中数据库数据

        /// <summary>
        /// 初始化以及绑定指导检查左边 病史登记 根据体检编码 病史登记中数据库数据
        /// </summary>
        public async Task InitAsync()
        {

            try
            {
                waitPanelVM.Message = "数据加载中...";
                waitPanelVM.IsBusy = true;

                // Two fixed entries, codes 0 and 1 under PECode I-000056, are placed ahead of the
                // fetched ones. As with the other fixed entries, PENumber is PECode, a dash, then
                // Code.
                var listPECodeDictDto = new List<PECodeDictDTO> {
                        new PECodeDictDTO { PEDictName = "无=", Code = "0", PECode = "I-000056", PENumber = "I-000056-0" },
                        new PECodeDictDTO { PEDictName = "未知", Code = "1", PECode = "I-000056", PENumber = "I-000056-1" }
                 };

                // The dictionary is loaded before the archive. As a result, CodeDictList and
                // PersonalHistoryCodeList are already set even when the archive lookup below ends
                // the method early.
                var query = await TaskPECodeDictDto(accordingToERPTablename('I'));
                var listPECodeDictDtoDynamic = listPECodeDictDto.Concat(query).ToList();

                this.PersonalHistoryCodeList = listPECodeDictDtoDynamic;
                // Both properties hold the same list instance, which GetPECodeDictDtoByPidPinyin
                // later filters.
                this.CodeDictList = listPECodeDictDtoDynamic;

                // RegisterInfoRecordDto must already be set, with PatientRegister and Person
                // filled in; a null anywhere on these paths throws into the generic catch and
                // shows the init error. The PE code keys both history queries, and the PID keys
                // the archive query.
                var peCode = RegisterInfoRecordDto.PatientRegister.PECode;
                var medicalArchive = await medicalArchiveClientServices.GetOccupationalDiseasesMedicalArchiveAsync(RegisterInfoRecordDto.Person.PID);

                // When no archive exists the method stops here. MedicalArchive and both history
                // grids keep whatever they held before, and the finally still hides the busy
                // panel.
                if (medicalArchive == null)
                {
                    ShowError("获取个人病史失败,无此人个人信息");
                    return;
                }

                MedicalArchive = medicalArchive;

                var workHistoryDto = await workHistoryClientServices.GetOccupationalDiseasesWorkHistoryRecordAsync(peCode);

                // Pads the grid to at least ten rows. For example, 3 stored records get
                // employmentHistoryDtoRowAdd(7) appended, giving 10; with 10 or more records
                // nothing is added and all are shown. A null list from the service throws on
                // Count.
                if (workHistoryDto.Count < 10)
                {
                    workHistoryDto.AddRange(employmentHistoryDtoRowAdd(10 - workHistoryDto.Count));
                }
                WorkHistoryDto = new ObservableCollection<WorkHistoryRecordDTO>(workHistoryDto);

                var pastHistoryDto = await pastHistoryClientServices.GetOccupationalDiseasesPastHistoryRecordAsync(peCode);

                if (pastHistoryDto.Count < 10)
                {
                    // Same ten-row rule for past history: 4 stored rows get
                    // pastHistoryDatailsDtoRow(6) appended.
                    pastHistoryDto.AddRange(pastHistoryDatailsDtoRow(10 - pastHistoryDto.Count));
                }
                PastHistoryDto = new ObservableCollection<PastHistoryRecordDTO>(pastHistoryDto);

                var personalHistoryDictionaries = await personalHistoryDictionariesClientServices.GetCodeDictForOccupationaLDiseaseAsync();

                // The flat list and the tree come from the same service result. The tree is a
                // reordered copy of converted models, not a nested structure.
                this.PersonalHistoryDictionariesDtoList = new ObservableCollection<PersonalHistoryDictionariesDTO>(personalHistoryDictionaries);

                this.PersonalHistoryDictionariesDtoTree = treeSelects(personalHistoryDictionaries);

                // The instance is broadcast only after every collection above is set, so a
                // recipient registered for PhysicianVisitsViewModel sees a fully loaded instance.
                // The broadcast is skipped on the early return and on any exception.
                Messenger.Default.Send<PhysicianVisitsViewModel>(this);
            }
            catch (TaskCanceledException)
            {

            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("初始化失败!");
            }
            finally
            {
                waitPanelVM.IsBusy = false;
            }
        }

        /// <summary>
        /// 从表(字典表) 通过 拼音搜索表PECodeDictList
        /// </summary>
        /// <param name="pinyin"></param>
        /// <returns></returns>
        public List<PECodeDictDTO> GetPECodeDictDtoByPidPinyin(string pinyin)
        {
            var listPECodeDictDto = new List<PECodeDictDTO>();

            try
            {
                // Exact, case-sensitive match on PinYinCodeA, followed by Distinct under the DTO's
                // equality. If CodeDictList is still null because InitAsync has not run, the call
                // throws; it is logged and reported, and an empty list is returned.
                listPECodeDictDto = this.CodeDictList
                        .Where(o =>
                        o.PinYinCodeA == pinyin).Distinct().ToList();

                return listPECodeDictDto;
            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("初始化失败!");
            }

            return listPECodeDictDto;
        }

        /// <summary>
        /// 个人史字典转换为树形结构
        /// </summary>
        public ObservableCollection<CodeDictTreeModel> treeSelects(List<PersonalHistoryDictionariesDTO> query)
        {
            // Each dictionary DTO is converted one to one, so a null or empty input gives an empty
            // collection. The result is flat: nodes are grouped under their top-level ancestor,
            // and within a group every node appears after all of its descendants.
            DTOConvertToModel dTOConvertToModel = new DTOConvertToModel();

            ObservableCollection<CodeDictTreeModel> CodeDictTreeModelList = new ObservableCollection<CodeDictTreeModel>();

            if (query != null && query.Count > 0)
            {
                foreach (var item in query)
                {
                    CodeDictTreeModelList.Add(dTOConvertToModel.CodeDictTreeModelDto(item));
                }
            }

            // Example: A (Id 1, parent not in the list), B (ParentId 1), C (ParentId 2) and D
            // (ParentId 1) form one group keyed by A. The output is C, B, D, A, because each
            // child's subtree is emitted before the child, siblings keep input order, and the root
            // comes last. Groups keep the order in which their first member appears in the input.
            var sortedList = new ObservableCollection<CodeDictTreeModel>(
                CodeDictTreeModelList
                    .GroupBy(g => GetTopLevelParent(g, CodeDictTreeModelList))
                    .SelectMany(group => OrderGroupWithChildrenFirst(group))
            );

            return sortedList;

            // 递归查找顶级父节点
            CodeDictTreeModel GetTopLevelParent(CodeDictTreeModel node, ObservableCollection<CodeDictTreeModel> list)
            {
                // A node counts as top-level when no list entry has an Id equal to its ParentId,
                // including a ParentId that points outside the loaded dictionary. The walk has no
                // other stop, so ParentId links are expected to contain no cycle.
                var parent = list.FirstOrDefault(p => p.Id == node.ParentId);
                if (parent == null)
                {
                    return node;
                }
                return GetTopLevelParent(parent, list);
            }

            IEnumerable<CodeDictTreeModel> OrderGroupWithChildrenFirst(IEnumerable<CodeDictTreeModel> group)
            {
                var result = new List<CodeDictTreeModel>();

                // Roots are the group members whose parent is not in the group, sorted by
                // PEDictName. Since all members share one top-level ancestor, this picks out that
                // ancestor.
                foreach (var node in group.Where(g => !group.Any(p => p.Id == g.ParentId)).OrderBy(g => g.PEDictName))
                {
                    result.AddRange(AddNodesWithChildrenFirst(node, group));
                }

                return result;
            }

            IEnumerable<CodeDictTreeModel> AddNodesWithChildrenFirst(CodeDictTreeModel node, IEnumerable<CodeDictTreeModel> group)
            {
                // Children keep their input order rather than being sorted, and the recursion
                // depth equals the depth of the tree.
                var childNodes = group.Where(p => p.ParentId == node.Id).ToList();
                var result = new List<CodeDictTreeModel>();

                foreach (var child in childNodes)
                {
                    result.AddRange(AddNodesWithChildrenFirst(child, group));
                }

                result.Add(node);
                return result;
            }
        }
        #endregion

        #region 防授权 呼出登记按钮
        /// <summary>
        ///登记按钮
        /// </summary>
        private RelayCommand<VELRINIX.PEIS.DTO.BookingSystem.PE.RegisterInfoSearchDTO> detailedCmd;

        /// <summary>
        /// 登记按钮命令
        /// </summary>
        public RelayCommand<RegisterInfoSearchDTO> DetailedCmd
        {
            get
            {
                return detailedCmd ?? (detailedCmd = new RelayCommand<RegisterInfoSearchDTO>(
                async registerInfoDTOSearchDto =>
                {
                    try
                    {
                        waitPanelVM.Message = "数据加载中...";
                        waitPanelVM.IsBusy = true;

                        // The clicked search row is sent to the service to fetch the full
                        // registration record, which then becomes the current person for every
                        // later load.
                        var registerInfoDTO = await occupationalDiseasesClientServices.GetOccupationalDiseasesRegisterInfoRecordAsync(registerInfoDTOSearchDto);

                        RegisterInfoRecordDto = registerInfoDTO;

                        // InitAsync is awaited, and its own try/catch logs and reports its
                        // failures, so none reach this command's handlers. This command's finally
                        // runs only after InitAsync has finished loading.
                        await InitAsync();
                    }
                    catch (TaskCanceledException)
                    {

                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("初始化失败!");
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion


        #region 查询左方回车事件
        /// <summary>
        /// 通过左方回车事件方法
        /// </summary>
        private RelayCommand<KeyEventArgs> enterSelectCommand;

        /// <summary>
        /// 把职业体检手输的体检编码复制到右边人员体检编号输入框
        /// </summary>
        public RelayCommand<KeyEventArgs> EnterSelectCommand
        {
            get
            {
                // Only the Enter key does anything. The photo is fetched before the history data,
                // and both use the record already in RegisterInfoRecordDto; this command does not
                // change which person is current.
                return enterSelectCommand ?? (enterSelectCommand = new RelayCommand<System.Windows.Input.KeyEventArgs>(async (parameter) =>
                {
                    if (parameter.Key == Key.Enter)
                    {
                        try
                        {

                            waitPanelVM.Message = "数据加载中...";
                            waitPanelVM.IsBusy = true;

                            await GetHeadPortraitAsync();

                            // InitAsync dereferences RegisterInfoRecordDto directly, so it is
                            // called only when a record is loaded.
                            if (RegisterInfoRecordDto != null)
                            {
                                await InitAsync();
                            }

                        }
                        catch (TaskCanceledException)
                        {

                        }
                        catch (Exception ex)
                        {
                            Log.Error(this.GetType().FullName, ex);
                            ShowError("初始化失败!");
                        }
                        finally
                        {
                            waitPanelVM.IsBusy = false;
                        }
                    }
                }));
            }
        }
        #endregion

        #region 查询头像
        /// <summary>
        /// 头像
        /// </summary>
        private ImageSource picture = null;

        public virtual ImageSource Picture
        {
            get { return picture; }
            set { Set(ref picture, value); }
        }

        public async Task GetHeadPortraitAsync()
        {
            try
            {
                if (RegisterInfoRecordDto == null)
                {
                    return;
                }
                // The default avatar is shown before the request, so the previous person's photo
                // is not left on screen while loading. The default remains if the lookup returns
                // null or throws.
                Picture = ImageHelper.DefaultHeadPictureAvatar;
                // The photo is looked up by the person's PID, and the HeadPortraitUrl value of the
                // result is passed to ImageSourceFromBytes to build the ImageSource.
                var imageResult = await headPortraitClientServices.GetHeadPortraitByPidAsync(RegisterInfoRecordDto.Person.PID);
                if (imageResult != null)
                {
                    this.Picture = imageResult.HeadPortraitUrl.ImageSourceFromBytes();
                }
                else
                {
                    Picture = ImageHelper.DefaultHeadPictureAvatar;
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("读取照片失败!");
            }
        }

        #endregion

        #region 个人史-职业简要史展开详细按钮 行按钮获取信息

        /// <summary>
        /// 获取的内容发送事件通知给职业简要史详细内容(修改内容) 职业简要史
        /// </summary>
        private RelayCommand<WorkHistoryRecordDTO> occupationHistoryDetailedCmd;

        /// <summary>
        ///获取的内容发送事件通知给职业简要史详细内容
        /// </summary>
        public RelayCommand<WorkHistoryRecordDTO> OccupationHistoryDetailedCmd
        {
            get
            {
                return occupationHistoryDetailedCmd ?? (occupationHistoryDetailedCmd = new RelayCommand<WorkHistoryRecordDTO>(workHistoryRecordDto =>
                {
                    // The grid's row object is forwarded as is to recipients of
                    // OccupationHistoryDTO; nothing is saved here.
                    Messenger.Default.Send(workHistoryRecordDto, MessageTokens.OccupationHistoryDTO);
                }));
            }
        }
        #endregion

        #region 撤销用户行信息
        /// <summary>
        /// 撤销输入的体检编号 职业简要史
        /// </summary>
        private RelayCommand<WorkHistoryRecordDTO> occupationHistoryRevokeCmd;
        public RelayCommand<WorkHistoryRecordDTO> OccupationHistoryRevokeCmd
        {
            get
            {
                return occupationHistoryRevokeCmd ?? (occupationHistoryRevokeCmd = new RelayCommand<WorkHistoryRecordDTO>(
                async workHistoryRecordDto =>
                {
                    try
                    {
                        waitPanelVM.IsBusy = true;
                        waitPanelVM.Message = "正在撤销指导...";

                        // A new DTO is built rather than sending the grid row. PECode and the
                        // dates are copied as they are; each text field goes through
                        // occupationPECodeDict when it has non-whitespace content and is sent as
                        // null otherwise. CompanyName is tested only for null, so an empty or
                        // blank name still goes through occupationPECodeDict. The row's Id travels
                        // as a string in FixesToClearText, e.g. Id 42 becomes "42".
                        var workHistoryDto = new WorkHistoryRecordDTO()
                        {
                            PECode = workHistoryRecordDto.PECode,
                            StartDate = workHistoryRecordDto.StartDate,
                            EndDate = workHistoryRecordDto.EndDate,
                            CompanyName = workHistoryRecordDto.CompanyName != null ? occupationPECodeDict(workHistoryRecordDto.CompanyName) : null,
                            WorkPlace = string.IsNullOrWhiteSpace(workHistoryRecordDto.WorkPlace) ? null : occupationPECodeDict(workHistoryRecordDto.WorkPlace),
                            WorkShift = string.IsNullOrWhiteSpace(workHistoryRecordDto.WorkShift) ? null : occupationPECodeDict(workHistoryRecordDto.WorkShift),
                            TotalTime = string.IsNullOrWhiteSpace(workHistoryRecordDto.TotalTime) ? null : occupationPECodeDict(workHistoryRecordDto.TotalTime),
                            WorkType = string.IsNullOrWhiteSpace(workHistoryRecordDto.WorkType) ? null : occupationPECodeDict(workHistoryRecordDto.WorkType),
                            WorkPosition = string.IsNullOrWhiteSpace(workHistoryRecordDto.WorkPosition) ? null : occupationPECodeDict(workHistoryRecordDto.WorkPosition),
                            WorkHazardFactor = string.IsNullOrWhiteSpace(workHistoryRecordDto.WorkHazardFactor) ? null : occupationPECodeDict(workHistoryRecordDto.WorkHazardFactor),
                            ProtectiveManager = string.IsNullOrWhiteSpace(workHistoryRecordDto.ProtectiveManager) ? null : occupationPECodeDict(workHistoryRecordDto.ProtectiveManager),
                            WorkUnitManager = string.IsNullOrWhiteSpace(workHistoryRecordDto.WorkUnitManager) ? null : occupationPECodeDict(workHistoryRecordDto.WorkUnitManager),
                            Technical = string.IsNullOrWhiteSpace(workHistoryRecordDto.Technical) ? null : occupationPECodeDict(workHistoryRecordDto.Technical),
                            Health = string.IsNullOrWhiteSpace(workHistoryRecordDto.Health) ? null : occupationPECodeDict(workHistoryRecordDto.Health),
                            Accident = string.IsNullOrWhiteSpace(workHistoryRecordDto.Accident) ? null : occupationPECodeDict(workHistoryRecordDto.Accident),
                            OccupationalDisease = string.IsNullOrWhiteSpace(workHistoryRecordDto.OccupationalDisease) ? null : occupationPECodeDict(workHistoryRecordDto.OccupationalDisease),
                            FixesToClearText = workHistoryRecordDto.Id.ToString()
                        };

                        // The returned Result decides the outcome. On failure its ErrorMessage is
                        // shown and the grid is not reloaded.
                        var result = await occupationalDiseasesClientServices.EditOccupationalDiseasesWorkHistoryRecordRevokeAsync(workHistoryDto);

                        if (result.Success)
                        {
                            // The reload is not awaited, so NotifyOccupationHistory and the state change run
                            // before the refreshed rows arrive; GetWorkHistoryDtoAsync handles its
                            // own errors.
                            _ = GetWorkHistoryDtoAsync();
                            NotifyOccupationHistory();
                            strState = "Revocation";
                        }
                        else
                        {
                            ShowError(result.ErrorMessage);
                            strState = "Denied";
                        }
                    }
                    catch (TaskCanceledException)
                    {

                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("删除信息失败!");
                        strState = "Denied";
                        // The return inside the catch still runs the finally, so the busy panel is
                        // hidden on every path.
                        return;
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion

        #region 获取个人史 工作简要史的数据

        /// <summary>
        /// 获取个人史-职业简要史数据
        /// </summary>
        public async Task GetWorkHistoryDtoAsync()
        {
            try
            {
                // Without a current record there is nothing to query, and WorkHistoryDto keeps its
                // contents.
                if (RegisterInfoRecordDto == null)
                {
                    return;
                }
                var peCode = RegisterInfoRecordDto.PatientRegister.PECode;
                var workHistoryDto = await workHistoryClientServices.GetOccupationalDiseasesWorkHistoryRecordAsync(peCode);

                // Same ten-row padding as InitAsync, so a refreshed grid matches the initial one.
                // The collection is replaced, not edited in place.
                if (workHistoryDto.Count < 10)
                {
                    workHistoryDto.AddRange(employmentHistoryDtoRowAdd(10 - workHistoryDto.Count));
                }

                WorkHistoryDto = new ObservableCollection<WorkHistoryRecordDTO>(workHistoryDto);
            }
            catch (TaskCanceledException)
            {

            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("读取个人史信息失败!");
                return;
            }
        }
        #endregion


        #region  个人史-过往病史展开详细按钮 行按钮获取信息
        /// <summary>
        /// 获取的内容发送事件通知给个人史-既往史详细内容(修改内容) 过往病史
        /// </summary>
        private RelayCommand<PastHistoryRecordDTO> pastHistoryDetailedCmd;

        /// <summary>
        ///获取的内容发送事件通知给既往史详细内容
        /// </summary>
        public RelayCommand<PastHistoryRecordDTO> PastHistoryDetailedCmd
        {
            get
            {
                return pastHistoryDetailedCmd ?? (pastHistoryDetailedCmd = new RelayCommand<PastHistoryRecordDTO>(pastHistoryRecordDto =>
                {
                    // The past-history row object is forwarded as is to recipients of
                    // PastHistoryDTO; nothing is saved here.
                    Messenger.Default.Send(pastHistoryRecordDto, MessageTokens.PastHistoryDTO);
                }));
            }
        }
        #endregion

        #region 个人史-过往病史撤销用户行信息
        /// <summary>
        ///个人史-过往病史撤销输入的体检编号 过往病史
        /// </summary>
        private RelayCommand<PastHistoryRecordDTO> pastHistoryRevokeCmd;
        public RelayCommand<PastHistoryRecordDTO> PastHistoryRevokeCmd
        {
            get
            {
                return pastHistoryRevokeCmd ?? (pastHistoryRevokeCmd = new RelayCommand<PastHistoryRecordDTO>(
                async pastHistoryRecordDto =>
                {
                    try
                    {
                        waitPanelVM.IsBusy = true;
                        waitPanelVM.Message = "正在撤销指导...";

                        // Mirrors the work-history revoke field for field, reading from the
                        // past-history row: blank text fields become null, CompanyName is only
                        // null-checked, and the row's Id goes into FixesToClearText as a string.
                        var revokePastHistoryDto = new PastHistoryRecordDTO()
                        {
                            PECode = pastHistoryRecordDto.PECode,
                            StartDate = pastHistoryRecordDto.StartDate,
                            EndDate = pastHistoryRecordDto.EndDate,
                            CompanyName = pastHistoryRecordDto.CompanyName != null ? occupationPECodeDict(pastHistoryRecordDto.CompanyName) : null,
                            WorkPlace = string.IsNullOrWhiteSpace(pastHistoryRecordDto.WorkPlace) ? null : occupationPECodeDict(pastHistoryRecordDto.WorkPlace),
                            WorkShift = string.IsNullOrWhiteSpace(pastHistoryRecordDto.WorkShift) ? null : occupationPECodeDict(pastHistoryRecordDto.WorkShift),
                            TotalTime = string.IsNullOrWhiteSpace(pastHistoryRecordDto.TotalTime) ? null : occupationPECodeDict(pastHistoryRecordDto.TotalTime),
                            WorkType = string.IsNullOrWhiteSpace(pastHistoryRecordDto.WorkType) ? null : occupationPECodeDict(pastHistoryRecordDto.WorkType),
                            WorkPosition = string.IsNullOrWhiteSpace(pastHistoryRecordDto.WorkPosition) ? null : occupationPECodeDict(pastHistoryRecordDto.WorkPosition),
                            WorkHazardFactor = string.IsNullOrWhiteSpace(pastHistoryRecordDto.WorkHazardFactor) ? null : occupationPECodeDict(pastHistoryRecordDto.WorkHazardFactor),
                            ProtectiveManager = string.IsNullOrWhiteSpace(pastHistoryRecordDto.ProtectiveManager) ? null : occupationPECodeDict(pastHistoryRecordDto.ProtectiveManager),
                            WorkUnitManager = string.IsNullOrWhiteSpace(pastHistoryRecordDto.WorkUnitManager) ? null : occupationPECodeDict(pastHistoryRecordDto.WorkUnitManager),
                            Technical = string.IsNullOrWhiteSpace(pastHistoryRecordDto.Technical) ? null : occupationPECodeDict(pastHistoryRecordDto.Technical),
                            Health = string.IsNullOrWhiteSpace(pastHistoryRecordDto.Health) ? null : occupationPECodeDict(pastHistoryRecordDto.Health),
                            Accident = string.IsNullOrWhiteSpace(pastHistoryRecordDto.Accident) ? null : occupationPECodeDict(pastHistoryRecordDto.Accident),
                            OccupationalDisease = string.IsNullOrWhiteSpace(pastHistoryRecordDto.OccupationalDisease) ? null : occupationPECodeDict(pastHistoryRecordDto.OccupationalDisease),
                            FixesToClearText = pastHistoryRecordDto.Id.ToString()
                        };

                        var result = await occupationalDiseasesClientServices.EditOccupationalDiseasesWorkHistoryRecordRevokeAsync(revokePastHistoryDto);

                        if (result.Success)
                        {
                            // On success, the past-history grid is reloaded without awaiting, and
                            // the string OpenOccupationHistory is broadcast on
                            // SendMVVMValueTypeToken to its listeners.
                            _ = GetPastHistoryDtoAsync();
                            Messenger.Default.Send("OpenOccupationHistory", MessageTokens.SendMVVMValueTypeToken);
                            strState = "Revocation";
                        }
                        else
                        {
                            ShowError(result.ErrorMessage);
                            strState = "Denied";
                        }
                    }
                    catch (TaskCanceledException)
                    {

                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("删除信息失败!");
                        strState = "Denied";
                        return;
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }

        #endregion

        #region 个人史-既往病史 获取用户当前行信息
        /// <summary>
        /// 获取个人史-过往病史数据
        /// </summary>
        public async Task GetPastHistoryDtoAsync()
        {
            try
            {
                if (RegisterInfoRecordDto == null)
                {
                    // Without a current record the method returns, and PastHistoryDto keeps its
                    // contents.
                    return;
                }
                var peCode = RegisterInfoRecordDto.PatientRegister.PECode;

                var pastHistoryDto = await pastHistoryClientServices.GetOccupationalDiseasesPastHistoryRecordAsync(peCode);

                // Pads to at least ten rows with pastHistoryDatailsDtoRow, as InitAsync does; e.g.
                // 12 stored rows are shown unchanged.
                if (pastHistoryDto.Count < 10)
                {
                    pastHistoryDto.AddRange(pastHistoryDatailsDtoRow(10 - pastHistoryDto.Count));
                }

                PastHistoryDto = new ObservableCollection<PastHistoryRecordDTO>(pastHistoryDto);
            }
            catch (TaskCanceledException)
            {

            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("读取过往史信息失败!");
                return;
            }
        }
        #endregion

        #region 个人史-职业简要史 切换 1全部。2本人指导 3体检站指导

        /// <summary>
        /// 过滤按钮命令
        /// </summary>
        private RelayCommand<string> searchCmd;
        public RelayCommand<string> SearchCmd
        {
            get
            {
                return searchCmd ?? (searchCmd = new RelayCommand<string>(
                async text =>
                {
                    try
                    {
                        // The busy panel is shown before the guards below, and each early return
                        // passes through the finally, which hides it again.
                        waitPanelVM.Message = "数据加载中...";
                        waitPanelVM.IsBusy = true;

                        if (OccupationalDiseasesRequest == null)
                        {
                            return;
                        }

                        // Convert.ToString turns a missing PENumber into null or an empty string,
                        // so both count as no code entered.
                        if (String.IsNullOrEmpty(Convert.ToString(OccupationalDiseasesRequest.PENumber)))
                        {
                            return;
                        }

                        // RegisterInfoSearchDto, the criteria object the page gives, only gates
                        // the lookup; the record is fetched by the typed PENumber, not from that
                        // object. An unknown code is refused and the current person stays.
                        var registerInfoDto = RegisterInfoSearchDto != null ? await occupationalDiseasesClientServices.GetOccupationalDiseasesRegisterInfoRegisterInfoRecordAsync(OccupationalDiseasesRequest.PENumber) : null;
                        if (registerInfoDto != null)
                        {
                            RegisterInfoRecordDto = registerInfoDto;
                        }
                        else
                        {
                            ShowTipMesage("此体检编码对象的信息不存在!");
                            return;
                        }

                        await InitAsync();
                    }
                    catch (TaskCanceledException)
                    {
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("初始化失败!");
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }

        #endregion

        #region 水平滚动多个按键摆放 1全部。2本人指导 3体检站指导

        #region 按钮 1全部

        // 指导全部到 体检站按钮
        private RelayCommand<string> filterWholeCmd;
        public RelayCommand<string> FilterWholeCmd
        {
            get
            {
                // Reruns the search with the current OccupationalDiseasesRequest; the command
                // parameter is not read.
                return filterWholeCmd ?? (filterWholeCmd = new RelayCommand<string>(
                async text =>
                {
                    try
                    {
                        waitPanelVM.Message = "数据加载中...";
                        waitPanelVM.IsBusy = true;

                        await InitOccupationalDiseaseSearch();
                    }
                    catch (TaskCanceledException)
                    {
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("初始化失败!");
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion


        #region 按钮 2本人指导
        /// <summary>
        ///按钮  这是指导本人
        /// </summary>
        private RelayCommand<string> filterPersonalCmd;

        public RelayCommand<string> FilterPersonalCmd
        {
            get
            {
                // Same body as FilterWholeCmd: it reruns the search with the current
                // OccupationalDiseasesRequest and ignores its parameter. Any difference between
                // the three filters must come from the request's contents.
                return filterPersonalCmd ?? (filterPersonalCmd = new RelayCommand<string>(
                async text =>
                {
                    try
                    {
                        waitPanelVM.Message = "数据加载中...";
                        waitPanelVM.IsBusy = true;

                        await InitOccupationalDiseaseSearch();
                    }
                    catch (TaskCanceledException)
                    {
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("初始化失败!");
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion


        #region 按钮 3体检站指导
        /// <summary>
        /// 按钮  这是体检站指导
        /// </summary>
        private RelayCommand<string> filterGroupCmd;
        public RelayCommand<string> FilterGroupCmd
        {
            get
            {
                // Same body as the other two filter commands: the results depend only on
                // OccupationalDiseasesRequest.
                return filterGroupCmd ?? (filterGroupCmd = new RelayCommand<string>(
                async text =>
                {
                    try
                    {
                        waitPanelVM.Message = "数据加载中...";
                        waitPanelVM.IsBusy = true;

                        await InitOccupationalDiseaseSearch();
                    }
                    catch (TaskCanceledException)
                    {
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("初始化失败!");
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion

        #endregion

        #region 竖滚动按键摆放 询问病史 呼出职业既往详细 

        /// <summary>
        ///按钮 呼出职业详细
        /// </summary>
        private RelayCommand<string> openOccupationHistoryCmd;

        /// <summary>
        /// 按钮 呼出职业详细命令
        /// </summary>
        public RelayCommand<string> OpenOccupationHistoryCmd
        {
            get
            {
                return openOccupationHistoryCmd ?? (openOccupationHistoryCmd = new RelayCommand<string>(
                text =>
                {
                    // Send<string> with a single argument broadcasts the
                    // OpenOccupationHistoryToken value itself as a string message to string
                    // recipients registered without a token; it does not send on a token.
                    Messenger.Default.Send<string>(MessageTokens.OpenOccupationHistoryToken);
                }));

            }
        }
        #endregion


        #region 竖滚动按键摆放 询问病史 呼出生活习惯详细 

        /// <summary>
        ///按钮 呼出生活习惯详细
        /// </summary>
        private RelayCommand<string> openPastHistoryCmd;

        /// <summary>
        /// 按钮 呼出生活习惯详细命令
        /// </summary>
        public RelayCommand<string> OpenPastHistoryCmd
        {
            get
            {
                return openPastHistoryCmd ?? (openPastHistoryCmd = new RelayCommand<string>(
                text =>
                {
                    // Same pattern: the OpenPastHistoryToken value is the message body, not a
                    // token.
                    Messenger.Default.Send<string>(MessageTokens.OpenPastHistoryToken);
                }));
            }
        }
        #endregion

        #region 竖滚动按键摆放 仪器设备 从试验仪器录入登记信息

        /// <summary>
        /// 从试验仪器录入登记信息
        /// </summary>
        private RelayCommand<string> getSickFromCardCmd;
       
        public RelayCommand<string> GetSickFromCardCmd
        {
            get
            {
                return getSickFromCardCmd ?? (getSickFromCardCmd = new RelayCommand<string>(
                async text =>
                {
                    try
                    {
                        waitPanelVM.Message = "读取卡信息中...";
                        waitPanelVM.IsBusy = true;
                        // The reader is queried with InstrumentCode "Id", and the PID it returns
                        // is looked up among registrations. A null reader result throws on
                        // result.PID and shows the card-read error.
                        var request = new GetSickFromCardRequest
                        {
                            InstrumentCode = "Id"
                        };
                        var result = await getSickFromCardClientServices.GetSickFromCardAsync(request);

                        var pidOfCard = result.PID;

                        var response = await patientRegisterClientServices.QueryPatientDtoByPidAsync(new PatientRegisterQueryRequest
                        {
                            PID = pidOfCard
                        });

                        if (response.entities != null && response.entities.Count > 0)
                        {
                            // When several registrations share the PID, only the first is
                            // broadcast on ReadCardInformationToken.
                            var dto = response.entities.FirstOrDefault();
                            Messenger.Default.Send(new ReadFromCardResponse { patientRegisterDto = dto }, MessageTokens.ReadCardInformationToken);
                        }
                        else
                        {
                            ShowError("卡中的信息未匹配到登记人员!");
                        }
                    }
                    catch (TaskCanceledException)
                    {

                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("读取人员卡信息失败!");
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion

        #region 消息接收 打开职业史、既往史编辑窗口 读卡人员

        /// <summary>
        /// Registers this view model for the messages its commands send; the page calls it when
        /// shown and Cleanup when left, so only the shown page's view model answers them.
        /// </summary>
        public void RegisterMessages()
        {
            MessengerInstance.Unregister(this);
            MessengerInstance.Register<WorkHistoryRecordDTO>(this, MessageTokens.OccupationHistoryDTO, OpenWorkHistory);
            MessengerInstance.Register<PastHistoryRecordDTO>(this, MessageTokens.PastHistoryDTO, OpenPastHistory);
            MessengerInstance.Register<string>(this, OpenHistory);
            MessengerInstance.Register<string>(this, MessageTokens.SendMVVMValueTypeToken, text =>
            {
                _ = GetWorkHistoryDtoAsync();
                _ = GetPastHistoryDtoAsync();
            });
            MessengerInstance.Register<ReadFromCardResponse>(this, MessageTokens.ReadCardInformationToken, OpenCardPerson);
        }

        /// <summary>职业史详细、生活习惯详细：为当前人员新的一行打开编辑</summary>
        private void OpenHistory(string token)
        {
            if (RegisterInfoRecordDto == null) return;
            if (token == MessageTokens.OpenOccupationHistoryToken) OpenWorkHistory(employmentHistoryDtoRowAdd(1)[0]);
            if (token == MessageTokens.OpenPastHistoryToken) OpenPastHistory(pastHistoryDatailsDtoRow(1)[0]);
        }

        /// <summary>在窗口中编辑职业史的这一行</summary>
        private async void OpenWorkHistory(WorkHistoryRecordDTO workHistoryRecordDto)
        {
            var page = new WorkHistoryPage();
            await ((WorkHistoryViewModel)page.DataContext).InitAsync(workHistoryRecordDto);
            ShowHistoryWindow(page);
        }

        /// <summary>在窗口中编辑既往史的这一行</summary>
        private async void OpenPastHistory(PastHistoryRecordDTO pastHistoryRecordDto)
        {
            var page = new PastHistoryPage();
            await ((PastHistoryViewModel)page.DataContext).InitAsync(pastHistoryRecordDto);
            ShowHistoryWindow(page);
        }

        /// <summary>编辑窗口关闭（保存后或放弃）时通知表格刷新</summary>
        private void ShowHistoryWindow(Page page)
        {
            var window = new Window { Title = page.Title, Content = page, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            window.Closed += (s, e) => NotifyOccupationHistory();
            window.Show();
        }

        /// <summary>读卡：打开卡上人员的登记（MedicalNo 为其体检编号）</summary>
        private async void OpenCardPerson(ReadFromCardResponse card)
        {
            try
            {
                var registerInfoDto = await occupationalDiseasesClientServices.GetOccupationalDiseasesRegisterInfoRegisterInfoRecordAsync(card.patientRegisterDto?.MedicalNo);
                if (registerInfoDto == null)
                {
                    ShowError("卡中的信息未匹配到登记人员!");
                    return;
                }
                RegisterInfoRecordDto = registerInfoDto;
                await GetHeadPortraitAsync();
                await InitAsync();
            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("读取人员卡信息失败!");
            }
        }

        #endregion

        #region 水平滚动多个按键摆放 保存或取消 按钮事件

        /// <summary>
        /// 保存按钮
        /// </summary>
        private RelayCommand<string> saveCmd;

        /// <summary>
        /// 保存按钮命令
        /// </summary>
        public RelayCommand<string> SaveCmd
        {
            get
            {
                return saveCmd ?? (saveCmd = new RelayCommand<string>(
                async text =>
                {
                    try
                    {
                        waitPanelVM.IsBusy = true;
                        waitPanelVM.Message = "正在操作,请稍候...";
                        Result result = new Result();
                        // _jsonDataResult is wrapped by OperationResult.For. When its Data is
                        // null, nothing is sent, and the user is told to refresh because the data
                        // changed.
                        var jsonDataResult = OperationResult.For<JsonDataResult>(_jsonDataResult);
                        if (jsonDataResult.Data != null)
                        {
                            // Step one sends the record with ExamType filled from
                            // SelectedExamTypes; step two runs only if step one
                            // succeeds.
                            jsonDataResult.Data.ExamType = SelectedExamTypes();
                            result = await medicalArchiveClientServices.UpdateMedicalArchiveAsync(jsonDataResult);

                            if (result.Success)
                            {
                                var dtos = new List<MedicalArchiveDTO>();
                                // The first call's Data is reused only if it is a
                                // MedicalArchiveDTO; otherwise the as-cast yields null and an
                                // empty list is still passed to UpdatePhysicianVisitsDtoAsync.
                                var savedArchive = result.Data as MedicalArchiveDTO;
                                if (savedArchive != null)
                                {
                                    dtos.Add(savedArchive);
                                }
                                result = await medicalArchiveClientServices.UpdatePhysicianVisitsDtoAsync(dtos);

                                if (result.Success)
                                {
                                    // CleanModified runs only after both calls succeed; a failure
                                    // at either step skips it and shows that step's ErrorMessage.
                                    CleanModified();
                                    ShowTipMesage("保存成功");
                                    strState = "Saved";

                                    Messenger.Default.Send(new DarkMessageModel
                                    {
                                        ShowMessage = true,
                                        MsgType = "Success",
                                        MessageType = "UpdateInstrumentCode",
                                        MessageContent = true,
                                    }, MessageTokens.DarkMessageToken);
                                }
                                else
                                {
                                    ShowTipMesage(result.ErrorMessage);
                                    strState = "Save failed";
                                }
                            }
                            else
                            {
                                ShowTipMesage(result.ErrorMessage);
                                strState = "Save failed";
                            }
                        }
                        else
                        {
                            // patnerPid stays empty when MedicalRegister is null, so the message
                            // then ends without a PID.
                            string patnerPid = "";

                            if (this.MedicalRegister != null)
                            {
                                patnerPid = this.MedicalRegister.PID;
                            }
                            ShowTipMesage($"最新的数据已经发生改变,防止出现多人同时编辑标记不一致，请刷新最新数据后再行编辑！{patnerPid}");
                        }

                        // This runs after success, failure and the stale-data branch alike, so
                        // IsEnabled becomes false after any save attempt that does not throw; an
                        // exception skips it.
                        this.IsEnabled = false;
                    }
                    catch (TaskCanceledException)
                    {

                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("保存信息失败!");
                        strState = "Save failed";
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion

        #region 按键右方键保存
        /// <summary>
        /// 按键右方保存按钮命令
        /// </summary>
        private RelayCommand<PECodeDictDTO> selectThirdCommand;
        public RelayCommand<PECodeDictDTO> SelectThirdCommand
        {
            get
            {
                return selectThirdCommand ?? (selectThirdCommand = new RelayCommand<PECodeDictDTO>(
                async text =>
                {
                    try
                    {
                        waitPanelVM.Message = "数据加载中...";
                        waitPanelVM.IsBusy = true;
                        // Whatever CompareMedicalArchive returns for the two archives is sent to
                        // the server as IsModified.
                        var update = CompareMedicalArchive(OccupationalDiseasesMedicalArchive, MedicalArchive);
                        // When OccupationalDiseasesMedicalArchive is null, this stays a freshly
                        // constructed Result, and that default decides which outcome branch runs.
                        Result resultMedicalArchive = new Result();

                        if (OccupationalDiseasesMedicalArchive != null)
                        {
                            var request = new MedicalArchiveSaveRequest
                            {

                                MedicalArchiveDto = MedicalArchive,

                                OccupationalMedicalArchive = OccupationalDiseasesMedicalArchive,

                                PID = RegisterInfoRecordDto.Person.PID,

                                IsModified = update
                            };
                            // IsUpdatedSignature is set only when the selected entry's ERPAttribNo
                            // equals MedicalArchive.ColumnName. A null MedicalArchive or null
                            // parameter throws into the generic catch.
                            if (MedicalArchive.ColumnName == text.ERPAttribNo)
                            {
                                request.IsUpdatedSignature = true;
                            }


                            // Both archives must carry the current person's PID. On a mismatch a
                            // warning is shown and nothing is saved, and the finally hides the
                            // busy panel.
                            if (RegisterInfoRecordDto.Person.PID != request.OccupationalMedicalArchive.PID)
                            {
                                ShowWarning("办理人员体检编号与保存证件照片的登记人体检编号不一致!");
                                return;
                            }
                            if (RegisterInfoRecordDto.Person.PID != request.MedicalArchiveDto.PID)
                            {
                                ShowWarning("办理人员身份证与保存证件照片的登记人身份证号码不一致!");
                                return;
                            }

                            // The occupational archive update runs first, and its Result feeds
                            // PhysicianVisitsDtoAsync. UpdateMedicalArchive is then applied with
                            // the same request whatever that Result says.
                            resultMedicalArchive = await UpdateOccupationalMedicalArchiveAsync(request);

                            UpdateMedicalArchive(request);
                        }

                        if (resultMedicalArchive.Success)
                        {
                            var dtos = new List<MedicalArchiveDTO>();
                            // PhysicianVisitsDtoAsync derives the DTO from the first Result; if it
                            // yields null, the list stays empty and is still sent.
                            var savedArchive = await PhysicianVisitsDtoAsync(resultMedicalArchive);
                            if (savedArchive != null)
                            {
                                dtos.Add(savedArchive);
                            }

                            Result result = new Result();

                            result = await medicalArchiveClientServices.UpdatePhysicianVisitsDtoAsync(dtos);

                            if (result.Success)
                            {
                                // Only the occupational archive is passed to CleanModified, and
                                // only after both updates succeed.
                                CleanModified(OccupationalDiseasesMedicalArchive);
                                ELog.Info("保存登记信息成功");

                                // Success and failure both post a DarkMessageModel on
                                // DarkMessageToken with MessageType UpdateInstrumentCode.
                                // MessageContent is true on success and the error text on failure.
                                Messenger.Default.Send(new DarkMessageModel
                                {
                                    ShowMessage = true,
                                    MsgType = "Success",
                                    MessageType = "UpdateInstrumentCode",
                                    MessageContent = true,
                                }, MessageTokens.DarkMessageToken);
                            }
                            else
                            {
                                ShowTipMesage(result.ErrorMessage);
                                strState = "Save failed";

                                Messenger.Default.Send(new DarkMessageModel
                                {
                                    ShowMessage = true,
                                    MsgType = "Failure",
                                    MessageType = "UpdateInstrumentCode",
                                    MessageContent = result.ErrorMessage,
                                }, MessageTokens.DarkMessageToken);
                            }
                        }
                        else
                        {
                            ShowTipMesage(resultMedicalArchive.ErrorMessage);
                            strState = "Save failed";

                            Messenger.Default.Send(new DarkMessageModel
                            {
                                ShowMessage = true,
                                MsgType = "Failure",
                                MessageType = "UpdateInstrumentCode",
                                MessageContent = resultMedicalArchive.ErrorMessage,
                            }, MessageTokens.DarkMessageToken);
                        }
                    }
                    catch (TaskCanceledException)
                    {

                    }
                    catch (Exception ex)
                    {
                        ELog.Error(this.GetType().FullName, ex);
                        ShowError("从右方体检基本信息保存错误！");
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                    }
                }));
            }
        }
        #endregion

        #region 属性

        private MedicalRegisterDTO medicalRegister;

        /// <summary>
        /// SaveCmd reads only its PID, which is appended to the stale-data message.
        /// </summary>
        public virtual MedicalRegisterDTO MedicalRegister
        {
            get { return medicalRegister; }
            set { Set(ref medicalRegister, value); }
        }

        private MedicalArchiveDTO medicalArchive;

        /// <summary>
        /// InitAsync sets this from the archive lookup. SelectThirdCommand sends it as
        /// MedicalArchiveDto after checking its PID against the current person.
        /// </summary>
        public virtual MedicalArchiveDTO MedicalArchive
        {
            get { return medicalArchive; }
            set { Set(ref medicalArchive, value); }
        }

        private ObservableCollection<WorkHistoryRecordDTO> workHistoryDto;

        /// <summary>
        /// InitAsync and GetWorkHistoryDtoAsync replace this collection rather than edit it, and it
        /// holds at least ten rows after a successful load.
        /// </summary>
        public virtual ObservableCollection<WorkHistoryRecordDTO> WorkHistoryDto
        {
            get { return workHistoryDto; }
            set { Set(ref workHistoryDto, value); }
        }

        private ObservableCollection<PastHistoryRecordDTO> pastHistoryDto;

        /// <summary>
        /// Replaced in the same way by InitAsync and GetPastHistoryDtoAsync, also padded to at
        /// least ten rows.
        /// </summary>
        public virtual ObservableCollection<PastHistoryRecordDTO> PastHistoryDto
        {
            get { return pastHistoryDto; }
            set { Set(ref pastHistoryDto, value); }
        }

        private ObservableCollection<PersonalHistoryDictionariesDTO> personalHistoryDictionariesDtoList;

        /// <summary>
        /// Holds the dictionary entries in service order, alongside the reordered tree built from
        /// the same result.
        /// </summary>
        public virtual ObservableCollection<PersonalHistoryDictionariesDTO> PersonalHistoryDictionariesDtoList
        {
            get { return personalHistoryDictionariesDtoList; }
            set { Set(ref personalHistoryDictionariesDtoList, value); }
        }

        private ObservableCollection<SymptomRecordDTO> symptomRecordDTO;

        public virtual ObservableCollection<SymptomRecordDTO> SymptomRecordDTO
        {
            get { return symptomRecordDTO; }
            set { Set(ref symptomRecordDTO, value); }
        }

        private bool isEnabled;

        /// <summary>
        /// SaveCmd sets this to false after each save attempt that does not throw.
        /// </summary>
        public virtual bool IsEnabled
        {
            get { return isEnabled; }
            set { Set(ref isEnabled, value); }
        }

        private RegisterInfoDTO registerInfoRecordDto;

        /// <summary>
        /// The person currently loaded: PatientRegister.PECode keys both history queries, and
        /// Person.PID keys the archive, the photo and the save checks. DetailedCmd and SearchCmd
        /// replace it, and the loaders return early or fail while it is null.
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoRecordDto
        {
            get { return registerInfoRecordDto; }
            set { Set(ref registerInfoRecordDto, value); }
        }

        private ObservableCollection<RegisterInfoSearchDTO> registerInfoSearchDtoList;

        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchDtoList
        {
            get { return registerInfoSearchDtoList; }
            set { Set(ref registerInfoSearchDtoList, value); }
        }

        private RegisterInfoDTO registerInfoSearchDto;

        /// <summary>
        /// SearchCmd only tests this for null before fetching by PENumber.
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoSearchDto
        {
            get { return registerInfoSearchDto; }
            set { Set(ref registerInfoSearchDto, value); }
        }

        private ObservableCollection<CodeDictTreeModel> personalHistoryDictionariesDtoTree;

        /// <summary>
        /// Flat list produced by treeSelects, in which each node follows all of its descendants.
        /// </summary>
        public virtual ObservableCollection<CodeDictTreeModel> PersonalHistoryDictionariesDtoTree
        {
            get { return personalHistoryDictionariesDtoTree; }
            set { Set(ref personalHistoryDictionariesDtoTree, value); }
        }

        private List<PECodeDictDTO> symptomDTO;

        public virtual List<PECodeDictDTO> SymptomDTO
        {
            get { return symptomDTO; }
            set { Set(ref symptomDTO, value); }
        }

        private List<PECodeDictDTO> personalHistoryCodeList;

        public virtual List<PECodeDictDTO> PersonalHistoryCodeList
        {
            get { return personalHistoryCodeList; }
            set { Set(ref personalHistoryCodeList, value); }
        }

        private List<PECodeDictDTO> smokingStatusCodeList;

        public virtual List<PECodeDictDTO> SmokingStatusCodeList
        {
            get { return smokingStatusCodeList; }
            set { Set(ref smokingStatusCodeList, value); }
        }

        private List<PECodeDictDTO> drinkingStatusCodeList;

        public virtual List<PECodeDictDTO> DrinkingStatusCodeList
        {
            get { return drinkingStatusCodeList; }
            set { Set(ref drinkingStatusCodeList, value); }
        }

        private List<PECodeDictDTO> familyHistoryCodeList;

        public virtual List<PECodeDictDTO> FamilyHistoryCodeList
        {
            get { return familyHistoryCodeList; }
            set { Set(ref familyHistoryCodeList, value); }
        }

        private List<PECodeDictDTO> codeDictList;

        /// <summary>
        /// After InitAsync this is the same list instance as PersonalHistoryCodeList, and
        /// GetPECodeDictDtoByPidPinyin filters it.
        /// </summary>
        public virtual List<PECodeDictDTO> CodeDictList
        {
            get { return codeDictList; }
            set { Set(ref codeDictList, value); }
        }

        private string peCode;

        public virtual string PECode
        {
            get { return peCode; }
            set { Set(ref peCode, value); }
        }

        private Visibility isVisibility;

        public virtual Visibility IsVisibility
        {
            get { return isVisibility; }
            set { Set(ref isVisibility, value); }
        }

        /// <summary>查询条件</summary>
        public virtual OccupationalDiseasesRequest OccupationalDiseasesRequest { get; set; } = new OccupationalDiseasesRequest();

        private MedicalArchiveDTO occupationalDiseasesMedicalArchive;

        /// <summary>右方编辑的职业病档案（未另给时即当前档案）</summary>
        public virtual MedicalArchiveDTO OccupationalDiseasesMedicalArchive
        {
            get { return occupationalDiseasesMedicalArchive ?? MedicalArchive; }
            set { Set(ref occupationalDiseasesMedicalArchive, value); }
        }

        private ObservableCollection<TJProjectCodeDTO> selectedItems;

        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItems
        {
            get { return selectedItems; }
            set { Set(ref selectedItems, value); }
        }

        #endregion

        #region 辅助方法

        /// <summary>当前档案作为服务器答复（无档案时 success 为 false）</summary>
        private JsonDataResult _jsonDataResult => new JsonDataResult { success = MedicalArchive != null, data = MedicalArchive };

        /// <summary>字典表代码：I 个人史，M 婚姻状况</summary>
        private static string accordingToERPTablename(char table) => table switch
        {
            'I' => "I-000056",
            'M' => "M-000007",
            _ => table.ToString()
        };

        /// <summary>某字典代码下的字典项</summary>
        private Task<List<PECodeDictDTO>> TaskPECodeDictDto(string code) => codeDictClientServices.GetPECodeDictDto(code);

        /// <summary>字典编号（PENumber）换成字典名称；不是字典编号时原样返回</summary>
        private string occupationPECodeDict(string value) =>
            CodeDictList?.FirstOrDefault(d => d.PENumber == value)?.PEDictName ?? value;

        /// <summary>职业史表格的空行</summary>
        private List<WorkHistoryRecordDTO> employmentHistoryDtoRowAdd(int count) =>
            Enumerable.Range(0, count).Select(_ => new WorkHistoryRecordDTO { PECode = RegisterInfoRecordDto?.PatientRegister?.PECode }).ToList();

        /// <summary>既往史表格的空行</summary>
        private List<PastHistoryRecordDTO> pastHistoryDatailsDtoRow(int count) =>
            Enumerable.Range(0, count).Select(_ => new PastHistoryRecordDTO { PECode = RegisterInfoRecordDto?.PatientRegister?.PECode }).ToList();

        /// <summary>通知职业史窗口刷新</summary>
        private void NotifyOccupationHistory() => Messenger.Default.Send("OpenOccupationHistory", MessageTokens.SendMVVMValueTypeToken);

        /// <summary>所选项目编号（逗号分隔）；未选时为档案原有的检查类型</summary>
        private string SelectedExamTypes() =>
            SelectedItems != null && SelectedItems.Count > 0 ? string.Join(",", SelectedItems.Select(p => p.ProjectNumber)) : MedicalArchive?.ExamType;

        /// <summary>两份档案内容是否不同</summary>
        private static bool CompareMedicalArchive(MedicalArchiveDTO occupational, MedicalArchiveDTO archive) =>
            JSONHelper.SerializeObject(occupational) != JSONHelper.SerializeObject(archive);

        /// <summary>保存职业病档案；成功时 Data 为保存后的档案</summary>
        private Task<Result> UpdateOccupationalMedicalArchiveAsync(MedicalArchiveSaveRequest request) =>
            medicalArchiveClientServices.UpdateMedicalArchiveAsync(new OperationResult<MedicalArchiveDTO> { Data = request.OccupationalMedicalArchive });

        /// <summary>界面上的档案换成所保存的</summary>
        private void UpdateMedicalArchive(MedicalArchiveSaveRequest request)
        {
            MedicalArchive = request.MedicalArchiveDto;
        }

        /// <summary>第一次保存所得的档案（无则 null）</summary>
        private Task<MedicalArchiveDTO> PhysicianVisitsDtoAsync(Result result) => Task.FromResult(result.Data as MedicalArchiveDTO);

        /// <summary>已保存：结束编辑，另给的职业病档案换回当前档案</summary>
        private void CleanModified(MedicalArchiveDTO archive = null)
        {
            IsEnabled = false;
            if (archive != null)
            {
                OccupationalDiseasesMedicalArchive = null;
            }
        }

        #endregion
    }
}
