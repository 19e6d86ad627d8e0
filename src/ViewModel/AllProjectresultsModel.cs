/*
 * Loads the result list that the medical summary client service returns for one examination code
 * into a collection a view can show.
 */
using GalaSoft.MvvmLight;
using VELRINIX.Infrastructure.Common.DataResult;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.Common;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using System;
using System.Collections.ObjectModel;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class AllProjectresultsModel : BaseViewModel
    {
        private MedicalSummaryClientServices medicalSummaryClientServices;

        /// <summary>
        /// 所有项目结果数据
        /// </summary>
        public virtual ObservableCollection<AllProjectresultsDTO> AllProjectresultsDto { get; set; }

        public AllProjectresultsModel(MedicalSummaryClientServices medicalSummaryClientServices)
        {
            this.medicalSummaryClientServices = medicalSummaryClientServices;
        }
        /// <summary>
        /// 加载所有项目结果
        /// </summary>
        /// <param name="peCode"></param>
        public async void Init(string peCode)
        {
            // Init is async void, so callers cannot await it, and AllProjectresultsDto stays as it
            // was until the call returns. A null result makes the ObservableCollection constructor
            // throw. Each call replaces the collection object rather than refilling it.
            AllProjectresultsDto = new ObservableCollection<AllProjectresultsDTO>(await medicalSummaryClientServices.GetAllProjectresults(peCode));
        }



    }



}
