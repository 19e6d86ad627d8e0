/*
 * Lets the user pick a medical advice text, optionally narrowed to one department. Init loads the
 * departments and every advice entry. QueryCmd either reloads everything, when given a null
 * department, or filters the advice list currently shown by DepartmentId. SelectCmd accepts the
 * selection only when it has non-empty advice text and then calls CutCurrentWindow.
 */
using GalaSoft.MvvmLight.Command;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    /// <summary>
    /// 医嘱建议视图模型
    /// </summary>
    public class SuggestedDescriptionViewModel : BaseViewModel
    {
        public SuggestedDescriptionViewModel(MedicalAdvicesClientServices medicalAdvicesClientServices,
            DepartmentCodeClientServices departmentCodeClientServices)
        {
            QueryCmd = new RelayCommand<DepartmentCodeDTO>(async departmentCode =>
            {
                // A null department restores the full list by starting Init, which is not awaited,
                // so the lists are replaced only once its loads finish.
                if (departmentCode == null)
                {
                    Init();
                }
                else
                {
                    // Filters the list currently bound, not a fresh copy: picking department 2 and
                    // then department 3 leaves an empty list, since no entry has both ids; pass
                    // null first to get every entry back.
                    var medicalAdviceList = new ObservableCollection<MedicalAdviceDTO>();
                    foreach (var medicalAdvice in MedicalAdviceList)
                    {
                        if (medicalAdvice.DepartmentId == departmentCode.Id)
                        {
                            medicalAdviceList.Add(medicalAdvice);
                        }
                    }
                    MedicalAdviceList = medicalAdviceList;
                }
            });

            SelectCmd = new RelayCommand<Window>(async suggestedDescriptionView =>
            {
                // Returns without calling CutCurrentWindow when nothing is selected or when the
                // chosen entry has null or empty advice text.
                if (SelectMedicalAdvice == null|| string.IsNullOrEmpty(SelectMedicalAdvice.MedicalAdvices))
                {
                    return;
                }
                CutCurrentWindow();
            });
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public async void Init()
        {
            //科室
            DeptDtos = await DepartmentCodeClientServices.GetDepartmentCodeList();
            MedicalAdviceList = new ObservableCollection<MedicalAdviceDTO>(await MedicalAdvicesClientServices.GetMedicalAdvicesList());
        }

        /// <summary>
        /// 查询命令
        /// </summary>
        public RelayCommand<DepartmentCodeDTO> QueryCmd { get; }


        /// <summary>
        /// 选择医嘱建议命令
        /// </summary>
        public RelayCommand<Window> SelectCmd { get; }

        /// <summary>Passes the selected advice on through the messenger and closes this view's window.</summary>
        private void CutCurrentWindow()
        {
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(SelectMedicalAdvice);
            CloseWindow();
        }


        /// <summary>
        /// Departments offered as filters, loaded by Init.
        /// </summary>
        public virtual List<DepartmentCodeDTO> DeptDtos { get; set; }


        /// <summary>
        /// 选择医嘱建议
        /// </summary>
        public virtual MedicalAdviceDTO SelectMedicalAdvice { get; set; }


        /// <summary>
        /// Advice entries shown in the view; QueryCmd replaces the collection with a filtered copy
        /// rather than changing it in place.
        /// </summary>
        public virtual ObservableCollection<MedicalAdviceDTO> MedicalAdviceList { get; set; }

    }
}
