using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    /// <summary>
    /// Has no members, so it carries no setting values.
    /// </summary>
    public class SystemSettingDTO
    {
    }
}
