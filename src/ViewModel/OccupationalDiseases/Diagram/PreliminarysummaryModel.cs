/*
 * A screen's view model that RegisterInterface registers; none of its members is called yet.
 */
namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Diagram
{
    public class PreliminarysummaryModel : BaseViewModel
    {
    }
}
