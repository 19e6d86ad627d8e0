/*
 * Shows the picture attached to one combined examination item. It looks up the file relations for
 * the examination code, picks the one for the given combination number, fetches that file, and
 * decodes its Base64 content into an image exposed through the notifying Picture property.
 */
using VELRINIX.PEIS.ClientInfrastructure.ClientServices.Picture;
using VELRINIX.PEIS.DTO.BookingSystem.PE;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VELRINIX.PEIS.PEClient.ViewModel
{
    public class PhysicalexaminationinspectionModel : BaseViewModel
    {
        private DOCFilesRelaClientServices _docFilesRelaClientServices;
        private DOCFilesClientServices _docFilesClientServices;

        public PhysicalexaminationinspectionModel(DOCFilesRelaClientServices docFilesRelaClientServices, DOCFilesClientServices docFilesClientServices)
        {
            _docFilesRelaClientServices = docFilesRelaClientServices;
            _docFilesClientServices = docFilesClientServices;
        }

        /// <summary>
        /// 加载体检项目图片
        /// </summary>
        /// <param name="peCode"></param>
        /// <param name="combinationNumber"></param>
        public async Task GetPictures(string peCode, string combinationNumber)
        {
            // The previous examination's picture is cleared first, so it is never shown under
            // another code.
            Picture = null;
            List<DOCFilesRelaDTO> relaList = await _docFilesRelaClientServices.GetDOCFilesRelaList(peCode);
            DOCFilesRelaDTO rela = relaList?.FirstOrDefault(t => t.COMBINATION_NUMBER == combinationNumber);
            // Any missing link (a null list, no matching relation, no file or empty content)
            // returns early and leaves no picture.
            if (rela == null) return;

            DOCFilesDTO docFile = await _docFilesClientServices.GetDOCFiles(rela.DOC_FILES_ID);
            if (docFile == null || string.IsNullOrEmpty(docFile.FILE_BASE64)) return;

            BitmapImage image = new BitmapImage();
            // Invalid Base64 makes Convert.FromBase64String throw a FormatException.
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(docFile.FILE_BASE64)))
            {
                image.BeginInit();
                // OnLoad reads the whole image during EndInit, which is why the stream can be
                // disposed when the using block ends. With the default option, decoding could
                // reach the stream after it is closed.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            Picture = image;
        }

        private ImageSource _picture;
        /// <summary>
        /// 图片
        /// </summary>
        public virtual ImageSource Picture
        {
            get { return _picture; }
            set
            {
                _picture = value;
                RaisePropertyChanged();
            }
        }
    }
}
