/*
 * Dialog window built only from its XAML, with no code-behind logic.
 */
using System.Windows;

namespace Cyrerio.Label.Views
{
    public partial class ImportDataSheetDialogWindow : Window
    {
        public ImportDataSheetDialogWindow()
        {
            InitializeComponent();
        }
    }
}
