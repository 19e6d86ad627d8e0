/*
 * Lists occupational-disease registrations whose PECode starts with ZY for an arrival-date range,
 * opens one person's record details and summaries, and builds booked and group item lists. A
 * messenger subscription set up in the constructor rewrites the status of a matching row in
 * RegisterInfoSearchDtoList when a "刷新等级" notification arrives. InitOccupationalDiseaseSearch and
 * DetailedCmd share the detail collections: the search clears them, and opening a row replaces
 * them. AbandonedCmd reads TeamCode and PECode from the search criteria in
 * OccupationalDiseaseSearchDto rather than from a selected row.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using Microsoft.Win32;
using MiniExcelLibs;
using NPOI.SS.Util;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    /// <summary>
    /// 职业病集中
    /// </summary>
    public partial class CentralizedManagementViewModel : BaseViewModel
    {
        /// <summary>
        /// Of all the services passed in, only the registration query service is stored by this
        /// constructor.
        /// </summary>
        public CentralizedManagementViewModel(PatientRegisterClientServices medicalRegisterClientServices, MedicalArchiveClientServices medicalArchiveClientServices, PECodeDictClientServices codeDictClientServices, WorkHistoryClientServices workHistoryClientServices, PastHistoryClientServices pastHistoryClientServices, PatientRegisterClientServices patientRegisterClientServices, PersonalHistoryRecordClientServices personalHistoryRecordClientServices, PersonalHistoryDictionariesClientServices personalHistoryDictionariesClientServices, MedicalSummaryClientServices medicalSummaryClientServices, MedicalRecordDetailClientServices medicalRecordDetailClientServices, ProjectCodeClientServices projectCodeClientServices, GeneralMedicalExaminationContentClientServices generalMedicalExaminationContentClientServices)
        {
            GeneralMedicalExaminationContentClientServices = generalMedicalExaminationContentClientServices;

            // The subscription uses no token, so it receives NotificationMessage<RegisterInfoDTO>
            // messages sent without one. The save in DiagnosisConclusionViewModel sends its
            // message under a token and with different text, so that message is not handled here.
            MessengerInstance.Register<NotificationMessage<RegisterInfoDTO>>(this, (updateInfo) =>
            {
                // Only the exact text 刷新等级 leads to an update; any other notification is ignored.
                if (updateInfo.Notification.Equals("刷新等级"))
                {
                    //行政等级状态
                    if (updateInfo.Content.PatientStatus == "1" || updateInfo.Content.PatientStatus == "B")
                    {
                        // The status is rewritten on the received content before it is copied. "1"
                        // or "B" becomes "★-", "2" becomes "★", and any other value, such as "3",
                        // passes through unchanged.
                        updateInfo.Content.PatientStatus = "★-";
                    }
                    if (updateInfo.Content.PatientStatus == "2")
                    {
                        updateInfo.Content.PatientStatus = "★";
                    }

                    // Rows are matched by IdRegisterInfo. For example, a message with status "B"
                    // and an Id present in the list leaves that row showing "★-". When no row
                    // matches, the list is left as it was.
                    var item = RegisterInfoSearchDtoList.FirstOrDefault(x => x.IdRegisterInfo == updateInfo.Content.IdRegisterInfo);
                    if (item != null)
                    {
                        item.PatientStatus = updateInfo.Content.PatientStatus;
                    }
                }
            });
        }

        /// <summary>
        /// Drops the last opened person's record details and summaries along with the old results
        /// before the new query.
        /// </summary>
        public async Task InitOccupationalDiseaseSearch()
        {
            MedicalSummaryDtos.Clear();
            MedicalRecordDetailDtos.Clear();
            OccupationalDiseaseSearchList.Clear();
            // Dates are compared as yyyy-MM-dd text (CONVERT style 23), which sorts in date order,
            // so both ends are whole days and inclusive. DateStart = DateEnd = D returns every
            // RealityDate on D. PECode LIKE 'ZY%' keeps codes that begin with ZY, and
            // IdSarchType='ProjectCodeFilter' is a further fixed condition on the view.
            var timeSearch = $@"SELECT * FROM [dbo].[RegisterInfo_OccupationalDiseaseView] WHERE  IdSarchType='ProjectCodeFilter' AND ( CONVERT(VARCHAR(100),RealityDate, 23)>='{OccupationalDiseaseSearchDto.DateStart.ToString("yyyy-MM-dd")}') AND
                        (CONVERT(VARCHAR(100),RealityDate, 23)<='{OccupationalDiseaseSearchDto.DateEnd.ToString("yyyy-MM-dd")}') AND PECode LIKE 'ZY%'";
            var result = await GeneralMedicalExaminationContentClientServices.GetAllRegisterInfoAsync(timeSearch);
            foreach (var RegisterInfo in result)
            {
                OccupationalDiseaseSearchList.Add(RegisterInfo);
            }
        }


        public RelayCommand<RegisterInfoSearchDTO> DetailedCmd => new RelayCommand<RegisterInfoSearchDTO>(async (registerInfo) =>
        {
            // Fresh collections replace the old ones. Summaries go into MedicalSummaryList, which
            // is separate from the MedicalSummaryDtos that InitOccupationalDiseaseSearch clears.
            MedicalSummaryList = new ObservableCollection<MedicalSummaryDTO>();
            MedicalRecordDetailDtos = new ObservableCollection<MedicalRecordDetailDTO>();
            // GetMedicalSummaryList on the record detail service fills MedicalRecordDetailDtos.
            // The call of the same name on the summary service below fills MedicalSummaryList.
            var list = await MedicalRecordDetailClientServices.GetMedicalSummaryList(registerInfo.PECode);
            foreach (var item in list)
            {
                MedicalRecordDetailDtos.Add(item);
            }
            MedicalSummaryList.Clear();
            var medicals = await MedicalSummaryClientServices.GetMedicalSummaryList(registerInfo.PECode);
            foreach (var item in medicals)
            {
                MedicalSummaryList.Add(item);
            }

            // Replaces ProjectInformationList with the full project code list from the service,
            // not one limited to the opened person.
            ProjectInformationList = new ObservableCollection<TJProjectCodeDTO>(await ProjectCodeClientServices.GetAllTJProjectCodeListAsync());
            var Pedepartments = await GeneralMedicalExaminationContentClientServices.GetPEDepartmentsAsync(registerInfo.PECode);
        } );

        public RelayCommand<string> SearchCmd => new RelayCommand<string>(async (parameter) =>
        {
            // Empties the list that the status message handler updates.
            RegisterInfoSearchDtoList.Clear();
        });



        /// <summary>
        /// Group items for the criteria's TeamCode go to CombinationList and
        /// ProjectInformationList. Booked departments for the criteria's PECode go to both
        /// ProjectCodeKeepList and SelectedItemsKeep, so every booked item starts out in
        /// SelectedItemsKeep.
        /// </summary>
        public RelayCommand<string> AbandonedCmd => new RelayCommand<string>(async (parameter) =>
        {
            var AllUnitGroupDetail = await UnitGroupClientServices.GetUnitGroupDetailsListByUnitGroupCode(OccupationalDiseaseSearchDto.TeamCode);
            // Three lists are replaced on each run. ProjectInformationList is appended to instead,
            // so each run adds the group items again after whatever DetailedCmd loaded.
            ProjectCodeKeepList = new ObservableCollection<TJProjectCodeDTO>();
            SelectedItemsKeep = new ObservableCollection<TJProjectCodeDTO>();
            CombinationList = new ObservableCollection<TJProjectCodeDTO>();
            foreach (var item in AllUnitGroupDetail)
            {

                // Names here are ProjectName alone, with no code prefix.
                CombinationList.Add(new TJProjectCodeDTO { ProjectCode = item.ProjectCode, ProjectName = $@"{item.ProjectName}" });
                ProjectInformationList.Add(new TJProjectCodeDTO { ProjectCode = item.ProjectCode, ProjectName = $@"{item.ProjectName}" });

            }
            var Pedepartments = await GeneralMedicalExaminationContentClientServices.GetPEDepartmentsAsync(OccupationalDiseaseSearchDto.PECode);
            foreach (var item in Pedepartments)
            {
                ProjectCodeKeepList.Add(new TJProjectCodeDTO { ProjectCode = item.ProjectCode, ProjectName = $@"{item.ProjectName}" });
                // Each department becomes two distinct objects, so editing or removing an entry in
                // SelectedItemsKeep leaves ProjectCodeKeepList unchanged.
                SelectedItemsKeep.Add(new TJProjectCodeDTO { ProjectCode = item.ProjectCode, ProjectName = $@"{item.ProjectName}" });

            }
        });
        public RelayCommand<string> FilterWholeCmd => new RelayCommand<string>(async (parameter) =>
        {
            // Empties the same list as SearchCmd.
            RegisterInfoSearchDtoList.Clear();
        });
        public RelayCommand<string> FilterPersonalCmd => new RelayCommand<string>(async (parameter) =>
        {
        }
        );



        /// <summary>
        /// Enter runs the date search and other keys are ignored. A new command object is built
        /// each time this property is read.
        /// </summary>
        public RelayCommand<KeyEventArgs> EnterSelectCommand => new RelayCommand<KeyEventArgs>(async (parameter) =>
        {
            switch (parameter.Key)
            {
                case Key.Enter:
                    await InitOccupationalDiseaseSearch();
                    break;
                default:
                    break;
            }
        });


        /// <summary>
        /// 状态过滤
        /// </summary>
        public RelayCommand<string> FilterGroupCmd => new RelayCommand<string>(async (parameter) =>
        {
        });

        /// <summary>
        /// Updated in place by the status message handler and emptied by SearchCmd and
        /// FilterWholeCmd. The date search fills OccupationalDiseaseSearchList instead.
        /// </summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchDtoList { get; set; } = new ObservableCollection<RegisterInfoSearchDTO>();
        /// <summary>
        /// Cleared by each date search.
        /// </summary>
        public virtual ObservableCollection<MedicalSummaryDTO> MedicalSummaryDtos { get; set; } = new ObservableCollection<MedicalSummaryDTO>();
        /// <summary>
        /// Cleared by the date search, and replaced with a new collection each time DetailedCmd
        /// runs.
        /// </summary>
        public virtual ObservableCollection<MedicalRecordDetailDTO> MedicalRecordDetailDtos { get; set; } = new ObservableCollection<MedicalRecordDetailDTO>();
        /// <summary>
        /// Has no initial value; DetailedCmd creates it afresh each time.
        /// </summary>
        public virtual ObservableCollection<MedicalSummaryDTO> MedicalSummaryList { get; set; }
        /// <summary>
        /// Has no initial value. DetailedCmd replaces it with all project codes, and AbandonedCmd
        /// appends group items to it.
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> ProjectInformationList { get; set; }


        public virtual RegisterInfoDTO RegisterInfoRecordDto { get; set; }
        public virtual RegisterInfoDTO RegisterInfoSearchDto { get; set; }
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItems { get; set; }

        /// <summary>检索条件（到检日期起止、体检编号、单位分组）</summary>
        public virtual RegisterInfoSearchDTO OccupationalDiseaseSearchDto { get; set; } = new RegisterInfoSearchDTO { DateStart = DateTime.Today, DateEnd = DateTime.Today };

        /// <summary>检索到的登记</summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> OccupationalDiseaseSearchList { get; set; } = new ObservableCollection<RegisterInfoSearchDTO>();

        /// <summary>登记查询服务</summary>
        public GeneralMedicalExaminationContentClientServices GeneralMedicalExaminationContentClientServices { get; }

        /// <summary>预约项目信息列表</summary>
        public virtual ObservableCollection<TJProjectCodeDTO> ProjectCodeKeepList { get; set; }

        /// <summary>预约项目信息</summary>
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItemsKeep { get; set; }

        /// <summary>组合项目</summary>
        public virtual ObservableCollection<TJProjectCodeDTO> CombinationList { get; set; }
    }
}
