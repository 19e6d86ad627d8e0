/*
 * Pairs a report's numeric Id with its name; nothing else.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class ReportInformationDTO
    {
        public long Id { get; set; }

        public string ReportName { get; set; }
    }
}
