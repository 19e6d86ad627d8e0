using System;

namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 查询返回值展示类型
    /// </summary>
    public class MedicalArchiveModel
    {
        /// <summary>
        /// 中文姓名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 拼音简码
        /// </summary>
        public string SqlName { get; set; }
        /// <summary>
        /// 性别
        /// </summary>
        public string Sex { get; set; }

        /// <summary>
        /// 健康档案编号
        /// </summary>
        public string ArchiveCode { get; set; }

        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime Birthday { get; set; }

        /// <summary>
        /// 身份证号码
        /// </summary>
        public string IdCardNo { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// 联系电话
        /// </summary>
        public string ContactNumber { get; set; }

        /// <summary>
        /// 婚姻状况
        /// </summary>
        public string MaritalStatus { get; set; }

        /// <summary>
        /// 是否已修改（合并时只保存修改过的档案）
        /// </summary>
        public bool IsModified { get; set; }

        /// <summary>载入时的档案：保存时保留它的 Id 与其余字段</summary>
        private VELRINIX.PEIS.DTO.MedicalArchiveDTO archive;

        /// <summary>
        /// 由档案建立（健康档案编号、身份证号）
        /// </summary>
        public static MedicalArchiveModel From(VELRINIX.PEIS.DTO.MedicalArchiveDTO archive) =>
            new MedicalArchiveModel { archive = archive, ArchiveCode = archive.MedicalNo, IdCardNo = archive.PID };

        /// <summary>
        /// 转为保存用的档案
        /// </summary>
        public VELRINIX.PEIS.DTO.MedicalArchiveDTO GetMedicalArchiveDTO() =>
            new VELRINIX.PEIS.DTO.MedicalArchiveDTO { Id = archive?.Id, ColumnName = archive?.ColumnName, ReservationNumber = archive?.ReservationNumber, ExamType = archive?.ExamType, PID = IdCardNo, MedicalNo = ArchiveCode };
    }
}
