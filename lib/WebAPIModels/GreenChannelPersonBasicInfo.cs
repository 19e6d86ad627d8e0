/*
 * A green-channel person of the hospital system (null when the person is not one), and how it
 * marks the registration shown.
 */
using VELRINIX.PEIS.DTO.BookingSystem.PE;

namespace PE.WebAPI.Models
{
    public class GreenChannelPersonBasicInfo
    {
        /// <summary>病人状态（绿色通道）</summary>
        public string PatientStatus { get; set; }
    }

    public static class GreenChannelPersonBasicInfoExtensions
    {
        /// <summary>绿色通道人员的状态写到体检人员上；不是绿色通道人员时不变</summary>
        public static void SetGreenChannelPersonInfo(this GreenChannelPersonBasicInfo info, RegisterInfoDTO dto)
        {
            if (info == null || dto == null)
                return;
            dto.PatientStatus = info.PatientStatus;
        }
    }
}
