namespace Cyrerio.Define.Helper
{
    /// <summary>
    /// Image file helpers. From a file path they give the pixel size, raw bytes or Base64 text. The
    /// three-argument GetBytesFromImage also takes a pixel width and height.
    /// </summary>
    public interface IImageHelper
    {
        /// <summary>
        /// Default Extensions
        /// </summary>
        string[] DefaultExtensions { get; }

        /// <summary>
        /// GetPixelWidth
        /// </summary>
        /// <param name="filePath">FilePath</param>
        double GetPixelWidth(string filePath);

        /// <summary>
        /// GetPixelHeight
        /// </summary>
        /// <param name="filePath">FilePath</param>
        double GetPixelHeight(string filePath);

        /// <summary>
        /// GetBase64String From Image
        /// </summary>
        /// <param name="filePath">FilePath</param>
        string GetBase64StringFromImage(string filePath);

        /// <summary>
        /// GetBytes From Image
        /// </summary>
        /// <param name="filePath">FilePath</param>
        byte[] GetBytesFromImage(string filePath);

        /// <summary>
        /// GetBytes From Image
        /// </summary>
        /// <param name="filePath">FilePath</param>
        /// <param name="pixelWidth">PixelWidth</param>
        /// <param name="pixelHeight">PixelHeight</param>
        byte[] GetBytesFromImage(string filePath, double pixelWidth, double pixelHeight);
    }
}
