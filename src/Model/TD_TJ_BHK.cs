/*
 * A flat record of one occupational health exam for reporting. It holds the examining
 * organization, the employer, the worker's identity and work history, exposure times, exam and
 * judgement dates, and the conclusions and advice. Every member is a string, including dates, ages
 * and month counts, so no parsing, format or range check happens in this type, and each consumer
 * must agree on the text formats.
 */
namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// Length of service and exposure are split into year and month pairs (WRKLNT with WRKLNTMONTH,
    /// TCHBADRSNTIM with TCHBADRSNMONTH), while DamageWorkYears holds exposure in whole months. For
    /// example, 2 years 3 months is "2" and "3" in a pair but "27" in months. Nothing here keeps
    /// these fields consistent with each other or with HARM_START_DATE. BHK_CODE and LAST_BHK_CODE
    /// are separate strings with no check that the latter names an existing record.
    /// </summary>
    public class TD_TJ_BHK
    {
        /// <summary>
        /// 体检档案编号
        /// </summary>
        public string RID { get; set; }

        /// <summary>
        /// 检查结构组织机构代码
        /// </summary>
        public string BHKORGAN_CODE { get; set; }

        /// <summary>
        /// 检查编号
        /// </summary>
        public string BHK_CODE { get; set; }

        /// <summary>
        /// 职业卫生技术服务机构代码
        /// </summary>
        public string INSTITUTION_CODE { get; set; }

        /// <summary>
        /// 用人单位名称
        /// </summary>
        public string CRPT_NAME { get; set; }

        /// <summary>
        /// 用人单位地址
        /// </summary>
        public string CRPT_ADDR { get; set; }

        /// <summary>
        /// 体检者姓名
        /// </summary>
        public string PERSON_NAME { get; set; }

        /// <summary>
        /// 体检者性别
        /// </summary>
        public string SEX { get; set; }

        /// <summary>
        /// 体检者身份证号码
        /// </summary>
        public string IDC { get; set; }

        /// <summary>
        /// 体检者出生日期
        /// </summary>
        public string BRTH { get; set; }

        /// <summary>
        /// 体检者年龄
        /// </summary>
        public string AGE { get; set; }

        /// <summary>
        /// ISXMRD is a plain string like the other members; this type does not restrict its allowed
        /// values.
        /// </summary>
        public string ISXMRD { get; set; }

        /// <summary>
        /// 体检者联系电话
        /// </summary>
        public string LNKTEL { get; set; }

        /// <summary>
        /// 体检者部门
        /// </summary>
        public string DPT { get; set; }

        /// <summary>
        /// 体检者工种
        /// </summary>
        public string WRKNUM { get; set; }

        /// <summary>
        /// 体检者工龄
        /// </summary>
        public string WRKLNT { get; set; }

        /// <summary>
        /// 体检者工龄月
        /// </summary>
        public string WRKLNTMONTH { get; set; }

        /// <summary>
        /// 体检者当前职业接害时间（年）
        /// </summary>
        public string TCHBADRSNTIM { get; set; }

        /// <summary>
        /// 体检者当前职业接害时间（月）
        /// </summary>
        public string TCHBADRSNMONTH { get; set; }

        /// <summary>
        /// 体检者当前职业工种
        /// </summary>
        public string WORK_NAME { get; set; }

        /// <summary>
        /// 在岗状态
        /// </summary>
        public string ONGUARD_STATE { get; set; }

        /// <summary>
        /// 检查时间
        /// </summary>
        public string BHK_DATE { get; set; }

        /// <summary>
        /// 体检结论
        /// </summary>
        public string BHKRST { get; set; }

        /// <summary>
        /// 建议
        /// </summary>
        public string MHKADV { get; set; }

        /// <summary>
        /// 综合判定结论
        /// </summary>
        public string VERDICT { get; set; }

        /// <summary>
        /// 2级复核医生姓名
        /// </summary>
        public string MHKDCT { get; set; }

        /// <summary>
        /// 体检类别
        /// </summary>
        public string BHK_TYPE { get; set; }

        /// <summary>
        /// 判定日期
        /// </summary>
        public string JDGDAT { get; set; }

        /// <summary>
        /// 变动原因
        /// </summary>
        public string BADRSN { get; set; }

        /// <summary>
        /// 是否复查
        /// </summary>
        public string IF_RHK { get; set; }

        /// <summary>
        /// 最近一次检查编号
        /// </summary>
        public string LAST_BHK_CODE { get; set; }

        /// <summary>
        /// 证件类别代码
        /// </summary>
        public string ID_CARD_TYPE_CODE { get; set; }

        /// <summary>
        /// 工种分类代码
        /// </summary>
        public string WORK_TYPE_CODE { get; set; }

        /// <summary>
        /// 接触有害因素开始日期
        /// </summary>
        public string HARM_START_DATE { get; set; }

        /// <summary>
        /// 报告打印审核日期
        /// </summary>
        public string RPT_PRINT_DATE { get; set; }

        /// <summary>
        /// 接触有害因素时间(以整月为单位)
        /// </summary>
        public string DamageWorkYears { get; set; }
    }
}
