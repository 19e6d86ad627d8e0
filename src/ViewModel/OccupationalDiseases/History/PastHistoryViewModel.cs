/*
 * Edits or creates one past-illness record. InitAsync() loads the dictionary entries of groups 221
 * and 223 into CodeDictList, and the overload that takes a record stores the person's row to edit
 * (a new row of the physician visits grid carries the person's PECode and Id 0, and is stored as a
 * new record). If no row is stored, SaveCmd creates a new one for the case open in
 * OccupationalDiseasesViewModel.Instance, if any. The window closes only when the service result
 * code is not -1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm.POCO;
using GalaSoft.MvvmLight.Command;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.MedicalHistory;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.History
{
    public partial class PastHistoryViewModel : BaseViewModel
    {
        private readonly PECodeDictClientServices _codeDictClientServices;
        private readonly PastHistoryClientServices _pastHistoryClientServices;

        public PastHistoryViewModel(PECodeDictClientServices codeDictClientServices, PastHistoryClientServices pastHistoryClientServices)
        {
            _codeDictClientServices = codeDictClientServices;
            _pastHistoryClientServices = pastHistoryClientServices;
        }

        public async Task InitAsync()
        {
            // Assigning the first group and then appending the second keeps both in one list;
            // DiseaseList filters back to group 221, while the pinyin lookup searches both.
            CodeDictList = await _codeDictClientServices.GetPECodeDictDto("221");
            CodeDictList.AddRange(await _codeDictClientServices.GetPECodeDictDto("223"));
            RaisePropertyChanged(nameof(DiseaseList));
        }

        public RelayCommand<System.Windows.Window> SaveCmd => new RelayCommand<System.Windows.Window>(async window =>
        {
            if (PastHistoryRecordDto != null)
            {
                var result = await _pastHistoryClientServices.Update(PastHistoryRecordDto);
                if (result.ResultCode == -1)
                {
                    return;
                }

                window.Close();
            }
            else
            {
                // The new record carries the open case's ID and PECode, if a case is open. It is
                // assigned before the service call and cleared again if the add fails, so a second
                // save adds it once more.
                PastHistoryRecordDto = new PastHistoryRecordDTO { PECode = OccupationalDiseasesViewModel.Instance.TCasePersonDto?.RegisterInfo?.PECode };
                PastHistoryRecordDto.TCaseID = OccupationalDiseasesViewModel.Instance.TCasePersonDto?.TCaseID;
                var result = await _pastHistoryClientServices.Add(PastHistoryRecordDto);
                if (result.ResultCode == -1)
                {
                    PastHistoryRecordDto = null;
                    return;
                }

                window.Close();
            }
        });

        public virtual List<PECodeDictDTO> DiseaseList
        {
            get => CodeDictList?.Where(p => p.PID.Equals("221")).ToList();
            // Setting DiseaseList replaces the whole CodeDictList, which drops the group 223
            // entries as well.
            set => CodeDictList = value;
        }

        public virtual List<PECodeDictDTO> CodeDictList { get; set; } = new List<PECodeDictDTO>();

        public List<PECodeDictDTO> GetPECodeDictDtoByPidPinyin(string pinyin)
        {
            // Substring match on the pinyin code across all loaded entries; an entry with a null
            // PinYinCode throws here.
            return CodeDictList.Where(p => p.PinYinCode.Contains(pinyin)).ToList();
        }

        public virtual PastHistoryRecordDTO PastHistoryRecordDto { get; set; }

        public async Task InitAsync(PastHistoryRecordDTO pastHistoryRecordDto)
        {
            PastHistoryRecordDto = pastHistoryRecordDto;
        }
    }
}
