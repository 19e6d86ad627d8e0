/*
 * ECG images window (code only): lists the images of its ElectrocardiographicDiagnosisImagesViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using VELRINIX.PEIS.PEClient.ViewModel.OccupationalDiseases;

namespace VELRINIX.PEIS.PEClient.View.OccupationalDiseases
{
    public class ElectrocardiographicDiagnosisImages : Window
    {
        public ElectrocardiographicDiagnosisImages()
        {
            Title = "心电图";
            Width = 900;
            Height = 700;
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding());
            image.SetValue(Image.StretchProperty, Stretch.Uniform);
            image.SetValue(FrameworkElement.MarginProperty, new Thickness(4));
            var list = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = image } };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ElectrocardiographicDiagnosisImagesViewModel.Images)));
            Content = new ScrollViewer { Content = list };
        }

        public ElectrocardiographicDiagnosisImagesViewModel ViewModel
        {
            get => DataContext as ElectrocardiographicDiagnosisImagesViewModel;
            set => DataContext = value;
        }

        public string PECode { get; set; }

        public string FilesCode { get; set; }
    }
}
