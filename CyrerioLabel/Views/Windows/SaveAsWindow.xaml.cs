/*
 * Window defined by its XAML alone; the code only initializes it.
 */
using System.Windows;

namespace Cyrerio.Label.Views
{
    public partial class SaveAsWindow : Window
    {
        public SaveAsWindow()
        {
            InitializeComponent();
        }
    }
}
