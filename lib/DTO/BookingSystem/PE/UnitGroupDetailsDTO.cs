/*
 * Ties a unit and one of its groups to a project list and an exam location.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    /// <summary>单位分组明细：分组的项目（ProjectNumber 逗号分隔）与体检地点</summary>
    public class UnitGroupDetailsDTO
    {
        public string UnitNumber { get; set; }

        public string UnitGroupNumber { get; set; }

        /// <summary>
        /// Kept as one string; splitting it into codes is left to the reader.
        /// </summary>
        public string ProjectCodeList { get; set; }

        public string Location { get; set; }
    }
}
