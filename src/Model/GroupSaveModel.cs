/*
 * Holds the fields of one group exam booking to be saved, plus an IsSelect flag for choosing rows
 * in a list.
 */
using System;
using System.ComponentModel;

namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// EffectiveDays is a string and is not parsed or range-checked here. An unset
    /// DatePhysicalExamination reads as DateTime.MinValue.
    /// </summary>
    public class GroupSaveModel : INotifyPropertyChanged
    {
        /// <summary>
        /// 体检单位
        /// </summary>
        public string PhysicalExaminationUnit { get; set; }

        /// <summary>
        /// 体检批次
        /// </summary>
        public string Batch { get; set; }

        /// <summary>
        /// 体检时间
        /// </summary>
        public DateTime DatePhysicalExamination { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public string EffectiveDays { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string GroupName { get; set; }


        /// <summary>
        /// 部门
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsSelect { get; set; }

        /// <summary>单位编号（"0" 为不限单位）</summary>
        public string UnitCode { get; set; }

        /// <summary>单位科室</summary>
        public string UnitDept { get; set; }

        /// <summary>科室序号</summary>
        public int DNumber { get; set; }

        /// <summary>登记编号</summary>
        public string RegistrationNumber { get; set; }

        /// <summary>
        /// Declared to satisfy INotifyPropertyChanged; the properties above are plain
        /// auto-properties.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
