/*
 * Queries check-ups between two dates: SearchCmd sends StartDateTime and EndDateTime to the
 * inquiry service and replaces PhysicalExaminationInquiryDtos with the result.
 */
using System;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE.PhysicalExaminationInquiry;
using VELRINIX.PEIS.DTO.BookingSystem.PE.PhysicalExaminationInquiry;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    /// <summary>
    /// 体检查询视图模型
    /// </summary>
    public class PhysicalExaminationInquiryViewModle : ViewModelBase
    {
        /// <summary>
        /// 查询体检数据
        /// </summary>
        public RelayCommand<string> SearchCmd => new RelayCommand<string>(async s =>
        {
            // The property body builds a new RelayCommand on each read, and the string argument is
            // unused; both dates stay DateTime.MinValue until the view sets them.
            PhysicalExaminationInquiryDtos = await PhysicalExaminationInquiryClientServices.GetPhysicalExaminationInquiryList(StartDateTime,EndDateTime);
        });

        /// <summary>
        /// 查询出数据的集合
        /// </summary>
        public virtual ObservableCollection<PhysicalExaminationInquiryDTO> PhysicalExaminationInquiryDtos { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartDateTime { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndDateTime { get; set; }

    }
}
