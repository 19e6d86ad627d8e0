/*
 * Builds a displayable image from the bytes of a stored picture (null when there are none).
 */
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace VELRINIX.PEIS.ClientInfrastructure.Helpers
{
    public static class ImageSourceExtensions
    {
        public static ImageSource ImageSourceFromBytes(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            var image = new BitmapImage();
            using (var stream = new MemoryStream(bytes))
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
            }
            image.Freeze();
            return image;
        }
    }
}
