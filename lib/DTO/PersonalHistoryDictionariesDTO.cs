using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class PersonalHistoryDictionariesDTO
    {
        public int SortCode { get; set; }

        public string DictionaryCode { get; set; }

        public string DictionaryName { get; set; }
    }
}
