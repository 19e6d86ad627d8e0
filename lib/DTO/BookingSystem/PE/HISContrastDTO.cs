/*
 * Pairs a PECode with an OutpatientNumber; CreatedOn is nullable and null when unset.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class HISContrastDTO
    {
        public string PECode { get; set; }

        public string OutpatientNumber { get; set; }

        public DateTime? CreatedOn { get; set; }
    }
}
