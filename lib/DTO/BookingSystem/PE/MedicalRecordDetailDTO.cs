using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class MedicalRecordDetailDTO
    {
        public string ActualValue { get; set; }

        public List<ProjectResultsDTO> GetSelectdiagnosis { get; set; }

        public string JianchaJieguo { get; set; }

        public string PECode { get; set; }

        public string ReferenceValue { get; set; }

        public string ReferenceValueCheck { get; set; }

        public string Selectdiagnosis { get; set; }

        public string TJBH { get; set; }

#if WINDOWS
        /// <summary>How the result row is shown (client only).</summary>
        public global::System.Windows.Media.Brush ForegroundColor { get; set; }

        public global::System.Windows.Visibility VisibilityAddResult { get; set; }

        public global::System.Windows.Visibility VisibilityMannequinResult { get; set; }

        public global::System.Windows.Visibility VisibilityMedicalAdvice { get; set; }

        public global::System.Windows.Visibility VisibilityNormalResult { get; set; }

        public global::System.Windows.Visibility VisibilityPromptResult { get; set; }

        public global::System.Windows.Visibility VisibilityQuantityResult { get; set; }

        public global::System.Windows.Visibility VisibilityResult { get; set; }

        public global::System.Windows.Visibility VisibilityStatisticsResult { get; set; }
#endif
    }
}
