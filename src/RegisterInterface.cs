/*
 * Fills a Microsoft dependency injection service collection with the client view models, a generic
 * REST repository mapping and the AutoMapper setup, so they can later be resolved by type.
 * App.InitializeComponent calls it with SystemContext.ServiceProvider. Only when it returns true
 * does App resolve view models and run ViewModelLocator.Initialization, which resolves the IMapper
 * registered here.
 */
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.BasicSettings;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture;
using VELRINIX.PEIS.ClientInfrastructure.Common.IocMapper;
using VELRINIX.PEIS.ClientInfrastructure.Common.RestServices;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Diagram;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.History;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;
using VELRINIX.PEIS.PEClient.ViewModel.Team;
using Microsoft.Extensions.DependencyInjection;
using GroupAppointmentRegistrationModel = VELRINIX.PEIS.PEClient.ViewModel.Team.GroupAppointmentRegistrationModel;

namespace VELRINIX.PEIS.PEClient
{
    public static class RegisterInterface
    {
        /// <summary>
        /// Registers only when the argument is a ServiceCollection. Any other object, including
        /// null, is skipped without error, and the method still returns true.
        /// </summary>
        public static bool RegisterInterfaceHandle(object iocManager)
        {
            // The collection only records descriptors, and a provider built from it afterwards is
            // what creates instances, so these calls must run before that provider is built.
            if (iocManager is ServiceCollection service)
            {
                // Each view model here is transient: every resolve builds a new instance with its
                // constructor dependencies filled from the container, so two resolves do not hand
                // back the same object.
                service.AddTransient<DiagnosticTableViewModel>();
                service.AddTransient<HealthManagementViewModel>();
                service.AddTransient<PhysicalExaminationInquiryViewModle>();
                service.AddTransient<AbandonedRegistrationViewModel>();
                service.AddTransient<FunctionWindowViewModle>();
                service.AddTransient<GeneralInspectionViewModel>();
                service.AddTransient<PEReportViewModel>();
                service.AddTransient<PersonnelMergerViewModel>();
                service.AddTransient<ReadViewModel>();
                service.AddTransient<GroupAppointmentRegistrationModel>();
                service.AddTransient<PhysicianVisitsViewModel>();
                service.AddTransient<LoginViewModel>();
                service.AddTransient<MainWindowViewModel>();
                service.AddTransient<ProgressBarViewModel>();
                service.AddTransient<InformationListViewModel>();
                service.AddTransient<PastHistoryViewModel>();
                service.AddTransient<WorkHistoryViewModel>();
                service.AddTransient<ExaminationResultViewModel>();
                service.AddTransient<CentralizedManagementViewModel>();
                service.AddTransient<ProjectDetailedResultsViewModle>();
                service.AddTransient<AllProjectresultsModel>();
                service.AddTransient<SuggestedDescriptionViewModel>();
                service.AddTransient<SelectdiagnosisViewModel>();
                service.AddTransient<PhysicalexaminationinspectionModel>();
                service.AddTransient<TreeModel>();
                service.AddTransient<PreliminarysummaryModel>();
                service.AddTransient<MedicalHistoryUniversalViewModel>();
                service.AddTransient<MedicalHistoryMyDetailsViewModle>();
                service.AddTransient<ExaminationInspectionViewModel>();
                service.AddTransient<PictureWindowViewModel>();
                service.AddTransient<MedicalSummaryViewModle>();
                service.AddTransient<PersonalMedicalReportViewModel>();
                service.AddTransient<PastHistoryViewModel>();
                service.AddTransient<MedicalHistoryUniversalViewModel>();
                service.AddTransient<ExaminationInspectionPartialModel>();
                service.AddTransient<ThisThreeModel>();
                service.AddTransient<WindowsDataViewModel>();
                service.AddTransient<ElectrocardiographicDiagnosisImagesViewModel>();
                // Open generic mapping: a request for IRestRepository<T> for any T is served by a
                // new RestRepository<T>.
                service.AddTransient(typeof(IRestRepository<>), typeof(RestRepository<>));
                // The client services that the view models take in their constructors.
                service.AddClientServices();
                service.AddTransient<DiagnosisConclusionViewModel>();
                // Scans the assembly that contains HqMapper for AutoMapper profiles and registers
                // IMapper, which ViewModelLocator.Initialization resolves.
                service.AddAutoMapper(typeof(HqMapper));
                // The view models are built as their ViewModelSource subclasses, so that what a
                // command loads into a virtual property reaches the page bound to it.
                service.AddPOCOViewModels();

            }

            return true;
        }
    }

}
