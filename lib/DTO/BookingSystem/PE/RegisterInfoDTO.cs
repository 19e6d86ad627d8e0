/*
 * The registration record the client fills and sends. SickBasicInfoSetRegisterInfoDTO writes
 * VisitNumber, VisitCardNo, IdNumber and Age from a hospital patient, SetGreenChannelPersonInfo
 * overwrites PatientStatus, and POSTRegisterModel carries it with outpatient rows for insertion.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.DTO.BookingSystem.PE
{
    public class RegisterInfoDTO
    {
        public int Age { get; set; }

        public string CombinationName { get; set; }

        public string ExaminationDoctor { get; set; }

        public string GroupNumber { get; set; }

        public string IdNumber { get; set; }

        public string IdRegisterInfo { get; set; }

        public string IdType { get; set; }

        public int IfHYLC { get; set; }

        /// <summary>职业病登记：服务端给的体检编码前加 ZY</summary>
        public bool IsOccupationalDiseases { get; set; }

        public string Name { get; set; }

        public string PECode { get; set; }

        /// <summary>服务端给的体检人员号，功能窗口以此认人</summary>
        public long PEID { get; set; }

        /// <summary>
        /// Same type as the enclosing record and null unless set; pointing it back at its own
        /// record would make JSON serialization meet a reference loop.
        /// </summary>
        public RegisterInfoDTO PatientRegister { get; set; }

        public string PatientStatus { get; set; }

        public MedicalRegisterDTO Person { get; set; }

        public string ProfessionID { get; set; }

        public long? RegNumber { get; set; }

        public string RegsiterID { get; set; }

        public DateTime? RegsiterDate { get; set; }

        public string UnitNumber { get; set; }

        public string UnitGroupNumber { get; set; }

        /// <summary>
        /// Holds one of the UploadDataEnum strings, such as INSERT.
        /// </summary>
        public string UploadType { get; set; }

        public string VisitCardNo { get; set; }

        /// <summary>医院系统病人号</summary>
        public string VisitNumber { get; set; }
    }
}
