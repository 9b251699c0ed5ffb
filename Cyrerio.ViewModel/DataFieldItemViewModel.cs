/*
 * Wraps one chosen Excel column as a drag-and-drop item, with the column index as its data and the
 * header text as its title.
 */
using System;

namespace Cyrerio.ViewModel
{
    public class DataFieldItemViewModel : BaseDragAndDropViewModel
    {
        public DataFieldItemViewModel(int columnIndex, string title)
            : base(null)
        {
            Data = columnIndex;
            Title = title;
        }

        /// <summary>
        /// Data always holds a boxed int here, so Format is always System.Int32.
        /// </summary>
        public override Type Format => Data.GetType();

        public override object Data { get; }
    }
}
