using System.Windows;

namespace Cyrerio.Label
{
    public partial class App : Application
    {
    }
}
