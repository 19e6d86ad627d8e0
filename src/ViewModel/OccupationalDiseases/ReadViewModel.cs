/*
 * Backs a screen that needs only the unit list: InitAsync fills UnitCodeList from the unit
 * service, replacing any earlier list.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using System.Collections.Generic;
using System.Threading.Tasks;

#endregion

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases
{
    public class ReadViewModel : BaseViewModel
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary> 
        /// <param name="unitClientServices"></param>
        public ReadViewModel(UnitClientServices unitClientServices)
        {
            UnitClientServices = unitClientServices;
        }      

        public UnitClientServices UnitClientServices { get; }

        #endregion

        #region 全局变量
        public async Task InitAsync()
        {
            UnitCodeList = await UnitClientServices.GetUnitAsync();
        }

        #endregion 全局变量

        #region 单位列表数据

        /// <summary>单位列表数据</summary>
        public virtual List<UnitCodeDTO> UnitCodeList { get; set; }
        #endregion 单位列表数据

        /// <summary>
        /// A single command instance whose handler is empty, so running it has no effect.
        /// </summary>
        public RelayCommand<string> GroupCancel { get; } = new RelayCommand<string>((p) =>
        {
        });
        
    }
}
