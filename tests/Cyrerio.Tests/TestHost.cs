/*
 * Start resets all static test state and registers the doubles in IoCProvider, singletons first
 * and then per-use types. It must run before any view model is built. Start also points
 * XDG_CONFIG_HOME at a new temporary folder, creates the AppSettings directories and resets
 * MvvmLight's default Messenger. The doubles report what happened into the static lists Shown and
 * Printed. Tests steer them through OnShowDialog, SelectedFile, PrinterFails and ImageSize. Test
 * parallelization is disabled for the assembly because all of this state is static and shared
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Cyrerio.Common;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.Data;
using Cyrerio.Define.Document;
using Cyrerio.Define.Helper;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cyrerio.Tests
{
    /// <summary>
    /// Registers, as the App does, the services; doubles stand only for what WPF or the user provides.
    /// </summary>
    public static class TestHost
    {
        /// <summary>
        /// Holds every view model passed to Show or ShowDialog, in call order.
        /// </summary>
        public static readonly List<object> Shown = new List<object>();
        /// <summary>
        /// Holds one entry per copy per printed row, each a one-element array holding the row
        /// index.
        /// </summary>
        public static readonly List<int[]> Printed = new List<int[]>();
        /// <summary>
        /// Runs inside ShowDialog after the window is recorded. The test's answer therefore runs
        /// before ShowDialog returns, as a modal dialog would.
        /// </summary>
        public static Action<object> OnShowDialog;
        /// <summary>
        /// Becomes the path of the next open-file dialog; null stands for a cancelled dialog.
        /// </summary>
        public static string SelectedFile;
        public static bool PrinterFails;
        /// <summary>
        /// Every image reports this pixel size, whatever its file holds.
        /// </summary>
        public static (double Width, double Height) ImageSize;

        public static void Start()
        {
            // A new GUID folder for each Start keeps one test's configuration from leaking into
            // the next.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "cyrerio-tests", Guid.NewGuid().ToString()));
            // Clears MvvmLight's private static default Messenger, so recipients registered in an
            // earlier test no longer receive messages.
            typeof(Messenger).GetField("_default", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Shown.Clear();
            Printed.Clear();
            OnShowDialog = null;
            SelectedFile = null;
            PrinterFails = false;
            ImageSize = (10, 20);
            foreach (var directory in new[] { AppSettings.Instance.ConfigDirectory, AppSettings.Instance.MemoDirectory, AppSettings.Instance.TemporaryDirectory })
            {
                Directory.CreateDirectory(directory);
            }

            // Both registries are emptied before registering, so Start can run again for every
            // test.
            IoCProvider.ClearSingleton();
            IoCProvider.ClearInstance();
            IoCProvider.RegisterSingleton<IDispatcherService>(new InlineDispatcher());
            IoCProvider.RegisterSingleton<IImageHelper>(new FileImageHelper());
            IoCProvider.RegisterSingleton<IFontHelper>(new InstalledFontHelper());
            // These are registered as types rather than as objects. Their constructors take the
            // view model, context or document they serve.
            IoCProvider.RegisterInstance<IWindowService>(typeof(UserWindowService));
            IoCProvider.RegisterInstance<IOpenFileDialog>(typeof(UserOpenFileDialog));
            IoCProvider.RegisterInstance<IThumbnailHelper>(typeof(BytesThumbnailHelper));
            IoCProvider.RegisterInstance<IPrintDocument>(typeof(RecordingPrintDocument));
        }
    }

    /// <summary>
    /// Runs every action at once on the calling thread. Its tasks are already completed, so an
    /// await on them continues without a thread switch.
    /// </summary>
    internal class InlineDispatcher : IDispatcherService
    {
        public void Reset() { }
        public void CheckBeginInvokeOnUI(Action action) => action();
        public void CheckInvokeOnUI(Action action) => action();
        public Task RunAsync(Action action) { action(); return Task.FromResult(0); }
        public Task<TResult> RunAsync<TResult>(Func<TResult> func) => Task.FromResult(func());
        public TResult Invoke<TResult>(Func<TResult> func) => func();
        public void BeginInvoke(Action action, int dispatcherPriorityLevel = 1) => action();
    }

    /// <summary>The window a view model shows: ShowDialog lets the test answer as the user.</summary>
    internal class UserWindowService : IWindowService
    {
        private readonly object _viewModel;
        public UserWindowService(object viewModel) { _viewModel = viewModel; }
        public event EventHandler<IWindowStateChangedEventArgs> WindowStateChanged;
        public bool IsOpened { get; private set; }
        public void DragMove() { }
        public void SetNormal() { }
        public void SetMinimize() { }
        public void SetMaximize() { }
        /// <summary>
        /// Show marks the window opened; ShowDialog records it without changing IsOpened.
        /// </summary>
        public void Show() { IsOpened = true; TestHost.Shown.Add(_viewModel); }
        /// <summary>
        /// The window is recorded before the handler runs, so Shown already contains it when the
        /// test answers.
        /// </summary>
        public void ShowDialog() { TestHost.Shown.Add(_viewModel); TestHost.OnShowDialog?.Invoke(_viewModel); }
        public void Hide() { }
        public void Close() { IsOpened = false; }
    }

    internal class UserOpenFileDialog : IOpenFileDialog
    {
        private string[] _extensions;
        /// <summary>
        /// Returns an empty array, never null, when no file was chosen.
        /// </summary>
        public string[] FilePaths => FilePath == null ? new string[0] : new[] { FilePath };
        public string FilePath { get; private set; }
        public string FilterDescription { set { } }
        public string[] Extensions { set => _extensions = value; }
        public bool MultiSelect { set { } }
        public bool IsFileSelected => FilePath != null;
        /// <summary>
        /// Compares the lower-cased extension, so pic.PNG becomes .png. Extensions must be set
        /// before this is read while a file is selected.
        /// </summary>
        public bool IsValidateExtensions => IsFileSelected && Array.IndexOf(_extensions, Path.GetExtension(FilePath).ToLower()) >= 0;
        public void ShowDialog() => FilePath = TestHost.SelectedFile;
        public void Dispose() { }
    }

    internal class FileImageHelper : IImageHelper
    {
        public string[] DefaultExtensions => new[] { ".png" };
        public double GetPixelWidth(string filePath) => TestHost.ImageSize.Width;
        public double GetPixelHeight(string filePath) => TestHost.ImageSize.Height;
        public string GetBase64StringFromImage(string filePath) => Convert.ToBase64String(File.ReadAllBytes(filePath));
        public byte[] GetBytesFromImage(string filePath) => File.ReadAllBytes(filePath);
        /// <summary>
        /// Ignores the requested size and returns the raw file bytes.
        /// </summary>
        public byte[] GetBytesFromImage(string filePath, double pixelWidth, double pixelHeight) => File.ReadAllBytes(filePath);
    }

    internal class InstalledFontHelper : IFontHelper
    {
        public string[] InstalledFontFamilies => new[] { "Arial", "Gulim" };
        public bool IsContain(string fontName) => InstalledFontFamilies.Contains(fontName);
        /// <summary>
        /// Every family reports a single regular face.
        /// </summary>
        public IFontFace[] GetFontFamilyFaces(string fontFamilyName) => new IFontFace[] { new Common.Data.FontFace { Name = "Regular", Style = "Normal", Weight = "Normal", Stretch = "Normal" } };
    }

    /// <summary>Stands for the rendered canvas: one byte, the number of layers drawn.</summary>
    internal class BytesThumbnailHelper : IThumbnailHelper
    {
        private readonly IThumbnailContext _context;
        public BytesThumbnailHelper(IThumbnailContext context) { _context = context; }
        /// <summary>
        /// Gives the layer count when the context is a CanvasViewModel and 0 otherwise. The byte
        /// cast wraps, so 256 layers would give 0.
        /// </summary>
        public byte[] Create() => new[] { (byte)((_context as ViewModel.CanvasViewModel)?.Layers.Count ?? 0) };
        public Task<byte[]> CreateAsync() => Task.FromResult(Create());
        public void Dispose() { }
    }

    internal class RecordingPrintDocument : IPrintDocument
    {
        private readonly IDocument _document;
        private int _copies;
        private int[] _rows;
        public RecordingPrintDocument(IDocument document) { _document = document; }
        public int Copies { set => _copies = value; }
        public int[] RowIndexToPrints { set => _rows = value; }
        public void Print()
        {
            // Throws before anything is recorded, so Printed stays unchanged on failure.
            if (TestHost.PrinterFails) throw new InvalidOperationException("The printer is offline");
            // Each row is selected in the document before its copies are recorded. Rows {0, 2}
            // with two copies give [0], [0], [2], [2].
            foreach (var row in _rows)
            {
                _document.ChangeRowIndex(row);
                for (int i = 0; i < _copies; i++) TestHost.Printed.Add(new[] { row });
            }
        }
        /// <summary>
        /// Print runs synchronously here, so its exception comes from this call itself rather than
        /// from the returned task.
        /// </summary>
        public Task PrintAsync() { Print(); return Task.FromResult(0); }
        public void Dispose() { }
    }
}
