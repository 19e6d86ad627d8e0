/*
 * One archive entry for a person, keyed by a string Id, with medical and reservation numbers;
 * OperationResult.For reads a successful server answer's data into this type.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO
{
    public class MedicalArchiveDTO
    {
        public string Id { get; set; }

        public string ColumnName { get; set; }

        public string MedicalNo { get; set; }

        public string ReservationNumber { get; set; }

        /// <summary>身份证号</summary>
        public string PID { get; set; }

        /// <summary>检查类型</summary>
        public string ExamType { get; set; }
    }
}
