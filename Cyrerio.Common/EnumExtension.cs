/*
 * Returns the text of an enum value's Description attribute, falling back to the value's name.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace Cyrerio.Common
{
    public static class EnumExtension
    {
        public static String GetEnumDescription(Enum value)
        {
            var descriptionAttributes = value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];

            if(descriptionAttributes != null && descriptionAttributes.Any())
            {
                return descriptionAttributes.First().Description;
            }

            // A member without a Description attribute yields its plain name.
            return value.ToString();


        }
    }
}
