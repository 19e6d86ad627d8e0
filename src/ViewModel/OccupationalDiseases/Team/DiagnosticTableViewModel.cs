/*
 * Drives the team occupational-disease diagnosis screen. InitAsync loads rule, advice, dictionary,
 * staff and department lists once. After that, a barcode typed into a text box, or a summary row
 * picked from a list, loads one examination's summary, result details, combined projects, doctor,
 * registration data and advices into bound properties. Loads by PECode or by row also run an
 * automatic-diagnosis pass: Compare tests each detail value against each retrieval rule, and the
 * matching project names are joined into the shared CombinationName. Other commands rebuild,
 * append to or clear that name, add or reverse billed items, reload or blank the record, and show
 * exam or ECG images through GetElectrocardiograme. The commands read and replace the same
 * properties (MedicalSummaryList, MedicalSummary, PECode, ProjectResultsList), so the order in
 * which the view fires them decides what each one sees.
 */
using DevExpress.Mvvm;
using GalaSoft.MvvmLight.Command;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.HIS;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.HR;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.DTO.BookingSystem.PE.Dict;
using VELRINIX.PEIS.PEClient.Common;
using VELRINIX.PEIS.PEClient.View.OccupationalDiseases;
using VELRINIX.PEIS.PEClient.View.OccupationalDiseases.Team;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Application = System.Windows.Application;
using TextBox = System.Windows.Controls.TextBox;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    /// <summary>
    /// View model behind the diagnosis table. Its only private state is the injected services and
    /// the lazily created commands. Everything the view binds to is a public property, so the
    /// commands work together only by reading and replacing those properties. For example,
    /// DetailedCmd fills MedicalRecordDetail, and AutoSummaryCmd later replaces it before rerunning
    /// the diagnosis pass.
    /// </summary>
    public class DiagnosticTableViewModel : BaseViewModel
    {
        /// <summary>
        /// QueryListMedicalDiagnosis on this service is the lookup every load, refresh, abandon and
        /// clear command uses to replace MedicalSummaryList. SaveAbandonedSummary receives the abandoned summary
        /// in AbandonedCmd.
        /// </summary>
        private readonly MedicalSummaryClientServices _medicalSummaryClientServices;
        /// <summary>
        /// Billing calls for ProjectCmd: Audits adds a project code, Reverses withdraws it, and
        /// GetExaminationProjects returns the project list that becomes the new advice list after either call
        /// succeeds.
        /// </summary>
        private readonly ProjectCodeClientServices _projectCodeClientServices;

        private readonly PatientRegisterClientServices _patientRegisterClientServices;
        /// <summary>
        /// Supplies three detail queries: QueryListMedicalNormal by PECode and 1,
        /// QueryListMedicalByTJBH for AllMedicalRecordDetail, and QueryListMedicalRecordDetail by
        /// TJBH. The last one feeds the automatic-diagnosis loops in DetailedCmd and
        /// AutoSummaryCmd.
        /// </summary>
        private readonly MedicalRecordDetailClientServices _medicalRecordDetailClientServices;
        private readonly PECodeDictClientServices _codeDictClientServices;


        /// <summary>
        /// GetResultTerms turns a list of combination codes into project results, for ProjectResultsList
        /// and for a row's GetSelectdiagnosis. QueryById maps a diagnosis ItemCode to the project
        /// whose CombinationName is joined into the summary.
        /// </summary>
        private readonly ProjectResultsClientServices _projectResultsClientServices;
        private readonly EmployeeClientServices _employeeClientServices;
        private readonly DepartmentCodeClientServices _departmentCodeClientServices;
        private readonly MedicalAdvicesClientServices _medicalAdvicesClientServices;
        /// <summary>
        /// The retrieval rules from this service carry the ReferenceValue and Op that Compare uses.
        /// The statistics service below answers Query(zd) with the diagnoses attached to one rule,
        /// and it is asked once per rule in every pass.
        /// </summary>
        private readonly AutomaticDiagnosisRetrievalClientServices _automaticDiagnosisRetrievalClientServices;
        private readonly AutomaticDiagnosisStatisticsClientServices _automaticDiagnosisStatisticsClientServices;
        /// <summary>
        /// GetStoredPicture on this service tells GetElectrocardiograme whether a stored ECG image path
        /// exists for the current PECode.
        /// </summary>
        private readonly HeadPortraitClientServices _headPortraitClientServices;
        private readonly HisApplyClientServices _hisApplyClientServices;
        private readonly ChargeDetailedClientServices _chargeDetailedClientServices;

        public List<DepartmentCodeDTO> Depts = null;

        /// <summary>
        /// Only stores the injected services. Nothing is called until InitAsync or a command runs,
        /// so a new instance has every list property null except the defaults declared on the
        /// properties.
        /// </summary>
        public DiagnosticTableViewModel(MedicalSummaryClientServices medicalSummaryClientServices,
            ProjectCodeClientServices projectCodeClientServices,
            PatientRegisterClientServices patientRegisterClientServices,
            MedicalRecordDetailClientServices medicalRecordDetailClientServices,
            PECodeDictClientServices codeDictClientServices,
            ProjectResultsClientServices projectResultsClientServices,
            EmployeeClientServices employeeClientServices,
            DepartmentCodeClientServices departmentCodeClientServices,
            MedicalAdvicesClientServices medicalAdvicesClientServices,
            AutomaticDiagnosisRetrievalClientServices automaticDiagnosisRetrievalClientServices,
            AutomaticDiagnosisStatisticsClientServices automaticDiagnosisStatisticsClientServices,
            HeadPortraitClientServices headPortraitClientServices,
            HisApplyClientServices hisApplyClientServices,
            ChargeDetailedClientServices chargeDetailedClientServices)
        {
            _medicalSummaryClientServices = medicalSummaryClientServices;
            _projectCodeClientServices = projectCodeClientServices;

            _patientRegisterClientServices = patientRegisterClientServices;
            _medicalRecordDetailClientServices = medicalRecordDetailClientServices;
            _codeDictClientServices = codeDictClientServices;

            _projectResultsClientServices = projectResultsClientServices;
            _employeeClientServices = employeeClientServices;
            _departmentCodeClientServices = departmentCodeClientServices;
            _medicalAdvicesClientServices = medicalAdvicesClientServices;
            _automaticDiagnosisRetrievalClientServices = automaticDiagnosisRetrievalClientServices;
            _automaticDiagnosisStatisticsClientServices = automaticDiagnosisStatisticsClientServices;
            _headPortraitClientServices = headPortraitClientServices;
            _hisApplyClientServices = hisApplyClientServices;
            _chargeDetailedClientServices = chargeDetailedClientServices;

            // The advice picked in the guidance window (SelectdiagnosisViewModel) or the suggested
            // description window (SuggestedDescriptionViewModel) joins the advice list.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<MedicalAdviceDTO>(this, advice => (MedicalAdvicesList ??= new ObservableCollection<MedicalAdviceDTO>()).Add(advice));
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public async Task InitAsync()
        {
            // InitAsync must finish before the commands are used: the diagnosis loops enumerate
            // AutomaticDiagnosisRetrievalDtos, and ProjectCmd searches MedicalAdvices, and both
            // stay null until these awaits complete. The calls run one after another, so an
            // exception in any of them leaves every later list unset.
            this.AutomaticDiagnosisRetrievalDtos = await _automaticDiagnosisRetrievalClientServices.GetList();
            this.AutomaticDiagnosisStatistics = await _automaticDiagnosisStatisticsClientServices.GetAutomaticDiagnosisStatisticsList();
            // MedicalAdvices starts as the full list from GetAll. ProjectCmd later replaces it
            // with the project list for one examination, and its duplicate checks run against
            // whichever list it holds at that moment.
            this.MedicalAdvices = await _medicalAdvicesClientServices.GetAll();
            this.CodeDictList=await _codeDictClientServices.GetAll();
            // Wrapped in an ObservableCollection for the bound view; Query(true) is called the
            // same way for departments on the next line.
            this.EmployeeDtos=new ObservableCollection<HREmployeeDTO>(await _employeeClientServices.Query(true));

            this.Dept = await _departmentCodeClientServices.Query(true);
        }

        private RelayCommand<KeyEventArgs> _detailedCmd;

        /// <summary>
        /// Handles a key event from the barcode text box and reads the text directly from the
        /// event's source. It first treats the text as a PECode. If no summary matches, it retries
        /// the same text as a TJBH. Only when both queries return nothing does it report the code
        /// as unmatched and clear part of the screen. The PECode branch also loads advices and runs
        /// the automatic-diagnosis pass; the TJBH branch does neither.
        /// </summary>
        public RelayCommand<KeyEventArgs> DetailedCmd => _detailedCmd ??
                                                         (_detailedCmd = new RelayCommand<KeyEventArgs>(async header =>
                                                         {
                                                             // The cast assumes the event came from a TextBox; a
                                                             // key event from any other element throws
                                                             // InvalidCastException before anything is queried.
                                                             var textBox = (TextBox)header.OriginalSource;
                                                             var dto = new MedicalSummaryDTO();
                                                             PECode = textBox.Text;
                                                             // Removes control characters, so a code followed by
                                                             // a carriage return or tab, for example "A123" plus
                                                             // CR, is stored and queried as "A123". Ordinary
                                                             // spaces are kept because they are not control
                                                             // characters.
                                                             PECode = new string(PECode.Where(x => !char.IsControl(x)).ToArray());
                                                             dto.PECode = PECode;
                                                             MedicalSummaryList =
                                                                 new ObservableCollection<MedicalSummaryDTO>(await _medicalSummaryClientServices
                                                                     .QueryListMedicalDiagnosis(dto));

                                                             // From here on only the first summary drives the
                                                             // detail, doctor, registration and advice loads; any
                                                             // further entries in MedicalSummaryList are
                                                             // displayed but not used.
                                                             if (MedicalSummaryList.Count != 0)
                                                             {
                                                                 MedicalSummaryList[0].IsEditPE = false;
                                                                 // ResultType true marks a load that came from a
                                                                 // scanned code; DetailedProjectCmd sets it false for
                                                                 // loads from a selected row.
                                                                 ResultType = true;
                                                                 // This detail list is replaced further down by
                                                                 // QueryListMedicalRecordDetail. As a result, the
                                                                 // automatic-diagnosis loop in this branch works on
                                                                 // the TJBH-based list, not on this one.
                                                                 MedicalRecordDetail =
                                                                     new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices.QueryListMedicalNormal(MedicalSummaryList[0].PECode, 1));

                                                                 AllMedicalRecordDetail =
                                                                     new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices
                                                                         .QueryListMedicalByTJBH(MedicalSummaryList[0].TJBH));

                                                                 //复合项目
                                                                 if (!string.IsNullOrEmpty(MedicalSummaryList[0].CombinationProject))
                                                                 {
                                                                     // CombinationProject holds comma-separated
                                                                     // combination codes, so "C01,C07" becomes two codes
                                                                     // for GetResultTerms. When it is empty, ProjectResultsList
                                                                     // is set to null, so no earlier record's projects
                                                                     // stay on screen.
                                                                     var strings = MedicalSummaryList[0].CombinationProject.Split(',');
                                                                     ProjectResultsList =
                                                                         new ObservableCollection<ProjectResultsDTO>(await _projectResultsClientServices.GetResultTerms(strings));
                                                                 }
                                                                 else ProjectResultsList = null;

                                                                 // ExaminationDoctor is overwritten only when a
                                                                 // doctor code exists and resolves to an employee.
                                                                 // Otherwise the name from the previous record stays
                                                                 // on screen.
                                                                 if (MedicalSummaryList[0].CheckDoctor != null)
                                                                 {
                                                                     var employeeDto =
                                                                         await _employeeClientServices
                                                                             .GetEmployeeInfoByCode(MedicalSummaryList[0]
                                                                                 .CheckDoctor);
                                                                     if (employeeDto != null)
                                                                         ExaminationDoctor = employeeDto.EmployeeName;
                                                                 }

                                                                 RegisterInfoRecordDto = await _patientRegisterClientServices.QueryEntityRegisterInfo(MedicalSummaryList[0].TJBH);

                                                                 var detailedDto = new MedicalRecordDetailDTO();
                                                                 detailedDto.TJBH = MedicalSummaryList[0].TJBH;
                                                                 MedicalRecordDetail =
                                                                     new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices.QueryListMedicalRecordDetail(detailedDto));

                                                                 // CombinationName is a shared accumulator, and
                                                                 // resetting it here keeps names from an earlier
                                                                 // record out of this pass. Every detail value is
                                                                 // checked against every retrieval rule. For each
                                                                 // match, each diagnosis attached to that rule is
                                                                 // looked up and its project name is joined with "、".
                                                                 // Example: matches yielding "Alpha" then "Beta" give
                                                                 // "Alpha、Beta".
                                                                 CombinationName = null;
                                                                 foreach (var zd in AutomaticDiagnosisRetrievalDtos)
                                                                 {
                                                                     // Query(zd) is awaited once per rule even when no
                                                                     // detail value matches that rule, so the number of
                                                                     // server calls grows with the rule count.
                                                                     var query = await _automaticDiagnosisStatisticsClientServices.Query(zd);

                                                                     foreach (var data in MedicalRecordDetail)
                                                                     {
                                                                         // Compare returns false for a null ActualValue or an
                                                                         // unrecognised Op, so such rows never contribute a
                                                                         // diagnosis.
                                                                         var result = Compare(data.ActualValue, zd.ReferenceValue, zd.Op);
                                                                         if (result)
                                                                         {
                                                                             // A rule's diagnoses are appended again for each
                                                                             // detail row that matches it. Two matching rows and
                                                                             // one diagnosis named "Alpha" therefore produce
                                                                             // "Alpha、Alpha".
                                                                             foreach (var diagnosis in query)
                                                                             {
                                                                                 // QueryById is awaited once per diagnosis per match,
                                                                                 // and only the first project returned is used.
                                                                                 var resultsDTOs = await _projectResultsClientServices.QueryById(diagnosis.ItemCode);
                                                                                 var resultsDTO = resultsDTOs.FirstOrDefault();
                                                                                 if (resultsDTO == null || string.IsNullOrWhiteSpace(resultsDTO.CombinationName))
                                                                                 {
                                                                                     continue;
                                                                                 }
                                                                                 // A name that already contains "、" or "," is taken
                                                                                 // as a complete list and replaces the accumulator
                                                                                 // instead of being appended. Later single names then
                                                                                 // append to it. Example: "Alpha", then "Beta、Gamma",
                                                                                 // then "Delta" ends as "Beta、Gamma、Delta".
                                                                                 if (resultsDTO.CombinationName.IndexOf("、") != -1 ||
                                                                                     resultsDTO.CombinationName.IndexOf(",") != -1)
                                                                                 {
                                                                                     CombinationName = resultsDTO.CombinationName;

                                                                                     continue;
                                                                                 }
                                                                                 // The first name is written without a separator, so
                                                                                 // the result never starts with "、". The whitespace
                                                                                 // test also covers the null left by the reset.
                                                                                 if (string.IsNullOrWhiteSpace(CombinationName))
                                                                                 {
                                                                                     CombinationName = $"{CombinationName}{resultsDTO.CombinationName}";
                                                                                 }
                                                                                 else
                                                                                 {
                                                                                     CombinationName = $"{CombinationName}、{resultsDTO.CombinationName}";
                                                                                 }
                                                                             }

                                                                             // Written after every matching row, so the summary
                                                                             // always holds the accumulator's latest value. When
                                                                             // nothing matches, the summary's own CombinationName
                                                                             // from the server is left as loaded.
                                                                             MedicalSummaryList[0].CombinationName = CombinationName;
                                                                         }
                                                                     }
                                                                 }
                                                                 // Advices are queried by the summary's TJBH and
                                                                 // replace MedicalAdvicesList only. The
                                                                 // MedicalAdvices list that ProjectCmd checks for
                                                                 // duplicates is not touched here.
                                                                 var adviceQuery = new MedicalAdviceDTO();
                                                                 adviceQuery.TJBH = MedicalSummaryList[0].TJBH;
                                                                 MedicalAdvicesList =
                                                                     new ObservableCollection<MedicalAdviceDTO>(await _medicalAdvicesClientServices.Query(adviceQuery));

                                                                 // Resets the four table visibilities so the
                                                                 // inspection table shows after a load, then loads
                                                                 // the ECG. Only this block is inside the try. A
                                                                 // failure in the ECG lookup becomes a message box
                                                                 // while the data loaded above stays on screen; the
                                                                 // earlier awaits lie outside this try.
                                                                 try
                                                                 {
                                                                     Inspection = Visibility.Visible;
                                                                     Examine = Visibility.Hidden;
                                                                     Function = Visibility.Hidden;
                                                                     ChestRadiograph = Visibility.Hidden;
                                                                     await GetElectrocardiograme();
                                                                 }
                                                                 catch (Exception e)
                                                                 {
                                                                     await MessageBoxServices.ShowMessage($"系统出错了{e.Message}");
                                                                 }
                                                             }
                                                             else
                                                             {
                                                                 // Fallback: the same cleaned text is sent as TJBH,
                                                                 // so either number finds the record. This branch
                                                                 // loads the summary, details, projects, doctor and
                                                                 // registration data. It runs no diagnosis pass and
                                                                 // loads no advices, so MedicalRecordDetail stays as
                                                                 // the QueryListMedicalNormal result.
                                                                 var summaryQuery = new MedicalSummaryDTO();
                                                                 summaryQuery.TJBH = PECode;
                                                                 MedicalSummaryList =
                                                                     new ObservableCollection<MedicalSummaryDTO>(await _medicalSummaryClientServices
                                                                         .QueryListMedicalDiagnosis(summaryQuery));
                                                                 if (MedicalSummaryList.Count != 0)
                                                                 {
                                                                     MedicalSummaryList[0].IsEditPE = false;
                                                                     ResultType = true;
                                                                     MedicalRecordDetail =
                                                                         new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices.QueryListMedicalNormal(MedicalSummaryList[0].PECode, 1));

                                                                     AllMedicalRecordDetail =
                                                                         new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices
                                                                             .QueryListMedicalByTJBH(MedicalSummaryList[0].TJBH));

                                                                     //复合项目
                                                                     if (!string.IsNullOrEmpty(MedicalSummaryList[0].CombinationProject))
                                                                     {
                                                                         var strings = MedicalSummaryList[0].CombinationProject.Split(',');
                                                                         ProjectResultsList =
                                                                             new ObservableCollection<ProjectResultsDTO>(await _projectResultsClientServices.GetResultTerms(strings));
                                                                     }
                                                                     else ProjectResultsList = null;

                                                                     if (MedicalSummaryList[0].CheckDoctor != null)
                                                                     {
                                                                         var employeeDto =
                                                                             await _employeeClientServices
                                                                                 .GetEmployeeInfoByCode(MedicalSummaryList[0]
                                                                                     .CheckDoctor);
                                                                         if (employeeDto != null)
                                                                             ExaminationDoctor = employeeDto.EmployeeName;
                                                                     }
                                                                     RegisterInfoRecordDto = await _patientRegisterClientServices.QueryEntityRegisterInfo(MedicalSummaryList[0].TJBH);

                                                                     try
                                                                     {
                                                                         Inspection = Visibility.Visible;
                                                                         Examine = Visibility.Hidden;
                                                                         Function = Visibility.Hidden;
                                                                         ChestRadiograph = Visibility.Hidden;

                                                                         await GetElectrocardiograme();
                                                                     }
                                                                     catch (Exception e)
                                                                     {
                                                                         await MessageBoxServices.ShowMessage($"系统出错了{e.Message}");
                                                                     }
                                                                 }
                                                                 else
                                                                 {
                                                                     // Neither query matched. After the message, PECode,
                                                                     // ProjectResultsList, MedicalAdvicesList and
                                                                     // RegisterInfoRecordDto are set to null.
                                                                     // MedicalSummaryList already holds the empty result.
                                                                     // MedicalRecordDetail, AllMedicalRecordDetail and
                                                                     // ExaminationDoctor keep their previous values.
                                                                     await MessageBoxServices.ShowMessage("未匹配到此条码号！");
                                                                     PECode = null;
                                                                     ProjectResultsList = null;
                                                                     MedicalAdvicesList = null;
                                                                     RegisterInfoRecordDto = null;
                                                                 }
                                                             }
                                                         }));

        private RelayCommand<MedicalSummaryDTO> _detailedProjectCmd;

        /// <summary>
        /// Loads a record from a selected summary row and passes the row itself as the query DTO.
        /// It follows the PECode branch of DetailedCmd, including advices and the diagnosis pass,
        /// but sets ResultType false. It also keeps the QueryListMedicalNormal detail list instead
        /// of replacing it with the TJBH-based one.
        /// </summary>
        public RelayCommand<MedicalSummaryDTO> DetailedProjectCmd => _detailedProjectCmd ??
                                                                     (_detailedProjectCmd = new RelayCommand<MedicalSummaryDTO>(
                                                                         async header =>
                                                                         {
                                                                             // A row without RecordcardNumbers returns with no
                                                                             // message and no change to the screen.
                                                                             if (header.RecordcardNumbers != null)
                                                                             {
                                                                                 MedicalSummaryList =
                                                                                     new ObservableCollection<MedicalSummaryDTO>(await _medicalSummaryClientServices
                                                                                         .QueryListMedicalDiagnosis(
                                                                                             header));
                                                                                 if (MedicalSummaryList.Count != 0)
                                                                                 {
                                                                                     MedicalSummaryList[0].IsEditPE =
                                                                                         false;

                                                                                     ResultType = false;
                                                                                     MedicalRecordDetail =
                                                                                         new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices.QueryListMedicalNormal(MedicalSummaryList[0].PECode, 1));

                                                                                     AllMedicalRecordDetail =
                                                                                         new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices
                                                                                             .QueryListMedicalByTJBH(
                                                                                                 MedicalSummaryList[0]
                                                                                                     .TJBH));
                                                                                     //复合项目
                                                                                     if (!string.IsNullOrEmpty(MedicalSummaryList[0].CombinationProject))
                                                                                     {
                                                                                         var strings = MedicalSummaryList[0].CombinationProject.Split(',');
                                                                                         ProjectResultsList =
                                                                                             new ObservableCollection<ProjectResultsDTO>(await _projectResultsClientServices.GetResultTerms(strings));
                                                                                     }
                                                                                     else ProjectResultsList = null;

                                                                                     if (MedicalSummaryList[0].CheckDoctor != null)
                                                                                     {
                                                                                         var employeeDto =
                                                                                             await _employeeClientServices.GetEmployeeInfoByCode(MedicalSummaryList[0].CheckDoctor);
                                                                                         if (employeeDto != null)
                                                                                             ExaminationDoctor = employeeDto.EmployeeName;
                                                                                     }
                                                                                     RegisterInfoRecordDto = await _patientRegisterClientServices.QueryEntityRegisterInfo(MedicalSummaryList[0].TJBH);

                                                                                     // Same reset and joining rules as in DetailedCmd, so
                                                                                     // both entry points produce the same name format for
                                                                                     // the same matches.
                                                                                     CombinationName = null;
                                                                                     foreach (var zd in AutomaticDiagnosisRetrievalDtos)
                                                                                     {
                                                                                         var query = await _automaticDiagnosisStatisticsClientServices
                                                                                             .Query(zd);

                                                                                         // This pass iterates MedicalRecordDetail as filled
                                                                                         // by QueryListMedicalNormal above; unlike
                                                                                         // DetailedCmd, this command does not reload it by
                                                                                         // TJBH first.
                                                                                         foreach (var data in MedicalRecordDetail)
                                                                                         {
                                                                                             var result = Compare(data.ActualValue, zd.ReferenceValue, zd.Op);
                                                                                             if (result)
                                                                                             {
                                                                                                 foreach (var diagnosis in query)
                                                                                                 {
                                                                                                     var resultsDTOs = await _projectResultsClientServices.QueryById(diagnosis.ItemCode);
                                                                                                     var resultsDTO = resultsDTOs.FirstOrDefault();
                                                                                                     if (resultsDTO == null || string.IsNullOrWhiteSpace(resultsDTO.CombinationName))
                                                                                                     {
                                                                                                         continue;
                                                                                                     }
                                                                                                     if (resultsDTO.CombinationName.IndexOf("、") != -1 ||
                                                                                                         resultsDTO.CombinationName.IndexOf(",") != -1)
                                                                                                     {
                                                                                                         CombinationName = resultsDTO.CombinationName;
                                                                                                         continue;
                                                                                                     }
                                                                                                     if (string.IsNullOrWhiteSpace(CombinationName))
                                                                                                     {
                                                                                                         CombinationName = $"{CombinationName}{resultsDTO.CombinationName}";
                                                                                                     }
                                                                                                     else
                                                                                                     {
                                                                                                         CombinationName = $"{CombinationName}、{resultsDTO.CombinationName}";
                                                                                                     }
                                                                                                 }

                                                                                                 MedicalSummaryList[0].CombinationName = CombinationName;
                                                                                             }
                                                                                         }
                                                                                     }

                                                                                     // Advices for the loaded TJBH replace
                                                                                     // MedicalAdvicesList; MedicalAdvices keeps its
                                                                                     // earlier content.
                                                                                     var adviceQuery = new MedicalAdviceDTO();
                                                                                     adviceQuery.TJBH = MedicalSummaryList[0].TJBH;
                                                                                     MedicalAdvicesList =
                                                                                         new ObservableCollection<MedicalAdviceDTO>(await _medicalAdvicesClientServices.Query(adviceQuery));

                                                                                     try
                                                                                     {
                                                                                         Inspection = Visibility.Visible;
                                                                                         Examine = Visibility.Hidden;
                                                                                         Function = Visibility.Hidden;
                                                                                         ChestRadiograph = Visibility.Hidden;

                                                                                         await GetElectrocardiograme();
                                                                                     }
                                                                                     catch (Exception e)
                                                                                     {
                                                                                         await MessageBoxServices.ShowMessage($"系统出错了{e.Message}");
                                                                                     }
                                                                                 }
                                                                                 else
                                                                                 {
                                                                                     // An unmatched row clears the same four properties
                                                                                     // as DetailedCmd's unmatched case.
                                                                                     await MessageBoxServices.ShowMessage(
                                                                                         "未匹配到此条码号！");
                                                                                     PECode = null;
                                                                                     ProjectResultsList = null;
                                                                                     MedicalAdvicesList = null;
                                                                                     RegisterInfoRecordDto = null;
                                                                                 }
                                                                             }
                                                                         }));

        private RelayCommand<MedicalSummaryDTO> _projectCmd;

        /// <summary>
        /// Adds or withdraws one billed project, chosen by the row's IsProposedProject flag. Both
        /// paths need a RecordcardNumbers value and check MedicalAdvices for duplicates. On success
        /// each path rebuilds the advice list from GetExaminationProjects. The whole command sits in one try, so
        /// any exception in either path shows the add-failure text followed by the exception
        /// message.
        /// </summary>
        public RelayCommand<MedicalSummaryDTO> ProjectCmd => _projectCmd ??
                                                             (_projectCmd = new RelayCommand<MedicalSummaryDTO>(
                                                                  async header =>
                                                                  {
                                                                      try
                                                                      {
                                                                          // Comparing with true treats null and false alike,
                                                                          // so a row whose flag is unset takes the reverse
                                                                          // path.
                                                                          if (header.IsProposedProject == true) 
                                                                          {
                                                                              if (header.RecordcardNumbers == null)
                                                                              {
                                                                                  await MessageBoxServices.ShowMessage("未选择记录卡编号");
                                                                              }
                                                                              else
                                                                              {
                                                                                  // Duplicate check for adding: any advice that
                                                                                  // already carries the same RecordcardNumbers blocks
                                                                                  // the call. This relies on InitAsync having filled
                                                                                  // MedicalAdvices.
                                                                                  if (MedicalAdvices.Any(x =>
                                                                                       x.RecordcardNumbers == header.RecordcardNumbers))
                                                                                  {
                                                                                      await MessageBoxServices.ShowMessage("此项目计价已添加");
                                                                                  }
                                                                                  else
                                                                                  {
                                                                                      // Pici is always sent as "1", with the row's PECode
                                                                                      // and RecordcardNumbers as Projectcode. Audits reports
                                                                                      // success as a bool, and only true leads to the
                                                                                      // refresh below.
                                                                                      var billedProject = new TJProjectCodeDTO
                                                                                      {
                                                                                          PECode = header.PECode,
                                                                                          Pici = "1",
                                                                                          Projectcode = header.RecordcardNumbers
                                                                                      };
                                                                                      var retValue = await _projectCodeClientServices.Audits(billedProject);
                                                                                      if (retValue)
                                                                                      {
                                                                                          // Regenerates the project list for the first loaded
                                                                                          // summary's TJBH with IsDimple false.
                                                                                          // MedicalSummaryList must hold at least one entry;
                                                                                          // otherwise the indexer throws and the catch reports
                                                                                          // it as a failed add.
                                                                                          var adviceQuery = new MedicalAdviceDTO();
                                                                                          adviceQuery.TJBH = MedicalSummaryList[0].TJBH;
                                                                                          adviceQuery.IsDimple = false;
                                                                                          ProjectInformationList = new ObservableCollection<TJProjectCodeDTO>(await _projectCodeClientServices.GetExaminationProjects(adviceQuery));

                                                                                          MedicalAdvices.Clear();

                                                                                          // MedicalAdvices is rebuilt from the generated
                                                                                          // projects with TJBH, ExamItemName and RecordcardNumbers
                                                                                          // (from PECode, ProjectName and the ProjectNumber that
                                                                                          // Audits sent), so the duplicate check above finds a
                                                                                          // project already added. It is then copied into a new
                                                                                          // MedicalAdvicesList, so the view receives a fresh
                                                                                          // collection.
                                                                                          MedicalAdvices =
                                                                                              ProjectInformationList.Select(n => new MedicalAdviceDTO { TJBH = n.PECode, ExamItemName = n.ProjectName, RecordcardNumbers = n.ProjectNumber }).ToList();

                                                                                          MedicalAdvicesList =
                                                                                              new ObservableCollection<MedicalAdviceDTO>(MedicalAdvices);
                                                                                          await MessageBoxServices.ShowMessage("添加成功");
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          await MessageBoxServices.ShowMessage("添加失败");
                                                                                      }
                                                                                  }
                                                                              }
                                                                          }
                                                                          else
                                                                          {
                                                                              if (header.RecordcardNumbers == null)
                                                                              {
                                                                                  await MessageBoxServices.ShowMessage("未选择记录卡编号");
                                                                              }
                                                                              else
                                                                              {
                                                                                  // Duplicate check for withdrawing: the call is
                                                                                  // blocked only when an advice with the same
                                                                                  // RecordcardNumbers is already flagged DelFlag "1".
                                                                                  // An advice with that number but another flag, or no
                                                                                  // such advice at all, lets Reverses run.
                                                                                  if (MedicalAdvices.Any(x =>
                                                                                       x.RecordcardNumbers == header.RecordcardNumbers && x.DelFlag == "1"))
                                                                                  {
                                                                                      await MessageBoxServices.ShowMessage("此项目计价已删除");
                                                                                  }
                                                                                  else
                                                                                  {
                                                                                      var billedProject = new TJProjectCodeDTO
                                                                                      {
                                                                                          PECode = header.PECode,
                                                                                          Pici = "1",
                                                                                          Projectcode = header.RecordcardNumbers
                                                                                      };
                                                                                      // Reverses takes the same DTO as Audits. On success
                                                                                      // the refresh below is identical to the add path;
                                                                                      // only the messages differ.
                                                                                      var retValue = await _projectCodeClientServices.Reverses(billedProject);
                                                                                      if (retValue)
                                                                                      {
                                                                                          var adviceQuery = new MedicalAdviceDTO();
                                                                                          adviceQuery.TJBH = MedicalSummaryList[0].TJBH;
                                                                                          adviceQuery.IsDimple = false;
                                                                                          ProjectInformationList = new ObservableCollection<TJProjectCodeDTO>(await _projectCodeClientServices.GetExaminationProjects(adviceQuery));

                                                                                          MedicalAdvices.Clear();

                                                                                          MedicalAdvices =
                                                                                              ProjectInformationList.Select(n => new MedicalAdviceDTO { TJBH = n.PECode, ExamItemName = n.ProjectName, RecordcardNumbers = n.ProjectNumber }).ToList();

                                                                                          MedicalAdvicesList =
                                                                                              new ObservableCollection<MedicalAdviceDTO>(MedicalAdvices);
                                                                                          await MessageBoxServices.ShowMessage("撤销成功");
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          await MessageBoxServices.ShowMessage("撤销失败");
                                                                                      }
                                                                                  }
                                                                              }
                                                                          }
                                                                      }
                                                                      catch (Exception e)
                                                                      {
                                                                          await MessageBoxServices.ShowMessage($"添加失败：{e.Message}");
                                                                      }
                                                                  }));

        private RelayCommand<MedicalRecordDetailDTO> _detailedResultCmd;

        /// <summary>
        /// Prepares one result row when the user opens it. It chooses the visible result panels
        /// from JianchaJieguo, ReferenceValue and ReferenceValueCheck and sets the result's text
        /// colour. It then toggles VisibilityResult, loads the row's selectable diagnoses
        /// through GetResultTerms and opens the project detailed results. A null row does nothing.
        /// </summary>
        public RelayCommand<MedicalRecordDetailDTO> DetailedResultCmd => _detailedResultCmd ??
                                                                         (_detailedResultCmd = new RelayCommand<MedicalRecordDetailDTO>(
                                                                              async header =>
                                                                              {
                                                                                  if (header != null)
                                                                                  {
                                                                                      // Empty result text hides the add and mannequin
                                                                                      // panels and sets no colour; the toggle and the
                                                                                      // diagnosis load below still run.
                                                                                      if (string.IsNullOrWhiteSpace(header.JianchaJieguo))
                                                                                      {
                                                                                          header.VisibilityAddResult = Visibility.Hidden;
                                                                                          header.VisibilityMannequinResult = Visibility.Hidden;
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          // With a reference value, the mannequin panel is
                                                                                          // shown and the colour comes from the result text.
                                                                                          // Fixed words are checked first, and any other text
                                                                                          // is treated as a number to compare with the
                                                                                          // reference.
                                                                                          if (!string.IsNullOrWhiteSpace(header.ReferenceValue))
                                                                                          {
                                                                                              header.VisibilityAddResult = Visibility.Hidden;
                                                                                              header.VisibilityMannequinResult = Visibility.Visible;

                                                                                              // "阳性", "标志" and "数值异常" colour red, "阴性" and "异常--"
                                                                                              // black, and "未知" gray. These exact strings skip the
                                                                                              // numeric comparison.
                                                                                              if (header.JianchaJieguo == "阳性" ||
                                                                                                  header.JianchaJieguo == "标志")
                                                                                              {
                                                                                                  header.ForegroundColor = new SolidColorBrush(Colors.Red);
                                                                                              }
                                                                                              else if (header.JianchaJieguo == "阴性" ||
                                                                                                  header.JianchaJieguo == "异常--")
                                                                                              {
                                                                                                  header.ForegroundColor = new SolidColorBrush(Colors.Black);
                                                                                              }
                                                                                              else if (header.JianchaJieguo == "数值异常")
                                                                                              {
                                                                                                  header.ForegroundColor = new SolidColorBrush(Colors.Red);
                                                                                              }
                                                                                              else if (header.JianchaJieguo == "未知")
                                                                                              {
                                                                                                  header.ForegroundColor = new SolidColorBrush(Colors.Gray);
                                                                                              }
                                                                                              else
                                                                                              {
                                                                                                  // The numeric case starts black. The reference is
                                                                                                  // split on a "-" that follows a digit, so a negative
                                                                                                  // bound keeps its sign ("-5-10" gives -5 and 10): two
                                                                                                  // or more parts are read as a low-high range, one part
                                                                                                  // as a single limit.
                                                                                                  header.ForegroundColor = new SolidColorBrush(Colors.Black);
                                                                                                  var strings = Regex.Split(header.ReferenceValue,
                                                                                                      @"(?<=\d)-", RegexOptions.IgnoreCase);
                                                                                                  if (strings.Length > 1)
                                                                                                  {
                                                                                                      // Range example: reference "3.5-5.5" with result
                                                                                                      // "6.0" gives bounds 3.5 and 5.5, and 6.0 is above
                                                                                                      // 5.5, so the text turns red. Result "4.2" stays
                                                                                                      // black. A result or bound that does not parse stays
                                                                                                      // black. Only parts 0 and 1 are used as bounds.
                                                                                                      if (double.TryParse(header.JianchaJieguo, out var number) &&
                                                                                                          double.TryParse(strings[0], out var low) && double.TryParse(strings[1], out var high))
                                                                                                      {
                                                                                                          header.ForegroundColor = new SolidColorBrush(Colors.Black);
                                                                                                          if (low > number || number > high)
                                                                                                              header.ForegroundColor = new SolidColorBrush(Colors.Red);
                                                                                                      }
                                                                                                  }
                                                                                                  else
                                                                                                  {
                                                                                                      // A single limit is compared by absolute value.
                                                                                                      // Reference "10" with result "-12" turns red because
                                                                                                      // 12 >= 10, and result "9" stays black. If either
                                                                                                      // side fails to parse, the colour stays black.
                                                                                                      if (double.TryParse(strings[0], out var limit) &&
                                                                                                          double.TryParse(header.JianchaJieguo, out var value))
                                                                                                      {
                                                                                                          header.ForegroundColor = new SolidColorBrush(Colors.Black);
                                                                                                          if (Math.Abs(value) >= Math.Abs(limit))
                                                                                                              header.ForegroundColor = new SolidColorBrush(Colors.Red);
                                                                                                      }
                                                                                                  }
                                                                                              }
                                                                                          }
                                                                                          else
                                                                                          {
                                                                                              // With no reference value, ReferenceValueCheck
                                                                                              // decides which of the five panels show. "0" hides
                                                                                              // all of them, "1" shows the normal panel, "2" the
                                                                                              // normal and quantity panels, and "3" or "4" the
                                                                                              // prompt panel. Any other value leaves the panels
                                                                                              // unchanged, and the add panel is not changed in
                                                                                              // this branch.
                                                                                              switch (header.ReferenceValueCheck)
                                                                                              {
                                                                                                  case "0":
                                                                                                      header.VisibilityPromptResult = Visibility.Hidden;
                                                                                                      header.VisibilityMannequinResult = Visibility.Hidden;
                                                                                                      header.VisibilityStatisticsResult = Visibility.Hidden;
                                                                                                      header.VisibilityNormalResult = Visibility.Hidden;
                                                                                                      header.VisibilityQuantityResult = Visibility.Hidden;
                                                                                                      break;
                                                                                                  case "1":
                                                                                                      header.VisibilityPromptResult = Visibility.Hidden;
                                                                                                      header.VisibilityMannequinResult = Visibility.Hidden;
                                                                                                      header.VisibilityStatisticsResult = Visibility.Hidden;
                                                                                                      header.VisibilityNormalResult = Visibility.Visible;
                                                                                                      header.VisibilityQuantityResult = Visibility.Hidden;
                                                                                                      break;
                                                                                                  case "2":
                                                                                                      header.VisibilityPromptResult = Visibility.Hidden;
                                                                                                      header.VisibilityMannequinResult = Visibility.Hidden;
                                                                                                      header.VisibilityStatisticsResult = Visibility.Hidden;
                                                                                                      header.VisibilityNormalResult = Visibility.Visible;
                                                                                                      header.VisibilityQuantityResult = Visibility.Visible;
                                                                                                      break;
                                                                                                  case "3":
                                                                                                  case "4":
                                                                                                      header.VisibilityPromptResult = Visibility.Visible;
                                                                                                      header.VisibilityMannequinResult = Visibility.Hidden;
                                                                                                      header.VisibilityStatisticsResult = Visibility.Hidden;
                                                                                                      header.VisibilityNormalResult = Visibility.Hidden;
                                                                                                      header.VisibilityQuantityResult = Visibility.Hidden;
                                                                                                      break;
                                                                                              }
                                                                                          }
                                                                                          
                                                                                      }
                                                                                      // Runs for every non-null row, so each call flips
                                                                                      // the result panel. Any value other than Hidden,
                                                                                      // Collapsed included, becomes Hidden.
                                                                                      header.VisibilityResult = header.VisibilityResult == Visibility.Hidden
                                                                                          ? Visibility.Visible
                                                                                          : Visibility.Hidden;

                                                                                      // Selectable diagnoses are reloaded through GetResultTerms
                                                                                      // on every call, whether the panel is opening or
                                                                                      // closing.
                                                                                      header.GetSelectdiagnosis =
                                                                                          await _projectResultsClientServices.GetResultTerms(header.Selectdiagnosis);

                                                                                      // The project detailed results of the row's examination open beside the table.
                                                                                      var page = new ProjectDetailedResultsPage();
                                                                                      var detailed = (ProjectDetailedResultsViewModle)page.DataContext;
                                                                                      detailed.PECode = header.PECode;
                                                                                      detailed.InvokePirvateMethod("Init", header.PECode);
                                                                                      ShowPage(page);
                                                                                  }
                                                                              }));

        private RelayCommand<string> _allProjectresultsCmd;
        /// <summary>
        /// Rebuilds ProjectResultsList from the selected MedicalSummary's comma-separated
        /// CombinationProject codes; the string argument is ignored. With no summary selected, or
        /// no codes, the current list is kept. It then opens the window of all project results.
        /// </summary>
        public RelayCommand<string> AllProjectresultsCmd => _allProjectresultsCmd ?? (_allProjectresultsCmd = new RelayCommand<string>(

                                                                                       async header =>
                                                                                       {
                                                                                           if (!string.IsNullOrEmpty(MedicalSummary?.CombinationProject))
                                                                                           {
                                                                                               var strings = MedicalSummary.CombinationProject.Split(',');
                                                                                               ProjectResultsList =
                                                                                                   new ObservableCollection<ProjectResultsDTO>(await _projectResultsClientServices.GetResultTerms(strings));
                                                                                           }

                                                                                           // Every project result of the loaded examination opens in its own window.
                                                                                           var page = new AllProjectresultsPage();
                                                                                           page.PECodeBox.Text = PECode;
                                                                                           if (!string.IsNullOrEmpty(PECode)) ((AllProjectresultsModel)page.DataContext).Init(PECode);
                                                                                           ShowPage(page);
                                                                                       }));

        private RelayCommand<MedicalRecordDetailDTO> _visibilityResultCmd;
        /// <summary>
        /// Toggles one row's result panel without the colouring and diagnosis load that
        /// DetailedResultCmd performs.
        /// </summary>
        public RelayCommand<MedicalRecordDetailDTO> VisibilityResultCmd => _visibilityResultCmd ?? (_visibilityResultCmd = new RelayCommand<MedicalRecordDetailDTO>(

                                                                                       async header =>
                                                                                       {
                                                                                           if (header != null)
                                                                                           {
                                                                                               header.VisibilityResult = header.VisibilityResult == Visibility.Hidden ? Visibility.Visible
                                                                                                   : Visibility.Hidden;
                                                                                           }
                                                                                       }));

        private RelayCommand<MedicalRecordDetailDTO> _visibilityMedicalAdviceCmd;
        /// <summary>
        /// Toggles one row's advice panel and leaves the row's other visibility flags as they are,
        /// and opens the suggested description window.
        /// </summary>
        public RelayCommand<MedicalRecordDetailDTO> VisibilityMedicalAdviceCmd => _visibilityMedicalAdviceCmd ?? (_visibilityMedicalAdviceCmd = new RelayCommand<MedicalRecordDetailDTO>(

                                                                                                                      async header =>
                                                                                                                      {
                                                                                                                          if (header != null)
                                                                                                                          {
                                                                                                                              header.VisibilityMedicalAdvice = header.VisibilityMedicalAdvice == Visibility.Hidden ? Visibility.Visible
                                                                                                                                  : Visibility.Hidden;
                                                                                                                              // The suggested description window: the advice picked there joins the advice list.
                                                                                                                              ShowPage(new SuggestedDescriptionPage());
                                                                                                                          }
                                                                                                                      }));

        private RelayCommand<ProjectResultsDTO> _projectResultsCmd;

        /// <summary>
        /// Adds a chosen project to ProjectResultsList and to the selected MedicalSummary. It keeps
        /// the summary's CombinationName ("、"-joined) and CombinationProject (","-joined) in step,
        /// so AllProjectresultsCmd can later rebuild the list from the codes.
        /// </summary>
        public RelayCommand<ProjectResultsDTO> ProjectResultsCmd => _projectResultsCmd ??
                                                                    (_projectResultsCmd = new RelayCommand<ProjectResultsDTO>(
                                                                         async header =>
                                                                         {
                                                                             if (header != null)
                                                                             {
                                                                                 // Duplicates are detected by CombinationCode only.
                                                                                 // Entries with a null code never match, so a project
                                                                                 // without a code is always treated as new.
                                                                                 // A record loaded without codes has no list yet, so
                                                                                 // an empty one is created for the first project.
                                                                                 var result =
                                                                                     (ProjectResultsList ??= new ObservableCollection<ProjectResultsDTO>()).FirstOrDefault(x =>
                                                                                         x.CombinationCode != null &&
                                                                                         x.CombinationCode == header.CombinationCode);
                                                                                 if (result == null)
                                                                                 {
                                                                                     // Without a selected MedicalSummary, nothing is
                                                                                     // added and no message is shown.
                                                                                     if (MedicalSummary != null)
                                                                                     {
                                                                                         // Worked example: an empty summary plus project
                                                                                         // "Alpha" with code "C1" gives "Alpha" and "C1";
                                                                                         // adding "Beta"/"C2" then gives "Alpha、Beta" and
                                                                                         // "C1,C2". The emptiness test looks only at the
                                                                                         // name, so a summary with a blank name has its
                                                                                         // existing codes replaced.
                                                                                         if (string.IsNullOrWhiteSpace(MedicalSummary.CombinationName))
                                                                                         {
                                                                                             ProjectResultsList.Add(header);
                                                                                             MedicalSummary.CombinationName = $"{header.CombinationName}";
                                                                                             MedicalSummary.CombinationProject = $"{header.CombinationCode}";
                                                                                         }
                                                                                         else
                                                                                         {
                                                                                             ProjectResultsList.Add(header);
                                                                                             MedicalSummary.CombinationName = $"{MedicalSummary.CombinationName}、{header.CombinationName}";
                                                                                             MedicalSummary.CombinationProject = $"{MedicalSummary.CombinationProject},{header.CombinationCode}";
                                                                                         }
                                                                                     }
                                                                                 }
                                                                                 else
                                                                                 {
                                                                                     await MessageBoxServices.ShowMessage("此项目已添加");
                                                                                 }
                                                                             }
                                                                             else
                                                                             {
                                                                                 await MessageBoxServices.ShowMessage("未选择项目");
                                                                             }
                                                                         }));

        private RelayCommand<string> _abandonedCmd;
        /// <summary>
        /// Acts only for the argument "Abandoned" and needs AbandonedMedicalSummary to be set. The
        /// abandoned summary is sent through SaveAbandonedSummary, and the list is reloaded. The tables and ECG
        /// are then reset the same way a load resets them.
        /// </summary>
        public RelayCommand<string> AbandonedCmd => _abandonedCmd ?? (_abandonedCmd = new RelayCommand<string>(

              async header =>
              {
                  if (header == "Abandoned")
                  {
                      if (AbandonedMedicalSummary == null)
                      {
                          await MessageBoxServices.ShowMessage("无弃检项目");
                      }
                      else
                      {
                          // IsMedical is set to null before SaveAbandonedSummary, so the abandoned summary is
                          // sent in that state.
                          AbandonedMedicalSummary.IsMedical = null;

                          await _medicalSummaryClientServices.SaveAbandonedSummary(AbandonedMedicalSummary);

                          // The reload uses MedicalSummary as its query, not
                          // AbandonedMedicalSummary, so the list is that of the examination of
                          // whichever summary is currently selected.
                          MedicalSummaryList =
                              new ObservableCollection<MedicalSummaryDTO>(await _medicalSummaryClientServices.QueryListMedicalDiagnosis(MedicalSummary));

                          try
                          {
                              Inspection = Visibility.Visible;
                              Examine = Visibility.Hidden;
                              Function = Visibility.Hidden;
                              ChestRadiograph = Visibility.Hidden;
                              await GetElectrocardiograme();
                          }
                          catch (Exception e)
                          {
                              await MessageBoxServices.ShowMessage($"系统出错了{e.Message}");
                          }
                      }
                  }
              }));

        private RelayCommand<MedicalAdviceDTO> _delProposal;
        public RelayCommand<MedicalAdviceDTO> DelProposal => _delProposal ?? (_delProposal = new RelayCommand<MedicalAdviceDTO>(

                                                                                  async header =>
                                                                                  {
                                                                                      if (header != null)
                                                                                      {
                                                                                          await MessageBoxServices.ShowMessage("删除成功");
                                                                                      }
                                                                                  }));

        private RelayCommand<string> _allNotInspectedCmd;
        /// <summary>
        /// "1" rebuilds ProjectResultsList from the selected summary's codes, as
        /// AllProjectresultsCmd does. "2" empties the existing list in place, and the
        /// null-conditional call skips that when no list exists. Other arguments do nothing.
        /// </summary>
        public RelayCommand<string> AllNotInspectedCmd => _allNotInspectedCmd ?? (_allNotInspectedCmd = new RelayCommand<string>(

                                                                 async header =>
                                                                 {
                                                                     if (header == "1")
                                                                     {
                                                                         if (MedicalSummary != null)
                                                                         {
                                                                             if (!string.IsNullOrEmpty(MedicalSummary.CombinationProject))
                                                                             {
                                                                                 var strings = MedicalSummary.CombinationProject.Split(',');
                                                                                 ProjectResultsList =
                                                                                     new ObservableCollection<ProjectResultsDTO>(await _projectResultsClientServices.GetResultTerms(strings));
                                                                             }
                                                                         }
                                                                     }

                                                                     if (header == "2")
                                                                     {
                                                                         ProjectResultsList?.Clear();
                                                                     }
                                                                 }));

        private RelayCommand<string> _autoSummaryCmd;

        /// <summary>
        /// Builds the diagnosis text. "1" joins the names in ProjectResultsList, "2" reloads the
        /// details and reruns the diagnosis pass, and "3" empties ProjectResultsList. With a
        /// summary list loaded and a row selected, the result goes to the selected MedicalSummary. Otherwise "1" fills
        /// only CombinationName and "2" reloads by PECode. Nothing happens while ProjectResultsList
        /// is null, for any argument.
        /// </summary>
        public RelayCommand<string> AutoSummaryCmd => _autoSummaryCmd ?? (_autoSummaryCmd = new RelayCommand<string>(

                                                                              async header =>
                                                                              {
                                                                                  if (ProjectResultsList != null)
                                                                                  {
                                                                                      // Every path below reads or writes the selected
                                                                                      // MedicalSummary, so a loaded list with no row
                                                                                      // selected takes the no-list path.
                                                                                      if (MedicalSummaryList.Count != 0 && MedicalSummary != null)
                                                                                      {
                                                                                          if (header == "1")
                                                                                          {
                                                                                              // Replaces the summary name rather than appending to
                                                                                              // it. Projects "Alpha", "Beta" and "Gamma" give
                                                                                              // "Alpha、Beta、Gamma", and an empty
                                                                                              // ProjectResultsList leaves the name null.
                                                                                              MedicalSummary.CombinationName = null;
                                                                                              foreach (var project in ProjectResultsList)
                                                                                              {
                                                                                                  if (string.IsNullOrWhiteSpace(MedicalSummary.CombinationName))
                                                                                                  {
                                                                                                      MedicalSummary.CombinationName = $"{MedicalSummary.CombinationName}{project.CombinationName}";
                                                                                                  }
                                                                                                  else
                                                                                                  {
                                                                                                      MedicalSummary.CombinationName = $"{MedicalSummary.CombinationName}、{project.CombinationName}";
                                                                                                  }

                                                                                                  if (project == ProjectResultsList.Last())
                                                                                                  {
                                                                                                      MedicalSummary.CombinationName = $"{MedicalSummary.CombinationName}";
                                                                                                  }
                                                                                              }
                                                                                          }

                                                                                          if (header == "2")
                                                                                          {
                                                                                              // Reloads the details by the selected summary's
                                                                                              // TJBH, so the pass below uses the latest server
                                                                                              // data instead of what the last load fetched.
                                                                                              var detailedDto = new MedicalRecordDetailDTO();
                                                                                              detailedDto.TJBH = MedicalSummary.TJBH;
                                                                                              MedicalRecordDetail =
                                                                                                  new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices.QueryListMedicalRecordDetail(detailedDto));

                                                                                              // Same pass as in the load commands, but the result
                                                                                              // is written to MedicalSummary.CombinationName. The
                                                                                              // first entry of MedicalSummaryList is updated only
                                                                                              // if it is the same object.
                                                                                              CombinationName = null;
                                                                                              foreach (var zd in AutomaticDiagnosisRetrievalDtos)
                                                                                              {
                                                                                                  var query =
                                                                                                      await _automaticDiagnosisStatisticsClientServices
                                                                                                          .Query(zd);

                                                                                                  foreach (var data in MedicalRecordDetail)
                                                                                                  {
                                                                                                      var result = Compare(data.ActualValue, zd.ReferenceValue, zd.Op);
                                                                                                      if (result)
                                                                                                      {
                                                                                                          foreach (var diagnosis in query)
                                                                                                          {
                                                                                                              var resultsDTOs = await _projectResultsClientServices.QueryById(diagnosis.ItemCode);
                                                                                                              var resultsDTO = resultsDTOs.FirstOrDefault();
                                                                                                              if (resultsDTO == null || string.IsNullOrWhiteSpace(resultsDTO.CombinationName))
                                                                                                              {
                                                                                                                  continue;
                                                                                                              }
                                                                                                              if (resultsDTO.CombinationName.IndexOf("、") != -1 ||
                                                                                                                  resultsDTO.CombinationName.IndexOf(",") != -1)
                                                                                                              {
                                                                                                                  CombinationName = resultsDTO.CombinationName;
                                                                                                                  continue;
                                                                                                              }
                                                                                                              if (string.IsNullOrWhiteSpace(CombinationName))
                                                                                                              {
                                                                                                                  CombinationName = $"{CombinationName}{resultsDTO.CombinationName}";
                                                                                                              }
                                                                                                              else
                                                                                                              {
                                                                                                                  CombinationName = $"{CombinationName}、{resultsDTO.CombinationName}";
                                                                                                              }
                                                                                                          }

                                                                                                          MedicalSummary.CombinationName = CombinationName;
                                                                                                      }
                                                                                                  }
                                                                                              }
                                                                                          }
                                                                                      }
                                                                                      else
                                                                                      {
                                                                                          if (header == "1")
                                                                                          {
                                                                                              // With no summary selected, the joined names stay
                                                                                              // in the shared CombinationName, where
                                                                                              // CombinationNameCmd can append them to a summary
                                                                                              // later.
                                                                                              CombinationName = null;
                                                                                              foreach (var project in ProjectResultsList)
                                                                                              {
                                                                                                  if (string.IsNullOrWhiteSpace(CombinationName))
                                                                                                  {
                                                                                                      CombinationName = $"{CombinationName}{project.CombinationName}";
                                                                                                  }
                                                                                                  else
                                                                                                  {
                                                                                                      CombinationName = $"{CombinationName}、{project.CombinationName}";
                                                                                                  }

                                                                                                  if (project == ProjectResultsList.Last())
                                                                                                  {
                                                                                                      CombinationName = $"{CombinationName}";
                                                                                                  }
                                                                                              }
                                                                                          }

                                                                                          if (header == "2")
                                                                                          {
                                                                                              // PECode is passed as TJBH here, so this path finds
                                                                                              // details only when the entered code is also a TJBH.
                                                                                              var detailedDto = new MedicalRecordDetailDTO();
                                                                                              detailedDto.TJBH = PECode;
                                                                                              MedicalRecordDetail =
                                                                                                  new ObservableCollection<MedicalRecordDetailDTO>(await _medicalRecordDetailClientServices.QueryListMedicalRecordDetail(detailedDto));

                                                                                              CombinationName = null;
                                                                                              foreach (var zd in AutomaticDiagnosisRetrievalDtos)
                                                                                              {
                                                                                                  var query =
                                                                                                      await _automaticDiagnosisStatisticsClientServices
                                                                                                          .Query(zd);
                                                                                                  foreach (var data in MedicalRecordDetail)
                                                                                                  {
                                                                                                      var result =
                                                                                                          Compare(data.ActualValue, zd.ReferenceValue, zd.Op);
                                                                                                      if (result)
                                                                                                      {
                                                                                                          foreach (var diagnosis in query)
                                                                                                          {
                                                                                                              var resultsDTOs = await _projectResultsClientServices.QueryById(diagnosis.ItemCode);
                                                                                                              var resultsDTO = resultsDTOs.FirstOrDefault();
                                                                                                              if (resultsDTO == null || string.IsNullOrWhiteSpace(resultsDTO.CombinationName))
                                                                                                              {
                                                                                                                  continue;
                                                                                                              }
                                                                                                              if (resultsDTO.CombinationName.IndexOf("、") != -1 ||
                                                                                                                  resultsDTO.CombinationName.IndexOf(",") != -1)
                                                                                                              {
                                                                                                                  CombinationName = resultsDTO.CombinationName;
                                                                                                                  continue;
                                                                                                              }
                                                                                                              if (string.IsNullOrWhiteSpace(CombinationName))
                                                                                                              {
                                                                                                                  CombinationName = $"{CombinationName}{resultsDTO.CombinationName}";
                                                                                                              }
                                                                                                              else
                                                                                                              {
                                                                                                                  CombinationName = $"{CombinationName}、{resultsDTO.CombinationName}";
                                                                                                              }
                                                                                                          }

                                                                                                          // A selected summary also receives the result; with
                                                                                                          // none, it stays in the shared CombinationName as
                                                                                                          // "1" leaves it.
                                                                                                          if (MedicalSummary != null)
                                                                                                              MedicalSummary.CombinationName = CombinationName;
                                                                                                      }
                                                                                                  }
                                                                                              }
                                                                                          }
                                                                                      }

                                                                                      // "3" applies whether or not a summary list is
                                                                                      // loaded. It empties the collection in place, and
                                                                                      // views bound to it see the change.
                                                                                      if (header == "3")
                                                                                      {
                                                                                          ProjectResultsList.Clear();
                                                                                      }
                                                                                  }
                                                                              }));

        /// <summary>
        /// Decides whether one detail value triggers a retrieval rule. "=" compares the raw strings
        /// exactly, so "5" and "5.0" differ. "&gt;" and "&lt;" parse both sides as doubles using
        /// the current culture and return false if either side fails to parse. Examples: ("7.2",
        /// "6.1", "&gt;") is true, ("abc", "6", "&gt;") is false, and any other op, such as
        /// "&gt;=", is false.
        /// </summary>
        public bool Compare(string actualValue, string referenceValue, string op)
        {
            // A null value never matches, even under "=" with a null reference.
            if (actualValue == null) return false;

            double actual;
            double reference;
            switch (op)
            {
                case "=":
                    return actualValue == referenceValue;
                case ">":
                    return double.TryParse(actualValue, out actual) && double.TryParse(referenceValue, out reference) && actual > reference;
                case "<":
                    return double.TryParse(actualValue, out actual) && double.TryParse(referenceValue, out reference) && actual < reference;
                default:
                    return false;
            }
        }

        private RelayCommand<string> _delSummaryCmd;

        /// <summary>
        /// Clears the loaded record. It acts only for the argument "DelSummary" and only with a
        /// selected MedicalSummary. The summary name is blanked on the in-memory objects, the list
        /// is reloaded with that summary as the query, and the loaded data is cleared. Any
        /// exception shows the clear-failure message with its text.
        /// </summary>
        public RelayCommand<string> DelSummaryCmd => _delSummaryCmd ??
                                                     (_delSummaryCmd =
                                                         new RelayCommand<string>(async header =>
                                                         {
                                                             if (header == "DelSummary")
                                                             {
                                                                 try
                                                                 {
                                                                     // Without a selected summary, the command does
                                                                     // nothing and shows no message.
                                                                     if (MedicalSummary != null)
                                                                     {
                                                                         MedicalSummary.CombinationName = string.Empty;
                                                                         MedicalSummaryList =
                                                                             new ObservableCollection<MedicalSummaryDTO>(await _medicalSummaryClientServices
                                                                                 .QueryListMedicalDiagnosis(
                                                                                     MedicalSummary));
                                                                         // The first reloaded entry is blanked too, so the
                                                                         // displayed list matches the blanked selection.
                                                                         MedicalSummaryList.FirstOrDefault().CombinationName = string.Empty;

                                                                         MedicalRecordDetail = null;
                                                                         Picture = null;

                                                                         RegisterInfoRecordDto = null;
                                                                         PECode = null;
                                                                         // An existing list is cleared in place rather than
                                                                         // set to null, so the same instance stays bound and
                                                                         // later Add calls in ProjectResultsCmd add to it.
                                                                         ProjectResultsList?.Clear();
                                                                         AllMedicalRecordDetail = null;

                                                                         await MessageBoxServices.ShowMessage("清除成功!");
                                                                     }
                                                                 }
                                                                 catch (Exception e)
                                                                 {
                                                                     await MessageBoxServices.ShowMessage($"清除失败!{e.Message}");
                                                                 }
                                                             }
                                                         }));

        private RelayCommand<string> _openSelectdiagnosisViewCmd;
        /// <summary>
        /// Opens the guidance selection window through OpenSelectdiagnosisView; the string argument
        /// is ignored.
        /// </summary>
        public RelayCommand<string> OpenSelectdiagnosisViewCmd => _openSelectdiagnosisViewCmd ?? (_openSelectdiagnosisViewCmd = new RelayCommand<string>(OpenSelectdiagnosisView));
        /// <summary>
        /// 打开综合指引选择窗口
        /// </summary>
        /// <param name="str"></param>
        async void OpenSelectdiagnosisView(string str)
        {
            // A new view is created on every call, with a view model resolved from the container.
            // The view model receives this screen's MedicalSummaryList instance, so changes to
            // those entries show here too, and PECode goes in as Tjbh. InitAsync completes before
            // DataContext is set. Show is non-modal, so the method returns immediately and several
            // such windows can be open.
            var view = new SelectdiagnosisView();
            var viewModel = IocUnityHelper.Resolve<SelectdiagnosisViewModel>();
            viewModel.MedicalSummaryList = MedicalSummaryList;
            viewModel.Tjbh = this.PECode;
            await viewModel.InitAsync();
            view.DataContext = viewModel;
            view.Show();
        }

        /// <summary>Shows a dialog page in a window of its own, which the page's view model may close.</summary>
        private static void ShowPage(Page page)
        {
            var window = new Window { Title = page.Title, Content = page, Width = 900, Height = 600, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            (page.DataContext as BaseViewModel)?.SetWindow(window);
            window.Show();
        }

        private RelayCommand<string> _combinationNameCmd;
        /// <summary>
        /// Appends the shared CombinationName, as left by a diagnosis pass or AutoSummaryCmd "1",
        /// to the selected summary's name with "、". "Alpha" plus "Beta、Gamma" gives
        /// "Alpha、Beta、Gamma". An empty summary name produces a leading separator, and running the
        /// command twice appends the same names twice.
        /// </summary>
        public RelayCommand<string> CombinationNameCmd => _combinationNameCmd ?? (_combinationNameCmd = new RelayCommand<string>(

                                              async header =>
                                              {
                                                  if (CombinationName != null)
                                                  {
                                                      if (MedicalSummary != null)
                                                      {
                                                          MedicalSummary.CombinationName = $"{MedicalSummary.CombinationName}、{CombinationName}";
                                                      }
                                                  }
                                              }));

        private RelayCommand<string> _dataReceivingCmd;


        /// <summary>
        /// For the argument "DataReceiving", reloads MedicalSummaryList with the selected
        /// MedicalSummary as the query. Success is judged only by a non-empty result, and details,
        /// advices and images are not reloaded.
        /// </summary>
        public RelayCommand<string> DataReceivingCmd => _dataReceivingCmd ??
                                                        (_dataReceivingCmd = new RelayCommand<string>(async header =>
                                                        {
                                                            if (header == "DataReceiving")
                                                            {
                                                                try
                                                                {
                                                                    MedicalSummaryList = new ObservableCollection<MedicalSummaryDTO>(await _medicalSummaryClientServices.QueryListMedicalDiagnosis(MedicalSummary));

                                                                    if (MedicalSummaryList.Count != 0)
                                                                    {
                                                                        await MessageBoxServices.ShowMessage("接收成功!");
                                                                    }
                                                                    else
                                                                    {
                                                                        await MessageBoxServices.ShowMessage("接收失败!");
                                                                    }
                                                                }
                                                                catch (Exception e)
                                                                {
                                                                    await MessageBoxServices.ShowMessage($"系统出错了{e.Message}");
                                                                }
                                                            }
                                                        }));

        private RelayCommand<string> _updateCmd;


        /// <summary>
        /// Performs the same reload as DataReceivingCmd under the argument "Update"; only the
        /// messages differ.
        /// </summary>
        public RelayCommand<string> UpdateCmd => _updateCmd ??
                                                 (_updateCmd = new RelayCommand<string>(async header =>
                                                 {
                                                     if (header == "Update")
                                                     {
                                                         try
                                                         {
                                                             MedicalSummaryList = new ObservableCollection<MedicalSummaryDTO>(await _medicalSummaryClientServices.QueryListMedicalDiagnosis(MedicalSummary));

                                                             if (MedicalSummaryList.Count != 0)
                                                             {
                                                                 await MessageBoxServices.ShowMessage("刷新成功!");
                                                             }
                                                             else
                                                             {
                                                                 await MessageBoxServices.ShowMessage("刷新失败!");
                                                             }
                                                         }
                                                         catch (Exception e)
                                                         {
                                                             await MessageBoxServices.ShowMessage($"系统出错了{e.Message}");
                                                         }
                                                     }
                                                 }));
        private RelayCommand<string> _viewImages;

        public RelayCommand<string> ViewImages
        {
            get
            {
                // Shows an exam image for the project code passed as the argument; a null code
                // does nothing. Only two cases load anything: F008 sets Picture from the current
                // PECode's X-ray file, and F002_MA finds a file under the application path. Every other
                // listed code, and any unknown code, leaves Picture unchanged.
                return this._viewImages ??
                       (this._viewImages =
                           new RelayCommand<string>(async header =>
                           {
                               if (header != null)
                               {
                                   // 确认该项目代码。
                                   switch (header)
                                   {
                                       case "F001":
                                           // 一级检查：身高、体重。
                                           break;

                                       case "F002":
                                           // 尿常规。暂时无图形处理。
                                           break;

                                       case "F003":
                                           // 内科一般检查。暂时无图形处理。

                                           break;

                                       case "F004":
                                           // 听力检查。

                                           break;

                                       case "F005":
                                           // 外科一般检查。暂时无图形处理。

                                           break;

                                       case "F006":
                                           // 幽门螺杆菌。暂时无图形处理。
                                           break;

                                       case "F007":
                                           // 视力检查。

                                           break;

                                       case "F008":
                                           // X线。
                                           var file = $@"\\imageserver.example\{PECode}\F013\{PECode}_F013_1_CR_2.jpg";

                                           // DelayCreation asks WPF to postpone creating the frame
                                           // until it is needed, and the absolute Uri is required
                                           // for a file path. A person without the file keeps the
                                           // current Picture.
                                           if (File.Exists(file)) Picture = BitmapFrame.Create(new Uri(@file, UriKind.Absolute), BitmapCreateOptions.DelayCreation, BitmapCacheOption.Default);
  
                                           break;

                                       case "F009":
                                           // B超。

                                           break;

                                       case "F010":
                                           // CT。

                                           break;

                                       case "F011":
                                           // 病理。暂时无图形处理。
                                           break;

                                       case "F012":
                                           // 内镜。

                                           break;

                                       case "F013":
                                           break;

                                       case "F014":
                                           // 心电图。

                                           break;

                                       case "F015":
                                           // 肺功能。暂时无图形处理。

                                           break;

                                       case "F016":
                                           // 胃肠钡餐。暂时无图形处理。
                                           break;

                                       case "F017":
                                           // 活检报告及病理诊断。暂时无图形处理。
                                           break;

                                       case "F002_MA":
                                           // 查看数据库图片案例
                                           var accessCode = "F002";
                                           // accessCode is fixed to "F002", so projectCode is
                                           // always "MA", and "MA" is what the file name pattern
                                           // below embeds.
                                           var projectCode = accessCode == "F002" ? "MA" : accessCode;

                                           // The first file named *{projectCode}*.jpg in an
                                           // ImageDownload folder under Pacs is shown; with
                                           // none, Picture keeps its current value.
                                           var pacs = @$"{MedicalryConfigHelper.AppPath}\Pacs";
                                           var image = Directory.Exists(pacs)
                                               ? Directory.GetFiles(pacs, $"*{projectCode}*.jpg", SearchOption.AllDirectories).FirstOrDefault(f => Path.GetFileName(Path.GetDirectoryName(f)) == "ImageDownload")
                                               : null;
                                           if (image != null) ReadImageFileCreateShow(image);
                                           break;

                                       default:
                                           break;
                                   }
                               }
                           }));
            }
        }

        /// <summary>
        /// 读取检查图片文件并创建图像资料。
        ///
        /// 输入参数：图像文件。
        /// 输出参数：无。
        /// </summary>
        /// <param name="imgFileName"></param>
        private void ReadImageFileCreateShow(string imgFileName)
        {
            // 读取图像文件至指定的帧缓存。
            Picture =
                   BitmapFrame.Create(new Uri(imgFileName, UriKind.Absolute),
                       BitmapCreateOptions.DelayCreation,
                       BitmapCacheOption.Default);
        }


        /// <summary>
        /// Loads the ECG for the current PECode. A stored image path from GetStoredPicture goes straight
        /// into Picture and no window opens. Without one, an ECG window is shown: a new, disabled
        /// window fetched through ShowAllImagesAsync, or the already open one, refreshed
        /// with the model's TaskId. It reads Application.Current.Windows and creates windows, so it
        /// must run on the UI thread.
        /// </summary>
        public async Task GetElectrocardiograme()
        {
            // Searches every open window in the application for an ECG window; only the first one
            // found is reused.
            ElectrocardiographicDiagnosisImages? imageEditForm = Application.Current.Windows.OfType<ElectrocardiographicDiagnosisImages>().FirstOrDefault();
            // The model is resolved and initialised with PECode on every call, including calls
            // where a stored image makes the window unnecessary.
            var model = IocUnityHelper.Resolve<ElectrocardiographicDiagnosisImagesViewModel>();
                
            model.PECode = PECode;
            await model.InitAsync();

            // FilesCode "F014" selects the ECG entry for GetStoredPicture, and the same code is handed
            // to a newly created window.
            var ecgQuery = new HeadPortraitDTO
            {
                PECode = PECode,
                FilesCode = "F014"
            };
            var result = await _headPortraitClientServices.GetStoredPicture(ecgQuery);
           
            // A null or empty ImagePath means no stored image and leads to the window path;
            // otherwise the converter builds the frame from that path.
            if (!string.IsNullOrEmpty(result.ImagePath))
            {
                Picture =
                    Converter.JpgForBitmapFrame(result.ImagePath);
            }
            else
            {
                if (imageEditForm == null)
                {
                    // A new window gets the fresh model, PECode and FilesCode, and IsEnabled
                    // false, so it displays the ECG without accepting input.
                    imageEditForm = new ElectrocardiographicDiagnosisImages { ViewModel = model, PECode = PECode, FilesCode = ecgQuery.FilesCode, IsEnabled = false };
                    await model.ShowAllImagesAsync();
                }
                else
                {
                    // The open window is handed the fresh model, so it shows this person's ECG.
                    imageEditForm.ViewModel = model;
                    imageEditForm.PECode = PECode;
                    await model.ShowImageAsync(model.TaskId);
                }

                imageEditForm.Show();
            }
        }

        /// <summary>
        /// Holds the code last entered in DetailedCmd, with control characters stripped. It keys
        /// the ECG lookup, the TJBH fallback, AutoSummaryCmd's no-list path and the guidance
        /// window. It is set to null when a code is not found or a record is cleared.
        /// </summary>
        public virtual string PECode { get; set; }
        /// <summary>
        /// 检查项目信息
        /// </summary>
        public virtual ObservableCollection<TJProjectCodeDTO> ProjectInformationList { get; set; }

        //检查诊断列表
        public virtual ObservableCollection<MedicalAdviceDTO> MedicalAdvicesList { get; set; }

        ///检查项目建议
        public virtual List<MedicalAdviceDTO> MedicalAdvices { get; set; }

        /// <summary>
        /// Retrieval rules loaded by InitAsync. Each rule supplies ReferenceValue and Op to Compare
        /// and is itself the query for the diagnoses it triggers.
        /// </summary>
        public virtual List<AutomaticDiagnosisRetrievalDTO> AutomaticDiagnosisRetrievalDtos { get; set; }

        /// <summary>
        /// Loaded by InitAsync; the diagnosis passes query the statistics service per rule instead
        /// of reading this list.
        /// </summary>
        public virtual List<AutomaticDiagnosisStatisticsDTO> AutomaticDiagnosisStatistics { get; set; }

        /// <summary>
        /// 检验检查列表
        /// </summary>
        public virtual ObservableCollection<MedicalRecordDetailDTO> MedicalRecordDetail { get; set; }

        /// <summary>
        /// A single image slot shared by ViewImages, ReadImageFileCreateShow and the ECG path, so
        /// whichever ran last is shown; DelSummaryCmd sets it to null.
        /// </summary>
        public virtual System.Windows.Media.ImageSource Picture { get; set; }


        /// <summary>
        /// 检验所有人员信息
        /// </summary>
        public virtual ObservableCollection<HREmployeeDTO> EmployeeDtos { get; set; }

        /// <summary>
        /// Set only when a doctor code resolves to an employee. Neither the clear command nor an
        /// unmatched code resets it.
        /// </summary>
        public virtual string ExaminationDoctor { get; set; }

        /// <summary>
        /// Accumulator for automatic-diagnosis names. It is reset at the start of each pass and
        /// read by CombinationNameCmd, and it also receives AutoSummaryCmd "1" output when no
        /// summary is selected.
        /// </summary>
        public virtual string CombinationName { get; set; }

        /// <summary>
        /// 检查表展示
        /// </summary>
        public virtual Visibility Inspection { get; set; } = Visibility.Visible;

        /// <summary>
        /// 功能检查表展示
        /// </summary>
        public virtual Visibility Examine { get; set; } = Visibility.Hidden;

        /// <summary>
        /// 功能检查表展示
        /// </summary>
        public virtual Visibility Function { get; set; } = Visibility.Hidden;

        /// <summary>
        /// X线检查表展示
        /// </summary>
        public virtual Visibility ChestRadiograph { get; set; } = Visibility.Hidden;

        /// <summary>
        /// 所有检验检查
        /// </summary>
        public virtual ObservableCollection<MedicalRecordDetailDTO> AllMedicalRecordDetail { get; set; }

        /// <summary>
        /// Combination projects of the current record, built from comma-separated codes through
        /// GetResultTerms. Some commands replace the collection and others Add to or Clear the existing
        /// one, so views should bind to the property rather than keep a reference to one instance.
        /// </summary>
        public virtual ObservableCollection<ProjectResultsDTO> ProjectResultsList { get; set; }

        /// <summary>
        /// 是否体检检查
        /// </summary>
        public virtual bool ResultType { get; set; } = false;

        /// <summary>
        /// 检查字典
        /// </summary>
        public virtual List<PECodeDictDTO> CodeDictList { get; set; }

        /// <summary>
        /// 人员信息
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoRecordDto { get; set; }

        /// <summary>
        /// 检验方法判定标志
        /// </summary>
        public virtual List<PECodeDictDTO> ResultJudgmentMark { get; set; }

        /// <summary>
        /// 科室
        /// </summary>
        public virtual List<DepartmentCodeDTO> Dept { get; set; }

        /// <summary>
        /// 检验方法判定标志文本
        /// </summary>
        public virtual List<string> ResultJudgmentMarkText { get; set; }

        /// <summary>
        /// 检验检查诊断列表
        /// </summary>
        public virtual ObservableCollection<MedicalSummaryDTO> MedicalSummaryList { get; set; }

        /// <summary>
        /// 检验检查诊断
        /// </summary>
        public virtual MedicalSummaryDTO MedicalSummary { get; set; }

        /// <summary>
        /// 检验检查诊断弃检
        /// </summary>
        public virtual MedicalSummaryDTO AbandonedMedicalSummary { get; set; }

        /// <summary>
        /// 结果展示
        /// </summary>
        public virtual Visibility VisibilityResult { get; set; } = Visibility.Hidden;

        /// <summary>
        /// 建议展示
        /// </summary>
        public virtual Visibility VisibilityMedicalAdvice { get; set; } = Visibility.Hidden;
    }
}
