/*
 * Combination code and name plus an ItemCode; MedicalRecordDetailDTO.GetSelectdiagnosis holds a
 * list of these.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class ProjectResultsDTO
    {
        public string CombinationCode { get; set; }

        public string CombinationName { get; set; }

        public string ItemCode { get; set; }
    }
}
