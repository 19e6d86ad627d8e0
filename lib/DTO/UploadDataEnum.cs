/* The kinds of upload a record carries in RegisterInfoDTO.UploadType. */
namespace VELRINIX.PEIS.DTO
{
    public static class UploadDataEnum
    {
        /// <summary>新增数据</summary>
        public const string INSERT = "INSERT";
    }
}
