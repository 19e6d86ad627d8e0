/*
 * Builds the marital-status choices used when merging personnel records, and collects edited
 * archive entries for saving. InitAsync puts five fixed entries ahead of the dictionary entries
 * fetched for code M-000007. It publishes the combined list three ways: as MaritalStatusList, as
 * CodeDictList for pinyin lookup, and as a parallel list of display names.
 * GetPECodeDictDtoByPidPinyin filters CodeDictList, so before InitAsync has run it logs, shows an
 * error and returns an empty list. SaveCmd gathers the MedicalArchiveModels entries flagged
 * IsModified, converts each to a DTO and hands the list on through the Messenger; this view model
 * receives it, saves those archives and reloads the person's archives (LoadMedicalArchivesAsync,
 * by ArchivePID).
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.ClientInfrastructure.Event.Messager;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.PEClient.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{ 
    public partial class PersonnelMergerViewModel : BaseViewModel
    {
        private readonly PECodeDictClientServices codeDictClientServices;
        private readonly MedicalArchiveClientServices medicalArchiveClientServices;

        public PersonnelMergerViewModel(PECodeDictClientServices codeDictClientServices, MedicalArchiveClientServices medicalArchiveClientServices)
        {
            this.codeDictClientServices = codeDictClientServices;
            this.medicalArchiveClientServices = medicalArchiveClientServices;

            // 保存 hands the modified archives here: save them, then show the person's archives again.
            // The handler reads only members, so the Messenger's weak reference is to this view model.
            MessengerInstance.Register<List<MedicalArchiveDTO>>(this, MessageTokens.AfterSaveSignatureMedicalArchiveToken, async archives =>
            {
                if (archives.Count == 0) return;
                var result = await this.medicalArchiveClientServices.UpdatePhysicianVisitsDtoAsync(archives);
                if (!result.Success)
                {
                    ShowError(result.ErrorMessage);
                    return;
                }
                await LoadMedicalArchivesAsync(ArchivePID);
            });
        }

        /// <summary>载入某人（身份证号）的档案</summary>
        public async Task LoadMedicalArchivesAsync(string pid)
        {
            MedicalArchiveDtos = await medicalArchiveClientServices.GetMedicalArchiveListAsync(pid);
            MedicalArchiveModels = MedicalArchiveDtos.Select(MedicalArchiveModel.From).ToList();
        }

        /// <summary>某字典代码下的字典项</summary>
        private Task<List<PECodeDictDTO>> TaskPECodeDictDto(string code) => codeDictClientServices.GetPECodeDictDto(code);


        #region 从表(字典表) 通过 拼音搜索表PECodeDictList
        public async Task InitAsync()
        {
            try
            {
                // The fixed entries share PECode M-000007, and each PENumber is PECode, a dash,
                // then Code, e.g. Code 3 gives M-000007-3. These entries always come first in the
                // combined list.
                var listPECodeDictDto = new List<PECodeDictDTO>{
                        new PECodeDictDTO { PEDictName = "未婚", Code = "2", PECode = "M-000007", PENumber = "M-000007-2" },
                        new PECodeDictDTO { PEDictName = "已婚", Code = "3", PECode = "M-000007", PENumber = "M-000007-3" },
                        new PECodeDictDTO { PEDictName = "丧偶", Code = "4", PECode = "M-000007", PENumber = "M-000007-4" },
                        new PECodeDictDTO { PEDictName = "离婚", Code = "5", PECode = "M-000007", PENumber = "M-000007-5" },
                        new PECodeDictDTO { PEDictName = "未填", Code = "6", PECode = "M-000007", PENumber = "M-000007-6" }
                };

                // Server entries for the same dictionary code are appended after the fixed ones
                // with no de-duplication, so a server row that repeats a fixed Code appears twice.
                var query = await TaskPECodeDictDto("M-000007");

                var maritalStatuses = listPECodeDictDto.Concat(query).ToList();

                // Both properties receive the same list instance, so a change made through one is
                // visible through the other.
                this.MaritalStatusList = maritalStatuses;
                this.CodeDictList = maritalStatuses;


                // Names are copied in list order, so index i of MaritalStatusListText names the
                // same entry as index i of MaritalStatusList.
                this.MaritalStatusListText = new List<string>();
                if (this.MaritalStatusList != null && this.MaritalStatusList.Count > 0)
                {
                    foreach (var item in this.MaritalStatusList)
                    {
                        this.MaritalStatusListText.Add(item.PEDictName);
                    }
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
                // The match on PinYinCodeA is exact and case-sensitive. Distinct then drops
                // entries that are equal under the DTO's own equality, which is reference equality
                // unless the type overrides it. A null CodeDictList throws here; the generic catch
                // logs and reports it, and the empty list is returned.
                listPECodeDictDto = this.CodeDictList
                        .Where(o =>
                        o.PinYinCodeA == pinyin).Distinct().ToList();


                return listPECodeDictDto;
            }
            catch (TaskCanceledException)
            {

            }
            catch (Exception ex)
            {
                Log.Error(this.GetType().FullName, ex);
                ShowError("初始化失败!");
            }

            return listPECodeDictDto;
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
                // The command is created on first access and cached in saveCmd, so every binding
                // receives the same instance.
                return saveCmd ?? (saveCmd = new RelayCommand<string>(
                async text =>
                {
                    var newMedicalArchiveDtos = new List<MedicalArchiveDTO>();
                    try
                    {
                        waitPanelVM.IsBusy = true;
                        waitPanelVM.Message = "正在操作,请稍候...";
                        // Where is lazy, so the models are read while the loop enumerates them. A
                        // null MedicalArchiveModels throws into the generic catch.
                        var listMedicalArchiveModelModified = this.MedicalArchiveModels.Where(r => r.IsModified);
                        foreach (var item in listMedicalArchiveModelModified)
                        {
                            newMedicalArchiveDtos.Add(item.GetMedicalArchiveDTO());
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log.Error(this.GetType().FullName, ex);
                        ShowError("保存人员信息错误！");
                        strState = "Save failed";
                    }
                    finally
                    {
                        waitPanelVM.IsBusy = false;
                        // The finally sends both messages whether or not building the list
                        // succeeded. After an error, subscribers receive only the DTOs added
                        // before the failure, possibly none. The TaskCanceledException path
                        // returns from inside the catch, but the finally still runs and sends
                        // them.
                        Messenger.Default.Send("OpenSystemDieseasesNum", "OpenSystemDieseasesNum");

                        Messenger.Default.Send(newMedicalArchiveDtos, MessageTokens.AfterSaveSignatureMedicalArchiveToken);
                    }
                }));
            }
        }
        #endregion

        #region 属性

        private List<PECodeDictDTO> maritalStatusList;

        public virtual List<PECodeDictDTO> MaritalStatusList
        {
            get { return maritalStatusList; }
            set { Set(ref maritalStatusList, value); }
        }

        private List<string> maritalStatusListText;

        public virtual List<string> MaritalStatusListText
        {
            get { return maritalStatusListText; }
            set { Set(ref maritalStatusListText, value); }
        }

        private List<PECodeDictDTO> codeDictList;

        public virtual List<PECodeDictDTO> CodeDictList
        {
            get { return codeDictList; }
            set { Set(ref codeDictList, value); }
        }

        private List<MedicalArchiveDTO> medicalArchiveDtos;

        public virtual List<MedicalArchiveDTO> MedicalArchiveDtos
        {
            get { return medicalArchiveDtos; }
            set { Set(ref medicalArchiveDtos, value); }
        }

        private List<MedicalAppointmentDTO> medicalAppointmentDtos;

        public virtual List<MedicalAppointmentDTO> MedicalAppointmentDtos
        {
            get { return medicalAppointmentDtos; }
            set { Set(ref medicalAppointmentDtos, value); }
        }

        /// <summary>载入档案的身份证号</summary>
        public virtual string ArchivePID { get; set; }

        private List<MedicalArchiveModel> medicalArchiveModels;

        public virtual List<MedicalArchiveModel> MedicalArchiveModels
        {
            get { return medicalArchiveModels; }
            set { Set(ref medicalArchiveModels, value); }
        }

        #endregion
    }
}
