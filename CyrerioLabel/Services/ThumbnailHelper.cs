/*
 * Renders the injected context off screen into image bytes. Render puts the context in a
 * ContentControl inside a white border of the given size, lays it out by hand and passes it to
 * ImageHelper. Create runs Render synchronously on the application dispatcher at the context's
 * PixelWidth and PixelHeight. CreateAsync queues Create on that dispatcher and returns its task.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyrerio.Define.Helper;
using Cyrerio.UiModule.Helper;

namespace Cyrerio.Label.Services
{
    /// <summary>
    /// 캔버스 뷰모델을 화면 밖에서 그려 PNG 바이트로 만든다
    /// </summary>
    public class ThumbnailHelper : IThumbnailHelper
    {
        private readonly IThumbnailContext _context;

        public ThumbnailHelper(IThumbnailContext context)
        {
            _context = context;
        }

        public byte[] Create() => Application.Current.Dispatcher.Invoke(() => Render(_context, _context.PixelWidth, _context.PixelHeight));

        public Task<byte[]> CreateAsync() => Application.Current.Dispatcher.InvokeAsync(Create).Task;

        public void Dispose()
        {
        }

        /// <summary>
        /// 뷰모델을 App 리소스의 DataTemplate 으로 그린다 (1 DIP = 프린터 1 픽셀)
        /// </summary>
        internal static byte[] Render(object context, double width, double height)
        {
            ContentControl content = new ContentControl { Content = context };
            Border view = new Border { Background = Brushes.White, Width = width, Height = height, Child = content };

            // The border has no window or parent, so layout is run here by hand; without it the
            // border would have no size when captured.
            view.Measure(new Size(width, height));
            view.Arrange(new Rect(0, 0, width, height));
            view.UpdateLayout();

            byte[] bytes = ImageHelper.GetControlImageToBytes(view);
            content.Content = null;
            return bytes;
        }
    }
}
