/*
 * Data-only department entry: a numeric Id plus a code and name pair.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE.Dict
{
    public class DepartmentCodeDTO
    {
        /// <summary>
        /// A long, so 0 until assigned.
        /// </summary>
        public long Id { get; set; }

        /// <summary>科室编码</summary>
        public string DeptCode { get; set; }

        /// <summary>科室名称</summary>
        public string DeptName { get; set; }
    }
}
