using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class UnitDeptCodeDTO
    {
        public string UnitNumber { get; set; }
    }
}
