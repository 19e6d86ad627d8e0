/*
 * Edits or creates one work-history record. InitAsync() fills CodeDictList from dictionary group
 * 222, and the overload that takes a record stores the person's row to edit (a new row of the
 * physician visits grid carries the person's PECode and Id 0, and is stored as a new record) and
 * shows its hazard in RiskFactorsText. SaveCmd saves that row with the hazard text, or, with no
 * row, creates a new record for the case open in OccupationalDiseasesViewModel.Instance, if any.
 * The window closes only when the service result code is not -1. RiskFactorsText gates the update
 * path: SelectRiskFactorsCmd sets it to empty, and an empty text stops the update before any call
 * is made.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm.POCO;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.MedicalHistory;
using VELRINIX.PEIS.PEClient.Model;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.History
{
    public partial class WorkHistoryViewModel : BaseViewModel
    {
        private readonly PECodeDictClientServices _codeDictClientServices;
        private readonly WorkHistoryClientServices _workHistoryClientServices;

        public WorkHistoryViewModel(PECodeDictClientServices codeDictClientServices, WorkHistoryClientServices workHistoryClientServices)
        {
            _codeDictClientServices = codeDictClientServices;
            _workHistoryClientServices = workHistoryClientServices;
        }

        public async Task InitAsync()
        {
            CodeDictList = await _codeDictClientServices.GetPECodeDictDto("222");
        }

        /// <summary>
        /// The tree argument is not read; the command only resets the text to empty.
        /// </summary>
        public RelayCommand<CodeDictTreeModel> SelectRiskFactorsCmd => new RelayCommand<CodeDictTreeModel>(async (selectList) =>
        {
            RiskFactorsText = "";
        });

        public List<PECodeDictDTO> GetPECodeDictDtoByPidPinyin(string pinyin)
        {
            // Substring match on the pinyin code over the group 222 entries loaded by InitAsync.
            // Before that call the list is empty, so the result is empty too.
            return CodeDictList.Where(p => p.PinYinCode.Contains(pinyin)).ToList();
        }

        public virtual List<PECodeDictDTO> CodeDictList { get; set; } = new List<PECodeDictDTO>();

        public virtual List<PECodeDictDTO> ProtectiveMeasuresList { get; set; } = new List<PECodeDictDTO>();

        public virtual CodeDictTreeModel RiskFactorsList { get; set; } = new CodeDictTreeModel();

        public virtual WorkHistoryRecordDTO WorkHistoryRecordDto { get; set; }

        public virtual string RiskFactorsText { get; set; }

        public async Task InitAsync(WorkHistoryRecordDTO workHistoryRecordDto)
        {
            WorkHistoryRecordDto = workHistoryRecordDto;
            RiskFactorsText = workHistoryRecordDto?.WorkHazardFactor;
        }

        public RelayCommand<Window> SaveCmd => new RelayCommand<Window>(async window =>
        {
            if (WorkHistoryRecordDto != null)
            {
                // With no risk-factor text the update path returns without a message and the
                // window stays open; the add branch below has no such check.
                if (string.IsNullOrEmpty(RiskFactorsText)) return;
                WorkHistoryRecordDto.WorkHazardFactor = RiskFactorsText;
                var result = await _workHistoryClientServices.Update(WorkHistoryRecordDto);
                if (result.ResultCode == -1)
                {
                    return;
                }

                window.Close();
            }
            else
            {
                // The record is assigned before the call and cleared again if the add fails, so a
                // second save adds it once more.
                WorkHistoryRecordDto = new WorkHistoryRecordDTO { PECode = OccupationalDiseasesViewModel.Instance.TCasePersonDto?.RegisterInfo?.PECode, WorkHazardFactor = RiskFactorsText };
                WorkHistoryRecordDto.TCaseID = OccupationalDiseasesViewModel.Instance.TCasePersonDto?.TCaseID;
                var result = await _workHistoryClientServices.Add(WorkHistoryRecordDto);
                if (result.ResultCode == -1)
                {
                    WorkHistoryRecordDto = null;
                    return;
                }

                window.Close();
            }
        });
    }
}
