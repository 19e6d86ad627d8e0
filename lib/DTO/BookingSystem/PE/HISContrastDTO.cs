using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class HISContrastDTO
    {
        public string PECode { get; set; }
    }
}
