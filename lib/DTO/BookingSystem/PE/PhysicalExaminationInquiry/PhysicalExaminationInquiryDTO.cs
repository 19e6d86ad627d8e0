/*
 * One row of an exam inquiry list: who was examined, for which unit, when registered, and how far
 * the exam has gone. ProjectCount and FinishedCount are independent ints, and nothing here keeps
 * Status in step with them.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE.PhysicalExaminationInquiry
{
    public class PhysicalExaminationInquiryDTO
    {
        /// <summary>体检编号</summary>
        public string PECode { get; set; }

        public string Name { get; set; }

        public string Sex { get; set; }

        /// <summary>
        /// Nullable, so an unknown age is null, unlike the int Age on MedicalRegisterDTO and
        /// RegisterInfoDTO.
        /// </summary>
        public int? Age { get; set; }

        /// <summary>单位名称</summary>
        public string UnitName { get; set; }

        /// <summary>登记日期</summary>
        public DateTime? RegsiterDate { get; set; }

        /// <summary>项目数</summary>
        public int ProjectCount { get; set; }

        /// <summary>已完成项目数</summary>
        public int FinishedCount { get; set; }

        /// <summary>未检 / 在检 / 已完成</summary>
        public string Status { get; set; }
    }
}
