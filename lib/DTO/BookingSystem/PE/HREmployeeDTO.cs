/*
 * Plain code-and-name pair for an employee, two strings with no logic.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class HREmployeeDTO
    {
        public string EmployeeCode { get; set; }

        public string EmployeeName { get; set; }
    }
}
