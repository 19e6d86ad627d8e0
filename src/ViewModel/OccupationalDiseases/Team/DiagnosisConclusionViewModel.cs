/*
 * Lists ZY-coded registrations by arrival date and, for the opened person, turns saved
 * occupational-disease conclusion rows into check flags, checked diagnosis tree nodes and free
 * text, then turns these back into rows on save. DetailedCmd loads the registration, archive, risk
 * factors, two diagnosis trees built by treeSelects, the name lookup CodeDictList and the saved
 * rows. Contraindications and Suspected then parse stored text into tree checks plus leftover
 * text. SaveCmd reads the same flags, trees and texts, and relies on DetailedCmd having set
 * RegisterInfoRecordDto, both trees and CodeDictList. A successful save sends a notification
 * through the messenger.
 */
using DevExpress.Mvvm;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Dict;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.MedicalArchive;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.OccupationalDiseases;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.PE;
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Register;
using VELRINIX.PEIS.DTO;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using VELRINIX.PEIS.PEClient.Model;
using VELRINIX.PEIS.PEClient.ViewModel;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;
using MiniExcelLibs;
using NPOI.SS.Formula.Functions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases.Team
{
    public partial class DiagnosisConclusionViewModel : BaseViewModel
    {
        private readonly MedicalAppointmentClientServices _medicalAppointmentClientServices;
        /// <summary>
        /// Same service type as _medicalRegisterClientServices. Each is injected separately, and
        /// both load the registration by PECode in DetailedCmd.
        /// </summary>
        private readonly PatientRegisterClientServices _patientRegisterClientServices;
        private readonly BadrsnsClientServices _occupationalDiseaseBadrsnsClientServices;
        private readonly BadrsnsResultClientServices _badrsnsResultClientServices;
        private readonly PECodeDictClientServices _codeDictClientServices;
        private readonly PatientRegisterClientServices _medicalRegisterClientServices;
        private readonly MedicalArchiveClientServices _medicalArchiveClientServices;

        public DiagnosisConclusionViewModel(UnitClientServices unitClientServices, UnitDeptCodeClientServices unitDeptCodeClientServices,
             VELRINIX.PEIS.ClientInfrastructure.ClientServices.Unit.UnitGroupClientServices unitGroupClientServices, MedicalAppointmentClientServices medicalAppointmentClientServices, PatientRegisterClientServices patientRegisterClientServices, BadrsnsClientServices occupationalDiseaseBadrsnsClientServices, BadrsnsResultClientServices badrsnsResultClientServices, PECodeDictClientServices codeDictClientServices, PatientRegisterClientServices medicalRegisterClientServices, MedicalArchiveClientServices medicalArchiveClientServices, GeneralMedicalExaminationContentClientServices generalMedicalExaminationContentClientServices)
        {
            GeneralMedicalExaminationContentClientServices = generalMedicalExaminationContentClientServices;
            _medicalAppointmentClientServices = medicalAppointmentClientServices;
            _patientRegisterClientServices = patientRegisterClientServices;
            _occupationalDiseaseBadrsnsClientServices = occupationalDiseaseBadrsnsClientServices;
            _badrsnsResultClientServices = badrsnsResultClientServices;
            _codeDictClientServices = codeDictClientServices;
            _medicalRegisterClientServices = medicalRegisterClientServices;
            _medicalArchiveClientServices = medicalArchiveClientServices;
        }

        public async Task InitOccupationalDiseaseSearch()
        {
            // Dates are compared as yyyy-MM-dd text, so DateStart and DateEnd are both inclusive
            // whole days. Only PECodes beginning with ZY are returned.
            var timeSearch = $@"SELECT * FROM [dbo].[RegisterInfo_OccupationalDiseaseView] WHERE  IdSarchType='ProjectCodeFilter' AND  ( CONVERT(VARCHAR(100),RealityDate, 23)>='{OccupationalDiseaseSearchDto.DateStart.ToString("yyyy-MM-dd")}') AND
                        (CONVERT(VARCHAR(100),RealityDate, 23)<='{OccupationalDiseaseSearchDto.DateEnd.ToString("yyyy-MM-dd")}') AND PECode LIKE 'ZY%'";
            // The list is replaced with a new collection before the query is awaited, rather than
            // cleared.
            RegisterInfoSearchDtoList = new ObservableCollection<RegisterInfoSearchDTO>();
            var result = await GeneralMedicalExaminationContentClientServices.GetAllRegisterInfoAsync(timeSearch);
            foreach (var registerInfo in result)
            {
                RegisterInfoSearchDtoList.Add(registerInfo);
            }
        }

        public RelayCommand<RegisterInfoSearchDTO> DetailedCmd => new RelayCommand<RegisterInfoSearchDTO>(async (registerInfoDto) =>
        {
            try
            {
                // 新载入的人员从空白结论开始，不沿用上一人员的勾选与文本
                IsNoabnormal = Reviewcheck = OtherDiseasescheck = false;
                // The free texts are reset here, but Contraindicationscheck and Suspectedcheck are
                // not, so they keep their values from the previous person.
                OtherDiseasesText = ContraindicationsNameTxt = SuspectedTxt = null;
                // Both calls fetch the registration for the same PECode. Later steps use
                // RegisterInfoRecordDto.PECode.
                RegisterInfoRecordDto = await _patientRegisterClientServices.GetPatientRegisterInfoByPECodeAsync(registerInfoDto.PECode);
                MedicalRegisterDTO = await _medicalRegisterClientServices.GetPatientRegisterInfoByPECodeAsync(registerInfoDto.PECode);
                //请求病历档案
                MedicalArchiveDto = await _medicalArchiveClientServices.GetMedicalArchiveByPECodeAsync(registerInfoDto.PECode);

                // The service's risk factors come first. Twelve fixed entries with Badrsnsdict "0"
                // are then appended on every open.
                RiskFactorsList = new ObservableCollection<BadrsnsDTO>(await _occupationalDiseaseBadrsnsClientServices.GetTBadrsnsListAsync(RegisterInfoRecordDto.PECode));
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "噪声" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "锰及其无机化合物（换算成锰）" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "其他" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "氯苯" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "苯" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "紫外线" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "微波" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "己内酰胺" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "砷及其无机化合物（换算成砷）" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "硝基苯" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "苯胺" });
                RiskFactorsList.Add(new BadrsnsDTO { Badrsnsdict = "0", Badrsnex = "高温" });
                var codeDictList = await _codeDictClientServices.GetPECodeDictClientListAsync("DIAGNOSIS_TYPE");
                // Dictionary entries whose Code starts with "4" are left out of both trees; the
                // check reads only the first character of Code.
                string[] excludedPrefixes = { "4" };
                // treeSelects runs once per tree, so the two trees hold separate node objects.
                // First takes the root with the highest Sortord; if no root exists, it throws and
                // the catch below shows its message.
                ContraindicationsList = treeSelects(codeDictList.Where(x => !excludedPrefixes.Contains(x.Code.Substring(0, 1))).ToList()).First();
                SuspectedList = treeSelects(codeDictList.Where(x => !excludedPrefixes.Contains(x.Code.Substring(0, 1))).ToList()).First();
                // CodeDictList maps diagnosis names to codes, both for parsing saved text and for
                // writing names back on save.
                CodeDictList = await _codeDictClientServices.GetTestDiagnosisBookMarkAsync(7, "DIAGNOSIS_ITEM");
                //职业病结论主表

                badrsnsResultDtos = await _badrsnsResultClientServices.GetTbBadrsnsResultListAsync(RegisterInfoRecordDto.PECode);


                // With no saved rows, a single OTHERS row with no text is used. Traced through the
                // checks below, that row sets OtherDiseasescheck to true and leaves
                // OtherDiseasesText null.
                if (badrsnsResultDtos.Count == 0)
                {
                    badrsnsResultDtos = new List<BadrsnsResultDTO>()
                  {
                               new BadrsnsResultDTO () { PECode = RegisterInfoRecordDto.PECode, Badrsnsresultdict = "OTHERS" }
                   };


                }

                //其他病
                var other = badrsnsResultDtos.FirstOrDefault(x => x.Badrsnsresultdict == "OTHERS");

                // Two exact texts count as no abnormality and set IsNoabnormal. Any other OTHERS
                // text, including null or empty, sets OtherDiseasescheck.
                if (other != null && (other.Badrsnsresultex == "本人未诉异常;无症状及体征体征;未见与职业相关临床表现" || other.Badrsnsresultex == "未见异常"))
                {
                    IsNoabnormal = true;

                }
                else if (other != null)
                {
                    OtherDiseasescheck = true;
                   
                }
                if (other != null)
                {
                    // The text box is filled only for texts other than those two. For example, "X"
                    // shows X, while "未见异常" leaves it empty.
                    if (other.Badrsnsresultex != "本人未诉异常;无症状及体征体征;未见与职业相关临床表现" && other.Badrsnsresultex != "未见异常")
                    {
                        OtherDiseasesText = other.Badrsnsresultex;
                    }
                }
                else
                {
                   // Reached only when rows exist but none has the key OTHERS, because an empty
                   // result was given an OTHERS row above.
                   Reviewcheck = true;
                }


                //禁忌症
                var contraindications = badrsnsResultDtos.FirstOrDefault(x => x.Badrsnsresultdict == "CONTRAINDICATIONS");

                // Only the first CONTRAINDICATIONS row is parsed; an empty text is skipped and the
                // tree stays unchecked.
                if (contraindications != null && contraindications.Badrsnsresultex != "" )
                {
                    Contraindications(contraindications.Badrsnsresultex);
                }


                //疑似职业病
                var suspected = badrsnsResultDtos.FirstOrDefault(x => x.Badrsnsresultdict == "SUSPECTED");

                // Likewise, only the first SUSPECTED row is parsed into the suspected tree.
                if (suspected != null && suspected.Badrsnsresultex != "")
                {
                    Suspected(suspected.Badrsnsresultex);
                }



            }
            catch (Exception ex)
            {
                // Any exception during the load ends here. Properties assigned before it keep
                // their new values.
                VELRINIX.PEIS.Core.Helper.ExceptionCapture.Capture(ex);
                MessageBox.Show("没有获取到职业病结论,或者检查体检编号", "检查体检编号", MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        );

        /// <summary>
        /// Builds a two-level tree. Roots are entries whose SuperiorCode is "-1"; each root's
        /// children are the entries whose SuperiorCode equals that root's Code. Both levels are
        /// sorted by Sortord descending, and deeper entries are not included. For example, roots R1
        /// (Sortord 2) and R2 (Sortord 5) put R2 first.
        /// </summary>
        public ObservableCollection<CodeDictTreeModel> treeSelects(List<PECodeDictDTO> query)
        {
            ObservableCollection<CodeDictTreeModel> codeDictTree = null;


            List<PECodeDictDTO> leftClasses = query.Where(x => x.SuperiorCode == "-1").OrderByDescending(x => x.Sortord).ToList();
            codeDictTree = new ObservableCollection<CodeDictTreeModel>();
            for (int i = 0; i < leftClasses.Count; i++)
            {
                CodeDictTreeModel codeDictTreeModel = new CodeDictTreeModel();
                codeDictTreeModel.Code = leftClasses[i].Code;
                codeDictTreeModel.Name = leftClasses[i].Name;
                codeDictTreeModel.Children = new ObservableCollection<CodeDictTreeModel>();


                // Children are found by scanning the whole list once per root.
                List<PECodeDictDTO> children = query.Where(x => x.SuperiorCode == leftClasses[i].Code).OrderByDescending(x => x.Sortord).ToList();
                // A root without children gets a copy of itself as its only child, so it can still
                // be checked. The copy has no PEDepartmentBookMarkDTO, and SaveCmd writes only
                // children that have one, so a check on that copy is not saved.
                if (children.Count == 0)
                {
                    codeDictTreeModel.Children.Add(new CodeDictTreeModel()
                    {
                        Code = leftClasses[i].Code,
                        Name = leftClasses[i].Name,

                        Children = new ObservableCollection<CodeDictTreeModel>()


                    });

                }
                for (int m = 0; m < children.Count; m++)
                {
                    CodeDictTreeModel childTreeModel = new CodeDictTreeModel();
                    // SaveCmd uses the dictionary entry kept on the child to look up the name it
                    // writes.
                    childTreeModel.PEDepartmentBookMarkDTO = children[m];
                    childTreeModel.Code = children[m].Code;
                    childTreeModel.Name = children[m].Name;
                    childTreeModel.Children = new ObservableCollection<CodeDictTreeModel>();

                    codeDictTreeModel.Children.Add(childTreeModel);
                }
                codeDictTree.Add(codeDictTreeModel);
            }

            return codeDictTree;
        }


        /// <summary>
        /// 禁忌证
        /// </summary>
        /// <param name="tabooName"></param>
        public void Contraindications(string tabooName)
        {
            try
            {
                var ContraindicationsIliness = "";
                // Text is split on spaces and then on ';'. This takes apart both the
                // space-separated names SaveCmd writes for this row and ';'-joined free text.
                string[] info = tabooName.Split(' ');
                foreach (var item in info)
                {
                    List<string> iliness = item.Split(';').ToList();
                    foreach (var itemInfo in iliness)
                    {
                        // Names are matched exactly, without trimming. A match checks every child
                        // with that dictionary code; an unmatched non-blank piece is kept as free
                        // text with a leading ';'. For example, "A;B C" with only A in
                        // CodeDictList checks A and leaves ";B;C".
                        var dictEntry = CodeDictList.FirstOrDefault(x => x.Name == itemInfo);
                        if (dictEntry != null)
                        {
                            var SelectTrees = ContraindicationsList.Children.Where(r => r.Code == dictEntry.Code).ToList();
                            foreach (var SelectTree in SelectTrees)
                            {
                                SelectTree.IsChcek = true;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(itemInfo))
                        {
                            ContraindicationsIliness += ";" + itemInfo;
                        }
                    }
                }
                // The leftover text replaces ContraindicationsNameTxt; it is empty when every
                // piece matched.
                ContraindicationsNameTxt = ContraindicationsIliness;
            }
            catch
            {
                // An exception while parsing shows this warning. Nodes checked before it stay
                // checked, and the text is not updated.
                VELRINIX.PEIS.Core.Helper.PopupMessageHelper.ShowWarnMessage("禁忌证有不符合归纳的诊查项目,具体原因请联系管理员");
            }

        }


        /// <summary>
        /// 疑似职业病
        /// </summary>
        /// <param name="suspectedNames"></param>
        public void Suspected(string suspectedNames)
        {
            try
            {
                var suspectedIliness = "";

                // Same parsing as Contraindications, except that each piece is trimmed before
                // lookup. A piece with surrounding tabs or line breaks still matches, while the
                // untrimmed piece is what goes into the free text.
                string[] info = suspectedNames.Split(' ');
                foreach (var item in info)
                {
                    List<string> iliness = item.Split(';').ToList();
                    foreach (var itemInfo in iliness)
                    {
                        var dictEntry = CodeDictList.FirstOrDefault(x => x.Name == itemInfo.Trim());
                        if (dictEntry != null)
                        {
                            var SelectTrees = SuspectedList.Children.Where(r => r.Code == dictEntry.Code).ToList();
                            foreach (var SelectTree in SelectTrees)
                            {
                                SelectTree.IsChcek = true;
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(itemInfo))
                        {
                            suspectedIliness += ";" + itemInfo;
                        }
                    }
                }
                // SuspectedTxt receives the leftovers; for example, ";B;C" for "A;B C" when only A
                // is known.
                SuspectedTxt = suspectedIliness;
            }
            catch
            {
                VELRINIX.PEIS.Core.Helper.PopupMessageHelper.ShowWarnMessage("疑似职业病有不符合归纳的诊查项目,具体原因请联系管理员");
            }

        }

        #region 保存职业病结论
        public RelayCommand<PECodeDictDTO> SaveCmd => new RelayCommand<PECodeDictDTO>(async code =>
        {
            // The first row follows the first flag that is set, in the order IsNoabnormal,
            // Reviewcheck, then the rest. With both IsNoabnormal and Reviewcheck on, the
            // no-abnormality row is written. Each branch replaces the list, so the rows loaded in
            // DetailedCmd are not sent back.
            if (IsNoabnormal)
            {
                badrsnsResultDtos = new List<BadrsnsResultDTO>()
                  {
                               new BadrsnsResultDTO () { PECode = RegisterInfoRecordDto.PECode, Badrsnsresultdict = "OTHERS" ,Badrsnsresultex=PEIS.Core.Helper.CommonData.NoAbnormality}
                   };
            }
            else if (Reviewcheck)
            {

                // Writes OTHERS with an empty text. Traced through DetailedCmd, reloading that row
                // sets OtherDiseasescheck, not Reviewcheck, and shows an empty text.
                badrsnsResultDtos = new List<BadrsnsResultDTO>()
                  {
                               new BadrsnsResultDTO () { PECode = RegisterInfoRecordDto.PECode, Badrsnsresultdict = "OTHERS" ,Badrsnsresultex=""}
                   };
            }
            else
            {
                //身体检查异常提示
                if (string.IsNullOrEmpty(OtherDiseasesText))
                {
                    // With no other-disease text, the user is asked to confirm. The save goes on
                    // only when the answer equals MessageBoxResult.OK; otherwise it returns before
                    // anything is sent.
                    var results = ShowMessageBoxYesOrNo("身体检查异常提示", "未选择其他疾病或异常，暂时不能确定正常结果提示。");
                    if (results != MessageBoxResult.OK)
                    {
                        return;
                    }
                }
                // Without OtherDiseasescheck, the text is written under the SUSPECTED key instead
                // of OTHERS.
                string OtherDiseases = OtherDiseasescheck == true ? "OTHERS" : "SUSPECTED";
                badrsnsResultDtos = new List<BadrsnsResultDTO>()
                  {
                               new BadrsnsResultDTO () { PECode = RegisterInfoRecordDto.PECode, Badrsnsresultdict = OtherDiseases ,Badrsnsresultex=OtherDiseasesText}
                   };


            }
            //禁忌症
            var baDrsnsResultDto = new BadrsnsResultDTO
            {
                PECode = RegisterInfoRecordDto.PECode,
                Badrsnsresultdict = Contraindicationscheck == true ? "SUSPECTED" : "CONTRAINDICATIONS",
                Badrsnsresultex = Contraindicationscheck == true ? SuspectedTxt : ContraindicationsNameTxt
            };
            // With Contraindicationscheck set, this row takes the SUSPECTED key with SuspectedTxt
            // plus the checked suspected names. Otherwise it takes ContraindicationsNameTxt plus
            // the checked contraindication names. Each name is followed by a space, the separator
            // Contraindications splits on when loading. For example, with no free text and nodes A
            // and C checked, the result is "A C ".
            if (Contraindicationscheck == false)
            {
                ContraindicationsList.Children.ToList().ForEach(info =>
                {
                    if (info.PEDepartmentBookMarkDTO != null && info.IsChcek == true)
                    {
                        // Names are looked up by the code of the stored dictionary entry. Only
                        // children built from a real entry are written.
                        baDrsnsResultDto.Badrsnsresultex += CodeDictList.Find(l => l.Code == info.PEDepartmentBookMarkDTO.Code).Name + " ";
                    }
                });
            }
            else
            {
                SuspectedList.Children.ToList().ForEach(info =>
                {
                    if (info.PEDepartmentBookMarkDTO != null && info.IsChcek == true)
                    {
                        baDrsnsResultDto.Badrsnsresultex += CodeDictList.Find(l => l.Code == info.PEDepartmentBookMarkDTO.Code).Name + " ";
                    }
                });
            }


            //疑似职业病
            var  suDto = new BadrsnsResultDTO();
            // The SUSPECTED row is always added. With Suspectedcheck it holds SuspectedTxt;
            // otherwise it holds the checked suspected names, each followed by ';', such as
            // "A;C;", or null when none is checked.
            if (Suspectedcheck == true)
            {
                suDto.PECode = RegisterInfoRecordDto.PECode;
                suDto.Badrsnsresultdict = "SUSPECTED";
                suDto.Badrsnsresultex = SuspectedTxt;


            }
            else
            {
                suDto.PECode = RegisterInfoRecordDto.PECode;
                suDto.Badrsnsresultdict = "SUSPECTED";
                SuspectedList.Children.ToList().ForEach(info =>
                {
                    if (info.PEDepartmentBookMarkDTO != null && info.IsChcek == true)
                    {
                        suDto.Badrsnsresultex += CodeDictList.Find(l => l.Code == info.PEDepartmentBookMarkDTO.Code).Name + ";";
                    }
                });

            }

            // Every save sends three rows for the PECode: the row chosen first, the
            // contraindication row, and a SUSPECTED row. Loading reads only the first row per key.
            badrsnsResultDtos.Add(baDrsnsResultDto);
            badrsnsResultDtos.Add(suDto);


            // A null result is reported as a failed save, and no notification is sent.
            var badrsnsResultDto = await _badrsnsResultClientServices.SaveTBadrsnsResultAsync(badrsnsResultDtos);
            if (badrsnsResultDto == null)
            {
                VELRINIX.PEIS.Core.Helper.PopupMessageHelper.ShowWarnMessage("保存职业病失败!");
                return;
            }
            else
            {
                // Sent with the text 刷新职业结论等级 and the token 职业病结论等级, so only recipients registered
                // for that token receive it. The content is RegisterInfoSearchDto.
                MessengerInstance.Send(new NotificationMessage<RegisterInfoDTO>(RegisterInfoSearchDto, "刷新职业结论等级"), "职业病结论等级");
            }



        });
        #endregion


        public virtual ObservableCollection<RegisterInfoSearchDTO> RegisterInfoSearchDtoList { get; set; } = new ObservableCollection<RegisterInfoSearchDTO>();

        /// <summary>
        /// Starts as an empty RegisterInfoDTO, and is the content of the save notification.
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoSearchDto { get; set; } = new RegisterInfoDTO();

        /// <summary>
        /// Rebuilt each time a person is opened.
        /// </summary>
        public virtual ObservableCollection<BadrsnsDTO> RiskFactorsList { get; set; }
        public virtual string OtherDiseasesTxt { get; set; } = PEIS.Core.Helper.CommonData.NoAbnormality;
        /// <summary>
        /// "未见异常" is one of the two texts DetailedCmd treats as no abnormality.
        /// </summary>
        public virtual string NoAbnormalityWasFoundTxt { get; set; } = "未见异常";
        public virtual string ReviewTxt { get; set; }
        /// <summary>
        /// Free text for the first saved row. DetailedCmd fills it from the OTHERS row, and SaveCmd
        /// writes it back.
        /// </summary>
        public virtual string OtherDiseasesText { get; set; }
        /// <summary>
        /// Root node returned by treeSelects. Only its Children are checked when loading and read
        /// when saving.
        /// </summary>
        public virtual CodeDictTreeModel ContraindicationsList { get; set; }


        public virtual CodeDictTreeModel SuspectedList { get; set; }
        public virtual bool IsNoabnormal { get; set; }

        public virtual bool Reviewcheck { get; set; }

        public virtual bool OtherDiseasescheck { get; set; }

        /// <summary>
        /// When true, the second saved row uses the SUSPECTED key instead of CONTRAINDICATIONS.
        /// </summary>
        public virtual bool Contraindicationscheck { get; set; }

        /// <summary>
        /// When true, the third row takes SuspectedTxt instead of the checked tree names.
        /// </summary>
        public virtual bool Suspectedcheck { get; set; }
        /// <summary>
        /// Leftover contraindication text from loading, with each piece prefixed by ';'.
        /// </summary>
        public virtual string ContraindicationsNameTxt { get; set; }
        public virtual string SuspectedTxt { get; set; }
        /// <summary>
        /// Name-to-code lookup from the DIAGNOSIS_ITEM request, used both when parsing and when
        /// saving.
        /// </summary>
        public virtual List<PECodeDictDTO> CodeDictList { get; set; }
        /// <summary>
        /// 既往史
        /// </summary>
        public virtual ObservableCollection<PECodeDictDTO> PECodeDictDTOs { get; set; }

        /// <summary>
        /// 现有症状          
        /// </summary>
        public virtual ObservableCollection<PECodeDictDTO> PECodeDictDTOs1 { get; set; }
        /// <summary>
        /// Holds the loaded rows after DetailedCmd, and is replaced by the rows built in SaveCmd.
        /// </summary>
        public virtual List<BadrsnsResultDTO> badrsnsResultDtos { get; set; }

        /// <summary>
        /// Set in DetailedCmd; its PECode is written into every saved row.
        /// </summary>
        public virtual RegisterInfoDTO RegisterInfoRecordDto
        {
            set; get;
        }





        /// <summary>检索条件（到检日期起止）</summary>
        public virtual RegisterInfoSearchDTO OccupationalDiseaseSearchDto { get; set; } = new RegisterInfoSearchDTO { DateStart = DateTime.Today, DateEnd = DateTime.Today };

        /// <summary>登记查询服务</summary>
        public GeneralMedicalExaminationContentClientServices GeneralMedicalExaminationContentClientServices { get; }

        /// <summary>所选人员的登记</summary>
        public virtual RegisterInfoDTO MedicalRegisterDTO { get; set; }

        /// <summary>所选人员的档案</summary>
        public virtual MedicalArchiveDTO MedicalArchiveDto { get; set; }
    }
}
