/*
 * Searches registration records by arrival date, opens one record, and gathers items from
 * SelectedItems whose names match typed terms into SelectedItemsKeep. A search, started by the
 * Enter key, GetAllRegisterInfo or SearchSelectedItemsCmd, refills OccupationalDiseaseSearchList
 * from the registration service. DetailedCmd passes a row's PECode to
 * InitOccupationalDiseaseSearchDtoAsync, which rebuilds the item collections for that person.
 * SelectedItemsKeep has no initial value and is created by that load, so BatchBeductionCmd has to
 * run after a record has been opened.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using System.Data;
using System.Linq.Expressions;
using MahApps.Metro;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    /// <summary>
    /// 职业病弃检
    /// </summary>
    public partial class AbandonedRegistrationViewModel : ViewModelBase
    {




        /// <summary>
        /// Clears the results before the query is awaited, so the list stays empty while it runs.
        /// </summary>
        public async Task GetAllRegisterInfo()
        {
            OccupationalDiseaseSearchList.Clear();
            // The upper bound is the day after DateEnd, formatted yyyy-MM-dd and compared with <=.
            // For example, DateStart = DateEnd = D asks for RealityDate between 'D' and 'D+1'.
            var timeSearch = $@"SELECT * FROM [dbo].[RegisterInfo_OccupationalDiseaseView] WHERE   RealityDate>='{OccupationalDiseaseSearchDto.DateStart.ToString("yyyy-MM-dd")}' AND
                        RealityDate<='{OccupationalDiseaseSearchDto.DateEnd.AddDays(1).ToString("yyyy-MM-dd")}'";
            var result = await GeneralMedicalExaminationContentClientServices.GetAllRegisterInfoAsync(timeSearch);
            foreach (var item in result)
            {
                OccupationalDiseaseSearchList.Add(item);
            }

        }

        /// <summary>
        /// Each read of this property builds a new RelayCommand. Only the Enter key runs the
        /// search; any other key does nothing.
        /// </summary>
        public RelayCommand<KeyEventArgs> EnterSelectCommand => new RelayCommand<KeyEventArgs>(async (parameter) =>
        {
            switch (parameter.Key)
            {
                case Key.Enter:
                    await GetAllRegisterInfo();
                    break;
                default:
                    break;
            }
        });


        public RelayCommand<string> SearchSelectedItemsCmd => new RelayCommand<string>(async (parameter) =>
             {
                 OccupationalDiseaseSearchList.Clear();
                 // Unlike GetAllRegisterInfo, this passes only a bracketed condition with the same
                 // date bounds, not a full SELECT. The returned rows are then filtered on the
                 // client.
                 var timeSearch = $@"  ( RealityDate > ='{OccupationalDiseaseSearchDto.DateStart.ToString("yyyy-MM-dd")}' and RealityDate < ='{OccupationalDiseaseSearchDto.DateEnd.AddDays(1).ToString("yyyy-MM-dd")}' ) ";
                 var result = await GeneralMedicalExaminationContentClientServices.GetAllRegisterInfoAsync(timeSearch);
                 // Keeps rows whose PECode contains ZY in any letter case, anywhere in the code.
                 // Both "ZY01" and "AzY9" pass; a code without those two letters side by side is
                 // dropped.
                 result = result.Where(o => o.PECode.Contains("ZY") || o.PECode.Contains("zy") || o.PECode.Contains("Zy") || o.PECode.Contains("zY")).ToList();
                 foreach (var item in result)
                 {
                     OccupationalDiseaseSearchList.Add(item);
                 }
             });


        /// <summary>
        /// Opens the clicked row by its PECode only; the row object itself is not kept.
        /// </summary>
        public RelayCommand<RegisterInfoSearchDTO> DetailedCmd => new RelayCommand<RegisterInfoSearchDTO>(async (parameter) => await InitOccupationalDiseaseSearchDtoAsync(parameter.PECode));




        public async Task InitOccupationalDiseaseSearchDtoAsync(string peCode)
        {

            // The opened record is kept apart from the search criteria, so later searches keep the user's dates.
            var registerInfo = await GeneralMedicalExaminationContentClientServices.GetPERegisterInfoAsync(peCode);
            PECode = registerInfo.PECode;

            // The group items come from the registration's TeamCode, and the booked departments
            // below come from its PECode.
            var AllUnitGroupDetail = await UnitGroupClientServices.GetUnitGroupDetailsListByUnitGroupCode(registerInfo.TeamCode);
            // These three lists get new instances rather than being cleared, while
            // ProjectInformationList is cleared in place. Either way, nothing from the previously
            // opened person remains.
            ProjectCodeKeepList = new ObservableCollection<TJProjectCodeDTO>();
            SelectedItemsKeep = new ObservableCollection<TJProjectCodeDTO>();
            CombinationList = new ObservableCollection<TJProjectCodeDTO>();
            ProjectInformationList.Clear();
            foreach (var item in AllUnitGroupDetail)
            {

                // The same values go into two lists as separate objects, so changing an entry in
                // one list leaves the other alone. The display name is "code:name"; for example,
                // code A01 and name N give "A01:N".
                CombinationList.Add(new TJProjectCodeDTO { ProjectCode = item.ProjectCode, ProjectName = $@"{item.ProjectCode}:{item.ProjectName}" });
                ProjectInformationList.Add(new TJProjectCodeDTO { ProjectCode = item.ProjectCode, ProjectName = $@"{item.ProjectCode}:{item.ProjectName}" });

            }
            var Pedepartments = await GeneralMedicalExaminationContentClientServices.GetPEDepartmentsAsync(registerInfo.PECode);
            foreach (var item in Pedepartments)
            {
                // ProjectCodeKeepList holds the person's booked departments in the same code:name
                // form.
                ProjectCodeKeepList.Add(new TJProjectCodeDTO { ProjectCode = item.ProjectCode, ProjectName = $@"{item.ProjectCode}:{item.ProjectName}" });


            }


        }

        public async Task SearchProjectCode(string searchName)
        {
        }
        public RelayCommand<string> BatchBeductionCmd => new RelayCommand<string>(async (parameter) =>
       {
           // Concatenating onto a null SearchSelectedItemsList yields just the parameter plus "+".
           // The first call with "A+B" stores "A+B+", and a second call with "C" makes "C+A+B+",
           // newest first.
           SearchSelectedItemsList = parameter + "+" + SearchSelectedItemsList;
           // An empty term, produced by input such as "A++B" or a trailing '+', is contained in
           // every name, so it matches every selected item.
           var ProjectCodeArray = parameter.Split('+');
           foreach (var item in SelectedItems)
           {
               foreach (var str in ProjectCodeArray)
               {

                   // Matching is a case-sensitive substring test on ProjectName. An item matching
                   // several terms is still checked once per term.
                   if (item.ProjectName.Contains(str))
                   {
                       // The check by ProjectCode keeps one entry per code, even across repeated
                       // batches that match the same item.
                       if (!SelectedItemsKeep.ToList().Exists(o => o.ProjectCode == item.ProjectCode))
                       {
                           SelectedItemsKeep.Add(item);
                       }
                   }
               }
           }




       });


        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchList
        { get; set; }
        public virtual RegisterInfoDTO RegisterInfoSearchDto { get; set; }

        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItems { get; set; }

        /// <summary>
        /// 预约项目信息列表
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> ProjectCodeKeepList { get; set; }

        /// <summary>
        /// 弃检项目：弃检从 SelectedItems（页面上选中的预约项目）取出的项目；每人载入时为空
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> SelectedItemsKeep { get; set; }


        /// <summary>
        /// 组合项目&已选项目（sql高级搜索）
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> CombinationList { get; set; }

        public virtual RegisterInfoDTO RegisterInfoRecordDto { get; set; }

        /// <summary>
        /// Set from the opened registration in InitOccupationalDiseaseSearchDtoAsync.
        /// </summary>
        public virtual string PECode { get; set; }
        /// <summary>
        /// Running '+'-joined history of every batch passed to BatchBeductionCmd, newest first.
        /// </summary>
        public virtual string SearchSelectedItemsList { get; set; }

        /// <summary>
        /// Only the registration query service is passed in and stored here.
        /// </summary>
        public AbandonedRegistrationViewModel(GeneralMedicalExaminationContentClientServices generalMedicalExaminationContentClientServices)
        {
            GeneralMedicalExaminationContentClientServices = generalMedicalExaminationContentClientServices;
        }

        /// <summary>登记查询服务</summary>
        public GeneralMedicalExaminationContentClientServices GeneralMedicalExaminationContentClientServices { get; }

        /// <summary>检索条件（到检日期起止、体检编号、单位分组）</summary>
        public virtual RegisterInfoSearchDTO OccupationalDiseaseSearchDto { get; set; } = new RegisterInfoSearchDTO { DateStart = DateTime.Today, DateEnd = DateTime.Today };

        /// <summary>检索到的登记</summary>
        public virtual ObservableCollection<RegisterInfoSearchDTO> OccupationalDiseaseSearchList { get; set; } = new ObservableCollection<RegisterInfoSearchDTO>();

        /// <summary>单位分组的项目</summary>
        public virtual ObservableCollection<TJProjectCodeDTO> ProjectInformationList { get; set; } = new ObservableCollection<TJProjectCodeDTO>();
    }
}
