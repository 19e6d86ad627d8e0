/*
 * Plain pair of a unit's number and its name, as strings.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class UnitCodeDTO
    {
        public string UnitNumber { get; set; }

        public string Name { get; set; }
    }
}
