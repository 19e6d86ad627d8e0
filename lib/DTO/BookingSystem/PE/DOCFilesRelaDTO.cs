/*
 * Carries a PECode together with COMBINATION_NUMBER and DOC_FILES_ID, all strings, with no checks
 * on any of them.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class DOCFilesRelaDTO
    {
        /// <summary>体检编号</summary>
        public string PECode { get; set; }

        public string COMBINATION_NUMBER { get; set; }

        public string DOC_FILES_ID { get; set; }
    }
}
