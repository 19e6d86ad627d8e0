/* The keys by which the hospital system finds a green-channel person. */
namespace PE.WebAPI.Models
{
    public class BasicInfo
    {
        public string CardNumber { get; set; }

        public string OutpatientNumber { get; set; }

        public string InpatientNumber { get; set; }

        public string PECode { get; set; }
    }
}
