/*
 * Pairs a plan name with an ItemCode; both plain strings, no logic.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class MedicalPlanTypeDTO
    {
        public string ItemCode { get; set; }

        public string PlanName { get; set; }
    }
}
