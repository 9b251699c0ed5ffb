/*
 * Window defined entirely in its XAML; the code only loads it.
 */
using System.Windows;

namespace Cyrerio.Label.Views
{
    public partial class AskToSaveWindow : Window
    {
        public AskToSaveWindow()
        {
            InitializeComponent();
        }
    }
}
