/*
 * Application startup: ensures the config, memo and temporary folders exist, registers shared
 * services and per-use service types with the IoC container, and then shows the main window.
 */
using System.IO;
using System.Windows;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.Document;
using Cyrerio.Define.Helper;
using Cyrerio.Label.Services;
using Cyrerio.UiModule.Helper;
using Cyrerio.ViewModel;

namespace Cyrerio.Label
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // CreateDirectory does nothing when a folder already exists, so this runs on every
            // launch without error.
            Directory.CreateDirectory(AppSettings.Instance.ConfigDirectory);
            Directory.CreateDirectory(AppSettings.Instance.MemoDirectory);
            Directory.CreateDirectory(AppSettings.Instance.TemporaryDirectory);

            // UI 스레드에서 만들어야 DispatcherHelper 가 이 스레드를 기억한다
            IoCProvider.RegisterSingleton<IDispatcherService>(new DispatcherService());
            IoCProvider.RegisterSingleton<IImageHelper>(new ImageHelper());
            IoCProvider.RegisterSingleton<IFontHelper>(new FontHelper());
            // Registered by type rather than as a ready instance, unlike the singletons above, so
            // the container constructs them when they are requested.
            IoCProvider.RegisterInstance<IWindowService>(typeof(WindowService));
            IoCProvider.RegisterInstance<IOpenFileDialog>(typeof(OpenFileDialog));
            IoCProvider.RegisterInstance<IThumbnailHelper>(typeof(ThumbnailHelper));
            IoCProvider.RegisterInstance<IPrintDocument>(typeof(PrintDocument));

            // Runs last, so every service above is registered before the main view model uses any
            // of them.
            new MainWindowViewModel().Show();
        }
    }
}
