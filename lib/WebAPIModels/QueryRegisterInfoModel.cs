/* The look-up of one registration (RegisterInfo) by the fields that are set. */
namespace PE.WebAPI.Models
{
    public class QueryRegisterInfoModel
    {
        public string PECode { get; set; }

        public int RegNumber { get; set; }

        public string IdType { get; set; }

        public string IdNumber { get; set; }

        /// <summary>医院系统病人号</summary>
        public string VisitNumber { get; set; }
    }
}
