/*
 * Pairs a CombinationNumber with a ProjectItemNumber; IsExistDb defaults to false, so a new
 * instance counts as not yet stored until it is set.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE.Project
{
    /// <summary>套餐明细：套餐中的一个项目</summary>
    public class CombinationDetailedDTO
    {
        public string CombinationNumber { get; set; }

        public string ProjectItemNumber { get; set; }

        /// <summary>已存在于库中</summary>
        public bool IsExistDb { get; set; }
    }
}
