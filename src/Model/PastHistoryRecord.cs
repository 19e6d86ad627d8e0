/*
 * A single past-illness record for a person, keyed by exam code and archive code, with the
 * diagnosis date and unit, the treatment and the outcome.
 */
using System;

namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 既往史、月经及家族史记录表
    /// </summary>
    public class PastHistoryRecord
    {
        /// <summary>
        /// Id is a string key. DiagnosisDate is a non-nullable DateTime, so an unknown date reads
        /// as DateTime.MinValue unless it is set.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 体检编号
        /// </summary>
        public string PECode { get; set; }

        /// <summary>
        /// 健康档案号
        /// </summary>
        public string ArchiveCode { get; set; }

        /// <summary>
        /// 病名
        /// </summary>
        public string DiseaseName { get; set; }

        /// <summary>
        /// 确诊时间
        /// </summary>
        public DateTime DiagnosisDate { get; set; }

        /// <summary>
        /// 确诊单位
        /// </summary>
        public string DiagnosticUnit { get; set; }

        /// <summary>
        /// 治疗过程
        /// </summary>
        public string TreatmentProcess { get; set; }

        /// <summary>
        /// 结果
        /// </summary>
        public string Outcome { get; set; }
    }
}
