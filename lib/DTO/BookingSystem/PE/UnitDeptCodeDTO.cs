/*
 * One department of a unit; ParentCode refers to another department's code, so a list of these
 * forms a tree, and nothing here checks for loops or missing parents.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class UnitDeptCodeDTO
    {
        public string UnitNumber { get; set; }

        /// <summary>科室编码</summary>
        public string DeptCode { get; set; }

        /// <summary>科室名称</summary>
        public string DeptName { get; set; }

        /// <summary>上级科室编码</summary>
        public string ParentCode { get; set; }
    }
}
