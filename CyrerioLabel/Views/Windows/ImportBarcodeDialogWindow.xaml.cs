/*
 * Window whose content and bindings come entirely from its XAML.
 */
using System.Windows;

namespace Cyrerio.Label.Views
{
    public partial class ImportBarcodeDialogWindow : Window
    {
        public ImportBarcodeDialogWindow()
        {
            InitializeComponent();
        }
    }
}
