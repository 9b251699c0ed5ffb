using System.Windows.Media.Imaging;

namespace Cyrerio.UiModule.Extension
{
    public static class ImageExtension
    {
        /// <summary>
        /// 이미지 컨트롤의 Source 를 새 비트맵으로 덮어쓴다
        /// </summary>
        public static void Overwrite(this System.Windows.Controls.Image image, WriteableBitmap writeableBitmap)
        {
            // A null bitmap leaves the current Source in place instead of clearing it.
            if (writeableBitmap != null)
            {
                image.Source = writeableBitmap;
            }
        }
    }
}
