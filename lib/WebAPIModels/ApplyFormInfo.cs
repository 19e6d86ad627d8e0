/* The hospital system's answer when a PE number is generated for a patient: the patient's age. */
namespace PE.WebAPI.Models
{
    public class ApplyFormInfo
    {
        public string age { get; set; }
    }
}
