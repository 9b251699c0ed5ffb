/*
 * Carries a changed property's name; when it is built inside a property without an argument,
 * CallerMemberName supplies that property's name.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cyrerio.Model
{
    public class PropertyChangedEventArgs : EventArgs
    {
        public string PropertyName { get; }

        public PropertyChangedEventArgs([CallerMemberName] string propertyName = null)
        {
            PropertyName = propertyName;
        }
    }
}
