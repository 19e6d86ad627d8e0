/*
 * View model of the ECG images window: finds the files related to one examination code through the
 * document-file services and decodes their Base64 content into the images the window shows.
 */
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture;
using VELRINIX.PEIS.ClientInfrastructure.Helpers;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;

namespace VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases
{
    public class ElectrocardiographicDiagnosisImagesViewModel : BaseViewModel
    {
        private readonly DOCFilesRelaClientServices _docFilesRelaClientServices;
        private readonly DOCFilesClientServices _docFilesClientServices;
        /// <summary>
        /// Starts empty, so ShowAllImagesAsync before InitAsync shows nothing; each InitAsync
        /// replaces the list rather than adding to it.
        /// </summary>
        private List<DOCFilesRelaDTO> _relaList = new List<DOCFilesRelaDTO>();

        public ElectrocardiographicDiagnosisImagesViewModel(DOCFilesRelaClientServices docFilesRelaClientServices, DOCFilesClientServices docFilesClientServices)
        {
            _docFilesRelaClientServices = docFilesRelaClientServices;
            _docFilesClientServices = docFilesClientServices;
        }

        /// <summary>体检编号</summary>
        public string PECode { get; set; }

        /// <summary>当前显示的文件编号（最后一个关联文件）</summary>
        public string TaskId { get; set; }

        /// <summary>显示的图片</summary>
        public ObservableCollection<ImageSource> Images { get; } = new ObservableCollection<ImageSource>();

        /// <summary>读取体检编号关联的文件，TaskId 取最后一个</summary>
        public async Task InitAsync()
        {
            // An empty PECode skips the service call and a null answer becomes an empty list, so
            // _relaList is never null when ShowAllImagesAsync loops over it.
            _relaList = string.IsNullOrEmpty(PECode) ? new List<DOCFilesRelaDTO>() : (await _docFilesRelaClientServices.GetDOCFilesRelaList(PECode) ?? new List<DOCFilesRelaDTO>());
            // With no related files TaskId becomes null, and ShowImageAsync(null) then only clears
            // Images.
            TaskId = _relaList.LastOrDefault()?.DOC_FILES_ID;
        }

        /// <summary>加载全部关联文件的图片</summary>
        public async Task ShowAllImagesAsync()
        {
            // Clearing first makes each call replace what an earlier call showed instead of
            // appending to it.
            Images.Clear();
            foreach (var rela in _relaList)
            {
                // Files are awaited one at a time, so Images follows the order of the relation
                // list; files without content are skipped.
                var image = await LoadImage(rela.DOC_FILES_ID);
                if (image != null) Images.Add(image);
            }
        }

        /// <summary>只显示一个文件的图片</summary>
        public async Task ShowImageAsync(string taskId)
        {
            Images.Clear();
            var image = await LoadImage(taskId);
            if (image != null) Images.Add(image);
        }

        /// <summary>
        /// Returns null for an empty id, a missing file or an empty FILE_BASE64, and both callers
        /// drop a null instead of adding it.
        /// </summary>
        private async Task<ImageSource> LoadImage(string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            DOCFilesDTO docFile = await _docFilesClientServices.GetDOCFiles(id);
            if (docFile == null || string.IsNullOrEmpty(docFile.FILE_BASE64)) return null;
            // Invalid Base64 makes Convert.FromBase64String throw a FormatException, which is not
            // caught here and leaves Images with only the files loaded so far.
            return Convert.FromBase64String(docFile.FILE_BASE64).ImageSourceFromBytes();
        }
    }
}
