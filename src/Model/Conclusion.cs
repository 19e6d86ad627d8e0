/*
 * A single exam summary entry that links the exam number TJBH to one health problem or risk
 * factor, with its code, code type, conclusion code and abnormality marks.
 */
namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 体检小结-检查单位
    /// </summary>
    public class Conclusion
    {
        /// <summary>
        /// Every member, including Id, is a string, so the codes are kept as text and are not
        /// checked against a dictionary here. Nothing stops several entries from sharing one TJBH,
        /// one per finding.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 体检编号
        /// </summary>
        public string TJBH { get; set; }
        /// <summary>
        /// 健康问题/危险因素名称
        /// </summary>
        public string RiskFactorsName { get; set; }
        /// <summary>
        /// 危险因素代码
        /// </summary>
        public string RiskFactorsCode { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 代码类型
        /// </summary>
        public string CodeType { get; set; }
        /// <summary>
        /// 检查结论代码
        /// </summary>
        public string EXAM_CONCLUSION_CODE { get; set; }
        /// <summary>
        /// 是否有异常标记 检查指标
        /// </summary>
        public string YSZYB_CODE { get; set; }
        /// <summary>
        /// 是否有异常标记 检验指标
        /// </summary>
        public string ZYJJZ_CODE { get; set; }
        /// <summary>
        /// 其他疾病名称
        /// </summary>
        public string QTJB_NAME { get; set; }
    }
}
