/*
 * One group within a unit, with the unit's company name and email.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class UnitGroupDTO
    {
        /// <summary>
        /// Nullable, so null, false and true are three distinct states; nothing here treats null as
        /// not deleted.
        /// </summary>
        public bool? IsDelete { get; set; }

        public string UnitNumber { get; set; }

        public string CompanyName { get; set; }

        public string Email { get; set; }

        /// <summary>分组编号</summary>
        public string UnitGroupNumber { get; set; }

        /// <summary>分组名称</summary>
        public string UnitGroupName { get; set; }
    }
}
