using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class AutomaticDiagnosisStatisticsDTO
    {
        /// <summary>The retrieval rule (its Id) this diagnosis belongs to.</summary>
        public string RetrievalId { get; set; }

        public string ItemCode { get; set; }
    }
}
