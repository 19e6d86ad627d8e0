using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class MedicalArchiveDTO
    {
        public string ColumnName { get; set; }

        public string MedicalNo { get; set; }

        public string ReservationNumber { get; set; }
    }
}
