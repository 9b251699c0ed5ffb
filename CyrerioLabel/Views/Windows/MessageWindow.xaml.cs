/*
 * Window loaded from XAML, with no behaviour in code-behind.
 */
using System.Windows;

namespace Cyrerio.Label.Views
{
    public partial class MessageWindow : Window
    {
        public MessageWindow()
        {
            InitializeComponent();
        }
    }
}
