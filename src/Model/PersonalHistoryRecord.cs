namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 个人生活史既往史记录表
    /// </summary>
    public class PersonalHistoryRecord
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        public string RID { get; set; }
        /// <summary>
        /// 字典名称
        /// </summary>
        public string DictName { get; set; }
        /// <summary>
        /// 记录值
        /// </summary>
        public string RecordValue { get; set; }
        /// <summary>
        /// 体检编号
        /// </summary>
        public string PECode { get; set; }
    }
}
