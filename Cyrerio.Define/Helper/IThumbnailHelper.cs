/*
 * IThumbnailContext exposes pixel dimensions; IThumbnailHelper returns image bytes synchronously
 * or asynchronously and is disposable.
 */
using System;
using System.Threading.Tasks;

namespace Cyrerio.Define.Helper
{
    public interface IThumbnailContext
    {
        double PixelWidth { get; }
        double PixelHeight { get; }
    }

    public interface IThumbnailHelper : IDisposable
    {
        byte[] Create();

        Task<byte[]> CreateAsync();
    }
}
