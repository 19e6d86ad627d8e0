using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE.System
{
    public class SysReportDTO
    {
    }
}
