/*
 * A patient of the hospital system found by card number, and how it fills a new registration.
 */
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace PE.WebAPI.Models
{
    public class SickBasicInfo
    {
        /// <summary>病人号</summary>
        public string patientNo { get; set; }

        /// <summary>身份证号</summary>
        public string cardNO { get; set; }

        public int age { get; set; }
    }

    public static class SickBasicInfoExtensions
    {
        /// <summary>把医院病人信息赋给体检人员</summary>
        public static void SickBasicInfoSetRegisterInfoDTO(this RegisterInfoDTO dto, SickBasicInfo info)
        {
            dto.VisitNumber = info.patientNo;
            dto.VisitCardNo = info.cardNO;
            dto.IdNumber = info.cardNO;
            dto.Age = info.age;
        }
    }
}
