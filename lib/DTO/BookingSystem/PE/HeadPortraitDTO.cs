using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class HeadPortraitDTO
    {
        public string FilesCode { get; set; }

        public string PECode { get; set; }

        public string ImagePath { get; set; }
    }
}
