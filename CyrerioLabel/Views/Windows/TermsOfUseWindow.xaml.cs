/*
 * Window built entirely from XAML; no logic lives in code.
 */
using System.Windows;

namespace Cyrerio.Label.Views
{
    public partial class TermsOfUseWindow : Window
    {
        public TermsOfUseWindow()
        {
            InitializeComponent();
        }
    }
}
