/*
 * Loads one examinee's header data and the examination-result categories, shown as a tree.
 * InitAsync reads the examinee by EPCode, which must be set first, then reads the archive record
 * matching both EPCode and the register's reservation number, and copies age and name into display
 * properties. The result categories are the personal-history dictionary entries with code
 * "ExaminationResult", which treeSelects turns into a tree.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.Model;

#endregion

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases
{
    /// <summary>既往史</summary>
    public class ExaminationResultViewModel : BaseViewModel
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary> 
        /// <param name="personalHistoryDictionariesClientServices"></param>
        /// <param name="medicalRegisterClientServices"></param>
        /// <param name="medicalArchiveClientServices"></param>
        public ExaminationResultViewModel(PersonalHistoryDictionariesClientServices personalHistoryDictionariesClientServices, PatientRegisterClientServices medicalRegisterClientServices, MedicalArchiveClientServices medicalArchiveClientServices)
        {
            PersonalHistoryDictionariesClientServices = personalHistoryDictionariesClientServices;
            PatientRegisterClient = medicalRegisterClientServices;
            MedicalArchiveClientServices = medicalArchiveClientServices;
        }

        public PersonalHistoryDictionariesClientServices PersonalHistoryDictionariesClientServices { get; }

        public PatientRegisterClientServices PatientRegisterClient { get; }

        public MedicalArchiveClientServices MedicalArchiveClientServices { get; }

        #endregion

        #region 登陆体检信息


        /// <summary>预约体检登记人信息</summary>
        public virtual MedicalRegisterDTO MedicalRegister { get; set; }

        /// <summary>体检档案管理人员信息</summary>
        public virtual MedicalArchiveDTO MedicalArchive { get; set; }

        /// <summary>年龄（显示）</summary>
        public virtual string Age { get; set; }

        /// <summary>姓名（显示）</summary>
        public virtual string FullName { get; set; }

        #endregion

        #region 全局参数

        public async Task InitAsync()
        {
            MedicalRegister = await PatientRegisterClient.GetCondtionAsync(p => p.MedicalNo == EPCode);
            // This query needs MedicalRegister.ReservationNumber, so it must follow the register
            // lookup above.
            MedicalArchive = await MedicalArchiveClientServices.GetCondtionAsync(p => p.MedicalNo == EPCode && p.ReservationNumber== MedicalRegister.ReservationNumber);
            Age = MedicalRegister.Age.ToString();
            FullName = MedicalRegister.Name;
            var getPersonalHistoryDictionariesList = await PersonalHistoryDictionariesClientServices.GetListAsync();
            if (getPersonalHistoryDictionariesList != null)
            {
                // Keeps only the "ExaminationResult" entries before building the tree.
                ExaminationResultDtoTreeList = new ObservableCollection<PersonalHistoryDictionariesDTO>(getPersonalHistoryDictionariesList.Where(p => p.DictionaryCode == "ExaminationResult"));
                ExaminationResultDtoTree = treeSelects(ExaminationResultDtoTreeList.ToList());              
            }
            else
            {
                //异步获取检查结果
                var getPersonalHistoryDictionaries = await PersonalHistoryDictionariesClientServices.GetListAsync();
                // The else branch repeats the same service call when the first one returned null;
                // a second null leaves the tree unfilled.
                if (getPersonalHistoryDictionaries != null)
                {
                    ExaminationResultDtoTreeList = new ObservableCollection<PersonalHistoryDictionariesDTO>(getPersonalHistoryDictionaries.Where(p => p.DictionaryCode == "ExaminationResult"));
                    ExaminationResultDtoTree = treeSelects(ExaminationResultDtoTreeList.ToList());
                }
            }
        }

        /// <summary>既往史的数据信息</summary>
        public virtual ObservableCollection<PersonalHistoryDictionariesDTO> ExaminationResultDtoTreeList { get; set; }

        /// <summary>树形结构数据</summary>
        public virtual ObservableCollection<CodeDictTreeModel> ExaminationResultDtoTree { get; set; }

        /// <summary>转换树形结构</summary>
        /// <returns></returns>
        public ObservableCollection<CodeDictTreeModel> treeSelects(List<PersonalHistoryDictionariesDTO> query)
        {
            // Sorts by SortCode and groups by DictionaryCode. Each group becomes a top node with
            // no Text or Model, and its children carry the entry name and code. Since InitAsync
            // passes only "ExaminationResult" entries, the tree it gets has at most one top node.
            var treeMenus = new ObservableCollection<CodeDictTreeModel>();
            var topMenus = query.OrderBy(w => w.SortCode).GroupBy(p => p.DictionaryCode);
            foreach (var topMenu in topMenus)
            {
                var subMenu = new CodeDictTreeModel
                {
                    Children = new ObservableCollection<CodeDictTreeModel>(topMenu.OrderBy(w => w.SortCode).Select(s => new CodeDictTreeModel { Text = s.DictionaryName, DictType = s.DictionaryCode, DictCode = s.DictionaryCode, Model = s }))
                };
                treeMenus.Add(subMenu);
            }
            return treeMenus;
        }
        #endregion 全局参数

        #region 体检人编号

        /// <summary>体检人编号</summary>
        public virtual string EPCode { get; set; }

        #endregion 体检人编号
    }
}
