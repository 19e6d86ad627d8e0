/*
 * One appointment, personal or through a unit, with contact and ID details, the unit, department
 * and group it is booked under, and the risk factors recorded for it. IsRegister is a plain bool,
 * so it is false and RegistrationNumber null until set; AppointmentDate is nullable.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class MedicalAppointmentDTO
    {
        public bool FlagH { get; set; }

        /// <summary>
        /// A long, so 0 until assigned.
        /// </summary>
        public long Id { get; set; }

        public string Name { get; set; }

        public string TelePhone { get; set; }

        public string IDCard { get; set; }

        /// <summary>性别（0-女，1-男，9-未说明）</summary>
        public string Sex { get; set; }

        public string PlatformID { get; set; }

        /// <summary>单位科室编码</summary>
        public string DepartmentsCode { get; set; }

        /// <summary>单位编号</summary>
        public string PEUnitNumber { get; set; }

        /// <summary>分组编号与名称</summary>
        public string UnitGroupNumber { get; set; }

        /// <summary>
        /// Held apart from UnitGroupNumber, so the two are set separately and nothing here keeps
        /// them matched.
        /// </summary>
        public string UnitGroupName { get; set; }

        /// <summary>个人或单位预约（"Unit"）</summary>
        public string IndividualOrUnit { get; set; }

        /// <summary>是否已登记</summary>
        public bool IsRegister { get; set; }

        /// <summary>登记编号</summary>
        public string RegistrationNumber { get; set; }

        /// <summary>危害因素（以 ; 分隔）</summary>
        public string RiskFactors { get; set; }

        /// <summary>预约日期</summary>
        public DateTime? AppointmentDate { get; set; }
    }
}
