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

        /// <summary>
        /// 转为保存用的档案
        /// </summary>
        public VELRINIX.PEIS.DTO.MedicalArchiveDTO GetMedicalArchiveDTO() =>
            new VELRINIX.PEIS.DTO.MedicalArchiveDTO { PID = IdCardNo, MedicalNo = ArchiveCode };
    }
}
