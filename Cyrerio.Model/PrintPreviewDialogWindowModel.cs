/*
 * State for stepping through print previews: the current image bytes, the index, the range end and
 * the first and last flags.
 */
namespace Cyrerio.Model
{
    public class PrintPreviewDialogWindowModel
    {
        public enum SelectMode
        {
            Previous,
            Next,
        }

        public enum Command
        {
            ChangePreviewImage,
        }

        public PrintPreviewDialogWindowModel(int minRange)
        {
            MinRange = minRange;
        }

        public byte[] ImageBytes { get; set; }

        public double PaperMargin { get; set; }

        public int MinRange { get; }

        public int Index { get; set; }

        public int PrintRangeEnd { get; set; }

        public bool IsFirstRange { get; set; }

        public bool IsLastRange { get; set; }

        /// <summary>
        /// Accepts indexes from MinRange to PrintRangeEnd inclusive: with 1 and 5, the values 0 and
        /// 6 fail while 1 and 5 pass.
        /// </summary>
        public bool IsValidateIndex(int newIndex) => newIndex >= MinRange && !(newIndex > PrintRangeEnd);
    }
}
