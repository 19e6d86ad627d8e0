/*
 * Works over a flat list of code dictionary entries, each linked by PID to its parent's ID. It
 * finds the direct children of an entry given its pinyin and builds a nested tree of nodes for
 * display.
 */
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.PEClient.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class TreeModel : BaseViewModel
    {
        public TreeModel()
        {
        }

        public TreeModel(List<PECodeDictDTO> codeDictList)
        {
            CodeDictList = codeDictList;
        }

        /// <summary>
        /// 查询的体检编号（逗号分隔）
        /// </summary>
        public virtual string QueryPECodeList { get; set; }

        /// <summary>
        /// 字典数据
        /// </summary>
        public virtual List<PECodeDictDTO> CodeDictList { get; set; }

        /// <summary>
        /// 根据上级拼音获取下级字典
        /// </summary>
        /// <param name="pinyin"></param>
        public List<PECodeDictDTO> GetPECodeDictDtoByPidPinyin(string pinyin)
        {
            if (CodeDictList == null || string.IsNullOrWhiteSpace(pinyin))
            {
                return new List<PECodeDictDTO>();
            }
            // Only the first entry with that pinyin is used, and only its direct children are
            // returned, not deeper levels. No dictionary, a blank pinyin or no match gives an
            // empty list.
            PECodeDictDTO parent = CodeDictList.FirstOrDefault(t => t.PINYIN == pinyin);
            if (parent == null)
            {
                return new List<PECodeDictDTO>();
            }
            return CodeDictList.Where(t => t.PID == parent.ID).ToList();
        }

        /// <summary>
        /// 生成树
        /// </summary>
        /// <param name="query"></param>
        public ObservableCollection<CodeDictTreeModel> treeSelects(List<PECodeDictDTO> query)
        {
            ObservableCollection<CodeDictTreeModel> treeList = new ObservableCollection<CodeDictTreeModel>();
            if (query == null)
            {
                return treeList;
            }
            List<string> ids = query.Select(t => t.ID).ToList();
            // An item is a root when its PID matches no ID in query. With A, B under A, and C
            // under an absent X, the roots are A and C. Entries that sit only in a parent cycle
            // are left out.
            foreach (PECodeDictDTO item in query.Where(t => !ids.Contains(t.PID)))
            {
                treeList.Add(CreateNode(item, query));
            }
            return treeList;
        }

        CodeDictTreeModel CreateNode(PECodeDictDTO item, List<PECodeDictDTO> query)
        {
            CodeDictTreeModel node = new CodeDictTreeModel()
            {
                Id = long.Parse(item.ID),
                Name = item.NAME,
                Children = new ObservableCollection<CodeDictTreeModel>()
            };
            // Recurses into each child, scanning the whole query once per node.
            foreach (PECodeDictDTO child in query.Where(t => t.PID == item.ID))
            {
                node.Children.Add(CreateNode(child, query));
            }
            return node;
        }
    }
}
