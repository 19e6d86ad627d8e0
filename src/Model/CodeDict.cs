/*
 * A row of a code dictionary table. Entries are grouped under parent entries through ParentId, and
 * the row carries a delete flag and creator and updater audit fields.
 */
using System;

namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 字典表
    /// </summary>
    public class CodeDict
    {
        /// <summary>
        /// Id and ParentId are 64-bit, and ParentId is not nullable, so a row with no parent set
        /// reads as 0. Sort is a string, so ordering by it compares text, and "10" sorts before
        /// "9". IsDelete marks a row as deleted (1) instead of removing it. Unset times read as
        /// DateTime.MinValue.
        /// </summary>
        public Int64 Id { get; set; }

        /// <summary>
        /// 字典名称
        /// </summary>
        public string DictName { get; set; }

        /// <summary>
        /// 字典编码
        /// </summary>
        public string DictCode { get; set; }
        /// <summary>
        /// 父级ID
        /// </summary>
        public Int64 ParentId { get; set; }
        /// <summary>
        /// 拼音简码
        /// </summary>
        public string PinyinCode { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public string Sort { get; set; }
        /// <summary>
        /// 删除标志（0：未删除;  1：已删除）
        /// </summary>
        public int IsDelete { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorId { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreatorName { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 修改人Id
        /// </summary>
        public string UpdatorId { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string UpdatorName { get; set; }
    }
}
