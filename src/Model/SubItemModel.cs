/*
 * A second-level side menu item that exposes its name, URL and screen control through read-only
 * properties.
 */
namespace VELRINIX.PEIS.PEClient.Model
{
    /// <summary>
    /// 左侧菜单二级菜单模型
    /// </summary>
    public class SubItemModel
    {
        private string _name;
        private string _url;
        private System.Windows.Controls.UserControl _screen;
        public string Name => _name;

        public string Url => _url;

        public System.Windows.Controls.UserControl Screen => _screen;
    }
}
