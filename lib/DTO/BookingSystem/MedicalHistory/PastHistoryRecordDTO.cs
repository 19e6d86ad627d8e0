/*
 * Holds one employment entry (company, dates, post, shift, hazards, protection, health) as plain
 * settable properties with no logic. Its nineteen properties have the same names and types as
 * WorkHistoryRecordDTO's.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.MedicalHistory
{
    public class PastHistoryRecordDTO
    {
        public string Accident { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// Nullable, so null means no end date is set, as with StartDate.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public string FixesToClearText { get; set; }

        public string Health { get; set; }

        public long Id { get; set; }

        public string OccupationalDisease { get; set; }

        public string PECode { get; set; }

        public string ProtectiveManager { get; set; }

        public DateTime? StartDate { get; set; }

        public string TCaseID { get; set; }

        public string Technical { get; set; }

        /// <summary>
        /// Held as free text; nothing here computes it from StartDate and EndDate.
        /// </summary>
        public string TotalTime { get; set; }

        public string WorkHazardFactor { get; set; }

        public string WorkPlace { get; set; }

        public string WorkPosition { get; set; }

        public string WorkShift { get; set; }

        public string WorkType { get; set; }

        public string WorkUnitManager { get; set; }
    }
}
