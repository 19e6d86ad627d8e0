namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 个人生活既往史字典库
    /// 只存储不变的部分
    /// </summary>
    public class PersonalHistoryDictionaries
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        public string ID { get; set; }

        /// <summary> 
        /// 字典名称
        /// </summary>
        public string DictName { get; set; }

        /// <summary>
        /// 父级ID
        /// </summary>
        public string ParentId { get; set; }
    }
}
