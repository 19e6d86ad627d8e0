/* A registration to insert together with its outpatient detail rows. */
using System.Collections.Generic;
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace PE.WebAPI.Models
{
    public class POSTRegisterModel
    {
        public RegisterInfoDTO RegisterInfoDto { get; set; }

        public List<MedicalRecordDetailDTO> OutpatientData { get; set; }
    }
}
