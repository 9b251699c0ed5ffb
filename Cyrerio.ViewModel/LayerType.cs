/*
 * Each value other than None is its own bit, so values can be combined with bitwise OR; for
 * example, Text | Image is 3.
 */
namespace Cyrerio.ViewModel
{
    public enum LayerType
    {
        None = 0,

        Text = 1 << 0,

        Image = 1 << 1,

        Barcode = 1 << 2,

        QRCode = 1 << 3,
    }
}
