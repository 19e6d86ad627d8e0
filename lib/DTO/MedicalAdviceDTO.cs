/*
 * One advice entry for an exam item: suggestion name and text, a numeric department id, and flags.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class MedicalAdviceDTO
    {
        /// <summary>
        /// A string flag, not a bool; nothing here checks its values.
        /// </summary>
        public string DelFlag { get; set; }

        public long DepartmentId { get; set; }

        public string ExamItemName { get; set; }

        public string FindJP { get; set; }

        public long Id { get; set; }

        /// <summary>
        /// Nullable, so null is a separate state from false.
        /// </summary>
        public bool? IsDimple { get; set; }

        public string MedicalAdvices { get; set; }

        public string RecordcardNumbers { get; set; }

        public string SuggestionName { get; set; }

        public string TJBH { get; set; }
    }
}
