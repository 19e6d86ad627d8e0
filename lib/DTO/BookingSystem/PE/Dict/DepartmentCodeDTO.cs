using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE.Dict
{
    public class DepartmentCodeDTO
    {
        public long Id { get; set; }
    }
}
