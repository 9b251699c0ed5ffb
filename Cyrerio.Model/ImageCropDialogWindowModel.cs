/*
 * Holds the image source string for a crop dialog.
 */
namespace Cyrerio.Model
{
    public class ImageCropDialogWindowModel
    {
        public string ImageSource { get; set; }
    }
}
