using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class MedicalArchiveDTO
    {
        public string ColumnName { get; set; }
    }
}
