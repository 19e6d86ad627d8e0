/*
 * Lets the user pick one diagnosis advice from a department's list and passes it on through the
 * MVVM Light messenger. Init must run first: it stores the department code and fills
 * MedicalAdviceList. PinyinCodeSelectAsync reuses that code to fetch the department's list again
 * on every lookup. A lookup either selects an exact pinyin match or narrows the list to partial
 * matches, and SelectCmd then confirms, sends SelectMedicalAdvice and closes the window.
 */
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using System.Linq;
using System.Threading.Tasks;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases
{
    [POCOViewModel]
    public partial class SelectdiagnosisViewModel:BaseViewModel
    {
        private readonly MedicalAdvicesClientServices _medicalAdvicesClientServices;

        public SelectdiagnosisViewModel(MedicalAdvicesClientServices medicalAdvicesClientServices)
        {
            _medicalAdvicesClientServices = medicalAdvicesClientServices;
        }

        public virtual ObservableCollection<MedicalAdviceDTO> MedicalAdviceList { get; set; }//诊断问题集合

        public virtual MedicalAdviceDTO SelectMedicalAdvice { get; set; }//选择问题

        public virtual string PinyinCode { get; set; }//拼音码

        public virtual string  DeptCode { get; set; } //科室代码

        public virtual ObservableCollection<MedicalSummaryDTO> MedicalSummaryList { get; set; }

        public virtual string Tjbh { get; set; }

        /// <summary>Fills MedicalAdviceList with every advice, for the guidance window opened from the diagnostic table.</summary>
        public async Task InitAsync()
        {
            MedicalAdviceList = new ObservableCollection<MedicalAdviceDTO>(await _medicalAdvicesClientServices.GetAll());
        }

        /// <summary>
        /// Shows the loading indicator with a count of one while the department's advice list is
        /// fetched, and calls SetLoadCount with no arguments once the list is assigned.
        /// </summary>
        public async Task Init(string DeptCode)
        {
            this.DeptCode = DeptCode;
            VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount(1, "加载问题列表...");
            var model = await _medicalAdvicesClientServices.GetByDeptCode(DeptCode);
            MedicalAdviceList = new ObservableCollection<MedicalAdviceDTO>(model);
            VELRINIX.PEIS.PEClient.ViewModel.ViewModelLocator.Instance.LoadingViewModel.SetLoadCount();
        }

        public async Task PinyinCodeSelectAsync(string pinyinAbbreviation)
        {
            // Skips the service call when the input is empty or already equals the selected
            // advice's code, so retyping the current code changes neither the selection nor the
            // list.
            if (string.IsNullOrEmpty(pinyinAbbreviation) || SelectMedicalAdvice?.FindJP == pinyinAbbreviation)
            {
                return;
            }
            var model = await _medicalAdvicesClientServices.GetByDeptCode(DeptCode);
            
            // An exact, case-sensitive match wins and only moves the selection; the displayed list
            // stays as it was.
            var medicalAdvice = model.FirstOrDefault(p => p.FindJP.Equals(pinyinAbbreviation));
            if (null != medicalAdvice)
            {
                SelectMedicalAdvice = medicalAdvice;
                return;
            }
            // Without an exact match, the list is replaced by every advice whose code contains the
            // input, e.g. input "ab" keeps codes "abc" and "cab". The current selection is not
            // cleared.
            MedicalAdviceList = new ObservableCollection<MedicalAdviceDTO>(model.Where(p => p.FindJP.Contains(pinyinAbbreviation)));
        }

        public RelayCommand<Window> SelectCmd=>new RelayCommand<Window>(async (selectdiagnosisView) =>
        {
            if (SelectMedicalAdvice != null)
            {
                var result = await App.ShowMessageAsync("选中问题", $"确定选中【{SelectMedicalAdvice.SuggestionName}】？");
                if (result != DevExpress.Xpf.Core.MessageBoxResult.OK) return;

                // The advice is sent before the window closes, and any recipient registered for
                // MedicalAdviceDTO receives it.
                Messenger.Default.Send(SelectMedicalAdvice);
                selectdiagnosisView.Close();
            }
            else
            {
                await App.ShowMessageAsync("选中问题", "未选中任何问题。");
            }

        });
    }
}
