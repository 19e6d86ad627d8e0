/*
 * Image conversions for the view models: JpgForBitmapFrame reads an image file into a frame
 * that can be shown and outlives the file stream.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace VELRINIX.PEIS.PEClient.Common
{
    public static class Converter
    {
        public static BitmapFrame JpgForBitmapFrame(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
