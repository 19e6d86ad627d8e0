using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    /// <summary>One project result of an examination, as its result row (MedicalRecordDetail) holds it.</summary>
    public class AllProjectresultsDTO
    {
        public string ActualValue { get; set; }

        public string ItemName { get; set; }

        public string JianchaJieguo { get; set; }

        public string PECode { get; set; }

        public string ProjectNumber { get; set; }

        public string ReferenceValue { get; set; }

        public string TJBH { get; set; }
    }
}
