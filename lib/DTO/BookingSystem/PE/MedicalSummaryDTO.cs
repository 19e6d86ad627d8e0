/*
 * Holds one row of a person's exam summary: combination, doctor and section names, keys, and
 * flags, as settable properties without logic.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class MedicalSummaryDTO
    {
        public string CheckDoctor { get; set; }

        public string ChestName { get; set; }

        public string CombinationName { get; set; }

        public string CombinationProject { get; set; }

        public string ExamineName { get; set; }

        public string FunctionName { get; set; }

        public long Id { get; set; }

        public string InspectionName { get; set; }

        public bool IsEditPE { get; set; }

        /// <summary>
        /// Nullable, as is IsProposedProject, so null is a third state apart from false; IsEditPE
        /// has no such state.
        /// </summary>
        public bool? IsMedical { get; set; }

        public bool? IsProposedProject { get; set; }

        public string PECode { get; set; }

        public string RecordcardNumbers { get; set; }

        public string RegisterId { get; set; }

        /// <summary>
        /// A plain int with no range check here; it is 0 until set.
        /// </summary>
        public int SelectState { get; set; }

        public string TJBH { get; set; }
    }
}
