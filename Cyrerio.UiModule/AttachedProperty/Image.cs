/*
 * Attached properties that let an Image element be fed raw encoded bytes and be flipped or rotated
 * from XAML or bindings. Setting Bytes decodes the data through ImageHelper. It applies the
 * Rotation already stored on the element, resizes the element to the bitmap's pixel size and hands
 * the bitmap to the Overwrite extension. The flip properties act on whatever Source the element
 * shows at the moment they change. Rotation has no callback of its own, so it must be set before
 * Bytes to take effect. The flips are applied after the image is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;

using Cyrerio.UiModule.Extension;

namespace Cyrerio.UiModule.AttachedProperty
{
    public class Image
    {
        /// <summary>
        /// Typed as IList&lt;byte&gt; so a byte array or a list can be bound. The callback copies
        /// it to an array before decoding.
        /// </summary>
        public static readonly DependencyProperty BytesProperty = DependencyProperty.RegisterAttached("Bytes", typeof(IList<byte>), typeof(Image), new PropertyMetadata(null, OnBytesPropertyChanged));

        public static readonly DependencyProperty VerticalFlipProperty = DependencyProperty.RegisterAttached("VerticalFlip", typeof(bool), typeof(Image), new PropertyMetadata(false, OnVerticalFlipPropertyChanged));

        public static readonly DependencyProperty HorizontalFlipProperty = DependencyProperty.RegisterAttached("HorizontalFlip", typeof(bool), typeof(Image), new PropertyMetadata(false, OnHorizontalFlipPropertyChanged));

        /// <summary>
        /// Stored only. It is read when Bytes changes, so changing it later does not rotate an
        /// image that is already shown.
        /// </summary>
        public static readonly DependencyProperty RotationProperty = DependencyProperty.RegisterAttached("Rotation", typeof(Rotation), typeof(Image), new PropertyMetadata(Rotation.Rotate0));

        public static IList<byte> GetBytes(UIElement uIElement)
        {
            return uIElement.GetValue(BytesProperty) as IList<byte>;
        }

        public static void SetBytes(UIElement uIElement, IList<byte> value)
        {
            uIElement.SetValue(BytesProperty, value);
        }

        private static void OnBytesPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Only System.Windows.Controls.Image targets are handled, and clearing Bytes to null
            // leaves the current picture in place.
            if (d is System.Windows.Controls.Image image && e.NewValue != null)
            {
                var writeableBitmap = Helper.ImageHelper.GetImageFromBytes(((IList<byte>)e.NewValue).ToArray());

                // Rotate。
                if (Enum.TryParse(image.GetValue(RotationProperty).ToString(), out Rotation rotation) && rotation != Rotation.Rotate0)
                {
                    // The angle comes from the digits in the enum name. For example, Rotate90
                    // becomes "90" once every non-digit is stripped, and Convert gives 90.
                    var intRotation = System.Convert.ToInt32(System.Text.RegularExpressions.Regex.Replace(rotation.ToString(), "[^\\d]", string.Empty));

                    writeableBitmap = writeableBitmap.Rotate(intRotation);
                }

                // The element's Width and Height are set to the bitmap's pixel dimensions after
                // any rotation, so the layout follows the decoded image.
                SetSize(image, new Size(writeableBitmap.PixelWidth, writeableBitmap.PixelHeight));

                image.Overwrite(writeableBitmap);
            }
        }

        public static bool GetVerticalFlip(UIElement uIElement)
        {
            return System.Convert.ToBoolean(uIElement.GetValue(VerticalFlipProperty));
        }

        public static void SetVerticalFlip(UIElement uIElement, bool value)
        {
            uIElement.SetValue(VerticalFlipProperty, value);
        }

        private static void OnVerticalFlipPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // NewValue is a boolean and so is never null. Every change, true to false as well as
            // false to true, flips the current Source once more. Two changes restore the original
            // orientation.
            if (d is System.Windows.Controls.Image image && e.NewValue != null)
            {
                image.Overwrite(Helper.ImageHelper.VerticalFlip(image.Source as BitmapSource));
            }
        }

        public static bool GetHorizontalFlip(UIElement uIElement)
        {
            return System.Convert.ToBoolean(uIElement.GetValue(HorizontalFlipProperty));
        }

        public static void SetHorizontalFlip(UIElement uIElement, bool value)
        {
            uIElement.SetValue(HorizontalFlipProperty, value);
        }

        private static void OnHorizontalFlipPropertyChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (d is System.Windows.Controls.Image image && e.NewValue != null)
            {
                // This flips across the other axis, under the same rule: each change of the
                // property applies one more flip to the current Source.
                image.Overwrite(Helper.ImageHelper.HorizontalFlip(image.Source as BitmapSource));
            }
        }

        public static Rotation GetRotation(UIElement uIElement)
        {
            // The stored value is turned into text and parsed back. If parsing fails, the method
            // falls back to Rotate0.
            if (Enum.TryParse(Convert.ToString(uIElement.GetValue(RotationProperty)), out Rotation result))
            {
                return result;
            }

            return Rotation.Rotate0;
        }

        public static void SetRotation(UIElement uIElement, Rotation value)
        {
            uIElement.SetValue(RotationProperty, value);
        }

        private static void SetSize(System.Windows.Controls.Image image, Size newSize)
        {
            image.Width = newSize.Width;
            image.Height = newSize.Height;
        }
    }
}
