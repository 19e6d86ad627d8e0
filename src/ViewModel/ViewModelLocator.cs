/*
 * Gives static, typed access to view models and the AutoMapper mapper by resolving them from
 * SystemContext.ServiceProvider. App.InitializeComponent calls Initialization once registration
 * succeeds. Initialization caches the IMapper, while every view model property asks the container
 * again on each read and keeps nothing.
 */
using AutoMapper;
using VELRINIX.PEIS.ClientInfrastructure.Common;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.History;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class ViewModelLocator
    {
        /// <summary>
        /// Set only by Initialization, and stays null until then.
        /// </summary>
        public static IMapper Mapper { get; private set; }

        /// <summary>The locator instance through which the loading progress is reached.</summary>
        public static ViewModelLocator Instance { get; } = new ViewModelLocator();

        /// <summary>The progress bar view model that counts a task's loading steps.</summary>
        public ProgressBarViewModel LoadingViewModel => loadingViewModel ??= ProgressBarViewModel;

        private ProgressBarViewModel loadingViewModel;

        /// <summary>
        /// 是否已初始化
        /// </summary>
        public static bool IsInitialization { get; private set; }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Initialization()
        {
            // Later calls return at once, so the mapper is resolved a single time. If the
            // container has no IMapper, Mapper stays null and the flag is still set, so no retry
            // happens.
            if (IsInitialization) return;
            Mapper = Resolve<IMapper>();
            IsInitialization = true;
        }

        /// <summary>
        /// Each read resolves anew. With the transient registrations in RegisterInterface, every
        /// read returns a different instance, so state set through one read is not seen by the
        /// next, and a caller must keep the reference it got.
        /// </summary>
        public static LoginViewModel LoginViewModel => Resolve<LoginViewModel>();

        public static MainWindowViewModel MainWindowViewModel => Resolve<MainWindowViewModel>();

        public static InformationListViewModel InformationListViewModel => Resolve<InformationListViewModel>();

        public static PastHistoryViewModel PastHistoryViewModel => Resolve<PastHistoryViewModel>();

        public static WorkHistoryViewModel WorkHistoryViewModel => Resolve<WorkHistoryViewModel>();

        public static ExaminationResultViewModel ExaminationResultViewModel => Resolve<ExaminationResultViewModel>();

        public static PhysicianVisitsViewModel PhysicianVisitsViewModel => Resolve<PhysicianVisitsViewModel>();

        public static CentralizedManagementViewModel CentralizedManagementViewModel => Resolve<CentralizedManagementViewModel>();

        public static Team.GroupAppointmentRegistrationModel GroupAppointmentRegistrationModel => Resolve<Team.GroupAppointmentRegistrationModel>();

        public static ReadViewModel ReadViewModel => Resolve<ReadViewModel>();

        public static PersonnelMergerViewModel PersonnelMergerViewModel => Resolve<PersonnelMergerViewModel>();

        public static GeneralInspectionViewModel GeneralInspectionViewModel => Resolve<GeneralInspectionViewModel>();

        public static PEReportViewModel PEReportViewModel => Resolve<PEReportViewModel>();

        public static AbandonedRegistrationViewModel AbandonedRegistrationViewModel => Resolve<AbandonedRegistrationViewModel>();

        public static FunctionWindowViewModle FunctionWindowViewModle => Resolve<FunctionWindowViewModle>();

        public static PhysicalExaminationInquiryViewModle PhysicalExaminationInquiryViewModle => Resolve<PhysicalExaminationInquiryViewModle>();

        public static DiagnosticTableViewModel DiagnosticTableViewModel => Resolve<DiagnosticTableViewModel>();

        public static SelectdiagnosisViewModel SelectdiagnosisViewModel => Resolve<SelectdiagnosisViewModel>();

        public static PhysicalexaminationinspectionModel PhysicalexaminationinspectionModel => Resolve<PhysicalexaminationinspectionModel>();

        public static ProjectDetailedResultsViewModle ProjectDetailedResultsViewModle => Resolve<ProjectDetailedResultsViewModle>();

        public static AllProjectresultsModel AllProjectresultsModel => Resolve<AllProjectresultsModel>();

        public static SuggestedDescriptionViewModel SuggestedDescriptionViewModel => Resolve<SuggestedDescriptionViewModel>();

        public static ProgressBarViewModel ProgressBarViewModel => Resolve<ProgressBarViewModel>();

        public static PersonalMedicalReportViewModel PersonalMedicalReportViewModel => Resolve<PersonalMedicalReportViewModel>();

        /// <summary>
        /// 从容器获取实例
        /// </summary>
        public static T Resolve<T>()
        {
            // GetService returns null for an unregistered type, so a missing registration surfaces
            // as a null view model rather than an exception. For a value type, the cast would
            // throw instead.
            return (T)SystemContext.ServiceProvider.GetService(typeof(T));
        }
    }
}
