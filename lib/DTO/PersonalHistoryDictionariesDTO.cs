/*
 * One node of a dictionary tree: Id, the parent Id that links it, a sort number, and its code and
 * name.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class PersonalHistoryDictionariesDTO
    {
        public long Id { get; set; }
        /// <summary>上级字典项的 Id（顶级为 0）</summary>
        public long ParentId { get; set; }
        public int SortCode { get; set; }

        public string DictionaryCode { get; set; }

        public string DictionaryName { get; set; }
    }
}
