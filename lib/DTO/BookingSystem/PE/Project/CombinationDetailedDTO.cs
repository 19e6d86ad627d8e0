using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE.Project
{
    public class CombinationDetailedDTO
    {
    }
}
