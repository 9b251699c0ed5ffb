/*
 * Two attached properties that other code can set and read on any UIElement: a row index with a
 * default of 1, and a list of column indexes with a default of null. Neither has a change
 * callback, so setting them only stores the value.
 */
using System.Collections.Generic;
using System.Windows;

namespace Cyrerio.UiModule.AttachedProperty
{
    public class DataGrid
    {
        public static readonly DependencyProperty StandardRowIndexProperty = DependencyProperty.RegisterAttached("StandardRowIndex", typeof(int), typeof(DataGrid), new PropertyMetadata(1));

        public static readonly DependencyProperty SelectedColumnsIndexProperty = DependencyProperty.RegisterAttached("SelectedColumnsIndex", typeof(IList<int>), typeof(DataGrid), new PropertyMetadata(null));

        public static int GetStandardRowIndex(UIElement uIElement)
        {
            // The value is stored as an int, so the conversion returns the default of 1 on
            // elements where it was never set.
            return System.Convert.ToInt32(uIElement.GetValue(StandardRowIndexProperty));
        }

        public static void SetStandardRowIndex(UIElement uIElement, int value)
        {
            uIElement.SetValue(StandardRowIndexProperty, value);
        }

        public static IList<int> GetSelectedColumnsIndex(UIElement uIElement)
        {
            // The "as" cast yields null both when nothing was set and when the stored value is not
            // an IList<int>. Callers must handle null.
            return uIElement.GetValue(SelectedColumnsIndexProperty) as IList<int>;
        }

        public static void SetSelectedColumnsIndex(UIElement uIElement, IList<int> value)
        {
            uIElement.SetValue(SelectedColumnsIndexProperty, value);
        }
    }
}
