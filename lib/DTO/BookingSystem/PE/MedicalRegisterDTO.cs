/*
 * Minimal person record of name, ID number, age and two numbers; it is what ReadFromCardResponse
 * carries and RegisterInfoDTO.Person holds.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class MedicalRegisterDTO
    {
        public int Age { get; set; }

        public string Name { get; set; }

        public string PID { get; set; }

        public string MedicalNo { get; set; }

        public string ReservationNumber { get; set; }
    }
}
