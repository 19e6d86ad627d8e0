/*
 * Three string fields; its Id is what AutomaticDiagnosisStatisticsDTO.RetrievalId refers to.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class AutomaticDiagnosisRetrievalDTO
    {
        public string Op { get; set; }

        public string ReferenceValue { get; set; }

        public string Id { get; set; }
    }
}
