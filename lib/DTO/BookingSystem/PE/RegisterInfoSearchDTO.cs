using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class RegisterInfoSearchDTO
    {
        public string IdRegisterInfo { get; set; }

        public string PECode { get; set; }

        public long? RegNumber { get; set; }

        public string RegsiterID { get; set; }

        public string ReportInformationName { get; set; }
    }
}
