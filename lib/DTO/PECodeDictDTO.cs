/*
 * One entry of a generic code dictionary, with codes, names, pinyin forms, sort order and a parent
 * code, as settable properties shared across dictionary types.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class PECodeDictDTO
    {
        public string Code { get; set; }

        public string DictCode { get; set; }

        public string DictType { get; set; }

        public string ERPAttribNo { get; set; }

        public string ID { get; set; }

        public bool? IsUserDefined { get; set; }

        /// <summary>
        /// NAME and Name are separate properties differing only in case, as are PID and Pid and
        /// PINYIN and Pinyin; a value set on one is not seen through the other.
        /// </summary>
        public string NAME { get; set; }

        public string Name { get; set; }

        public bool? OccupationFlag { get; set; }

        public string PECode { get; set; }

        public string PEDictName { get; set; }

        public string PENumber { get; set; }

        public string PID { get; set; }

        public string PINYIN { get; set; }

        public string Pid { get; set; }

        public string PinYinCode { get; set; }

        public string PinYinCodeA { get; set; }

        public string Pinyin { get; set; }

        public string SuperiorCode { get; set; }

        /// <summary>排序号</summary>
        public int Sortord { get; set; }

        public string UpDictCode { get; set; }

        public string DictName { get; set; }

        /// <summary>
        /// Nullable, while Sortord is a plain int, so the two sort fields are set independently.
        /// </summary>
        public int? SortCode { get; set; }
    }
}
