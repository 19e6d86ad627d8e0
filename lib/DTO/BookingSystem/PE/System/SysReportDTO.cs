/*
 * One report definition: numeric Id, display name and template file, optionally tied to a single
 * exam number.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE.System
{
    public class SysReportDTO
    {
        /// <summary>
        /// A long, so 0 until assigned.
        /// </summary>
        public long Id { get; set; }

        /// <summary>报表名称</summary>
        public string ReportName { get; set; }

        /// <summary>报表模板文件</summary>
        public string ReportTemplate { get; set; }

        /// <summary>所属体检编号；空为通用报表</summary>
        public string PECode { get; set; }
    }
}
