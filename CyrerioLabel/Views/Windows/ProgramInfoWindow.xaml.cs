/*
 * XAML-only window; the constructor just loads the markup.
 */
using System.Windows;

namespace Cyrerio.Label.Views
{
    public partial class ProgramInfoWindow : Window
    {
        public ProgramInfoWindow()
        {
            InitializeComponent();
        }
    }
}
