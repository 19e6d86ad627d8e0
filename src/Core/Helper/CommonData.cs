/*
 * Texts shared by the screens.
 */
namespace VELRINIX.PEIS.Core.Helper
{
    public static class CommonData
    {
        /// <summary>无异常时的结论文字</summary>
        public const string NoAbnormality = "未见异常";
    }
}
