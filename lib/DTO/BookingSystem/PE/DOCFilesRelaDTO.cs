using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class DOCFilesRelaDTO
    {
        public string COMBINATION_NUMBER { get; set; }

        public string DOC_FILES_ID { get; set; }
    }
}
