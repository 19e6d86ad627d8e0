/*
 * Carries the filters for looking up registrations (date range, group code, location, status)
 * together with the fields that describe each match, as settable properties without logic.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class RegisterInfoSearchDTO
    {
        public string IdRegisterInfo { get; set; }

        public string PECode { get; set; }

        public long? RegNumber { get; set; }

        public string RegsiterID { get; set; }

        public string ReportInformationName { get; set; }

        /// <summary>
        /// A plain long, so it is 0 when unset, while RegNumber is nullable.
        /// </summary>
        public long PEID { get; set; }

        public DateTime? RegsiterDate { get; set; }

        /// <summary>报告状态：1 录入中，4 审核中</summary>
        public int SortNum { get; set; }

        /// <summary>状态图标</summary>
        public string View { get; set; }

        /// <summary>体检地点</summary>
        public string Location { get; set; }

        public string PatientStatus { get; set; }

        /// <summary>检索的到检日期起止</summary>
        public DateTime DateStart { get; set; }

        /// <summary>
        /// Non-nullable like DateStart, so an unset bound reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime DateEnd { get; set; }

        /// <summary>单位分组编号</summary>
        public string TeamCode { get; set; }
    }
}
