/*
 * Type converter for enum type T that shows a value by its description text instead of its member
 * name, and falls back to EnumConverter for everything else.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Cyrerio.Common.Helper
{
    /// <summary>
    /// 열거형 값을 [Description] 문자열로 표시한다
    /// </summary>
    public class EnumDescriptionConverter<T> : EnumConverter where T : struct, Enum
    {
        public EnumDescriptionConverter() : base(typeof(T))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only enum-to-string conversion goes to GetEnumDescription; every other value or
            // target type uses the base enum conversion.
            if (destinationType == typeof(string) && value is Enum enumValue)
            {
                return EnumExtension.GetEnumDescription(enumValue);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
