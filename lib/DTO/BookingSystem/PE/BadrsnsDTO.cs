/*
 * Carries two strings, Badrsnex and Badrsnsdict, as data only.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class BadrsnsDTO
    {
        public string Badrsnex { get; set; }

        public string Badrsnsdict { get; set; }
    }
}
