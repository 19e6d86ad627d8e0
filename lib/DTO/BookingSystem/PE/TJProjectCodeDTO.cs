/*
 * Holds one priced exam project line: project and combination codes and names, money amounts as
 * decimals, integer flags, and the person and exam it belongs to.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class TJProjectCodeDTO
    {
        /// <summary>
        /// Decimal, as are AmountChange, Discount and RetailPrice; nothing here derives one amount
        /// from the others.
        /// </summary>
        public decimal Amount { get; set; }

        public decimal AmountChange { get; set; }

        public string ClassName { get; set; }

        public string Code { get; set; }

        public string DelFlag { get; set; }

        public decimal Discount { get; set; }

        public int Display { get; set; }

        /// <summary>
        /// IsAmountcombined, IsCombined and Display are ints, not bools, and no values are checked
        /// here.
        /// </summary>
        public int IsAmountcombined { get; set; }

        public int IsCombined { get; set; }

        public string Name { get; set; }

        public string PECode { get; set; }

        /// <summary>
        /// A plain long, so 0 when unset.
        /// </summary>
        public long PEID { get; set; }

        public string Pici { get; set; }

        public string ProjectCode { get; set; }

        public string ProjectCombinedName { get; set; }

        public string ProjectCombinedNumber { get; set; }

        public string ProjectName { get; set; }

        public string ProjectNumber { get; set; }

        /// <summary>
        /// ProjectCode and Projectcode differ only in letter case and are separate properties; a
        /// value set on one is not seen through the other.
        /// </summary>
        public string Projectcode { get; set; }

        public string Remark { get; set; }

        /// <summary>零售价</summary>
        public decimal RetailPrice { get; set; }

        public DateTime? StartDate { get; set; }

        public string TJBH { get; set; }

        public string XMMC { get; set; }
    }
}
