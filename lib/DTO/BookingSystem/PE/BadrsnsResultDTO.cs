/*
 * Data-only record pairing Badrsnsresultdict and Badrsnsresultex with a PECode.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class BadrsnsResultDTO
    {
        public string Badrsnsresultdict { get; set; }

        public string Badrsnsresultex { get; set; }

        public string PECode { get; set; }
    }
}
