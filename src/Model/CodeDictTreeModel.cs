/*
 * Describes one node in a tree of selectable dictionary entries used when choosing reports to
 * print. Each node carries its entry's id, code, value and display data, refers to its parent
 * through ParentId, and holds its child nodes in Children. IsChecked starts as true, so every node
 * begins selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using VELRINIX.PEIS.DTO;

namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 体检打印选择报告模型
    /// </summary>
    public class CodeDictTreeModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// ID
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 字典编码
        /// </summary>
        public string DictCode { get; set; }

        /// <summary>
        /// 字典值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 父对象ID
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        /// 显示值
        /// </summary>
        public string DisplayValue { get; set; }

        /// <summary>
        /// 控件类型
        /// </summary>
        public string ControlType { get; set; }

        /// <summary>
        /// 数据源
        /// </summary>
        public string DataSource { get; set; }


        /// <summary>
        /// Dictionary entries attached to the node; null until assigned.
        /// </summary>
        public List<PECodeDictDTO> DataSourceList { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 字典类型
        /// </summary>
        public string DictType { get; set; }

        /// <summary>
        /// The record the node was built from.
        /// </summary>
        public object Model { get; set; }

        /// <summary>
        /// 子节点
        /// </summary>
        public ObservableCollection<CodeDictTreeModel> Children { get; set; } = new ObservableCollection<CodeDictTreeModel>();

        /// <summary>树节点标题</summary>
        public string Header { get; set; }

        /// <summary>编码</summary>
        public string Code { get; set; }

        /// <summary>字典名称</summary>
        public string PEDictName { get; set; }

        /// <summary>是否展开</summary>
        public bool IsExpanded { get; set; }

        /// <summary>节点对应的诊断字典项</summary>
        public PECodeDictDTO PEDepartmentBookMarkDTO { get; set; }

        /// <summary>诊断项是否勾选</summary>
        public bool IsChcek { get; set; }


        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked { get; set; } = true;

        /// <summary>
        /// Event required by INotifyPropertyChanged, so bindings can subscribe to the node.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
