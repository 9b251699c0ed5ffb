/*
 * Window that opens its view model's NavigateUri through Process.Start when the hyperlink is
 * clicked; the DataContext must be a HyperlinkMessageWindowViewModel.
 */
using System.Diagnostics;
using System.Windows;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    public partial class HyperlinkMessageWindow : Window
    {
        public HyperlinkMessageWindow()
        {
            InitializeComponent();
        }

        private void OnHyperlinkClick(object sender, RoutedEventArgs e)
        {
            Process.Start(((HyperlinkMessageWindowViewModel)DataContext).NavigateUri);
        }
    }
}
