/*
 * Text layer storing raw Text and a Xaml string for styled content, on top of the base geometry
 * and data column.
 */
namespace Cyrerio.Model
{
    public class TextLayerModel : BaseLinkedDataLayerModel
    {
        /// <summary>
        /// raw text
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// style text (Underline, none bold ...)
        /// </summary>
        public string Xaml { get; set; }

        /// <summary>
        /// Copies geometry, both text forms and ColumnIndex into a fresh layer; the strings are
        /// shared, but strings are immutable.
        /// </summary>
        public override object Clone()
        {
            return new TextLayerModel()
            {
                X = X,
                Y = Y,
                Width = Width,
                Height = Height,
                Angle = Angle,
                Text = Text,
                Xaml = Xaml,
                ColumnIndex = ColumnIndex
            };
        }
    }
}
