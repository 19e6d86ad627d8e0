/*
 * Holds one string, FILE_BASE64; nothing in this type encodes or decodes it.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class DOCFilesDTO
    {
        public string FILE_BASE64 { get; set; }
    }
}
