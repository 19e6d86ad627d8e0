/*
 * A menu node that contains nodes of the same type through SubItems, forming a tree, with flags
 * and audit fields.
 */
using System;
using System.Collections.Generic;

namespace VELRINIX.PEIS.PEClient.Model
{
    public class SysMenuModel
    {
        /// <summary>
        /// 子菜单
        /// </summary>
        public List<SysMenuModel> SubItems { get; set; }
        public string Id { get; set; }

        public string MenuName { get; set; }

        /// <summary>
        /// ParentId refers to another node's Id, while SubItems holds child nodes directly; nothing
        /// here keeps the two in agreement.
        /// </summary>
        public string ParentId { get; set; }

        public string MenuUrl { get; set; }

        /// <summary>
        /// IsEnable and IsDel are ints and Status is a byte; their code values are not defined in
        /// this type.
        /// </summary>
        public int IsEnable { get; set; }

        public string MenuIcon { get; set; }

        public int Sort { get; set; }

        public Byte Status { get; set; }

        public string MenuType { get; set; }

        /// <summary>
        /// IsChecked, haveChild and LAY_CHECKED are independent flags, with no link to SubItems or
        /// to each other.
        /// </summary>
        public bool IsChecked { get; set; }

        public bool haveChild { get; set; }

        public int IsDel { get; set; }

        public string CreateBy { get; set; }

        public DateTime CreateDate { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime ModifiedDate { get; set; }

        public bool LAY_CHECKED { get; set; }
    }

}
