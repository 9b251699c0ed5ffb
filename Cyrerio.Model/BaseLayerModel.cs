/*
 * Serves as the base for canvas layers, holding name, lock state, position, size and angle, and
 * raising PropertyChanged after each of these is set; subclasses supply Clone to copy their own
 * content.
 */
using System;
using System.Runtime.CompilerServices;

namespace Cyrerio.Model
{
    /// <summary>
    /// data layer
    /// </summary>
    public abstract class BaseLayerModel : ICloneable
    {
        private string _name;
        private bool _isLocked;
        private double _x;
        private double _y;
        private double _width;
        private double _height;
        private double _angle;

        /// <summary>
        /// The name of Layer
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                InvokePropertyChangedEvent();
            }
        }

        /// <summary>
        /// Whether the layer is locked
        /// </summary>
        public bool IsLocked
        {
            get => _isLocked;
            set
            {
                _isLocked = value;
                InvokePropertyChangedEvent();
            }
        }

        /// <summary>
        /// Position X of Layer
        /// </summary>
        public double X
        {
            get => _x;
            // Like every setter here, it raises the event even when the new value equals the old
            // one.
            set
            {
                _x = value;
                InvokePropertyChangedEvent();
            }
        }

        /// <summary>
        /// Position Y of Layer
        /// </summary>
        public double Y
        {
            get => _y;
            set
            {
                _y = value;
                InvokePropertyChangedEvent();
            }
        }

        /// <summary>
        /// Width of Layer
        /// </summary>
        public double Width
        {
            get => _width;
            set
            {
                _width = value;
                InvokePropertyChangedEvent();
            }
        }

        /// <summary>
        /// Height of Layer
        /// </summary>
        public double Height
        {
            get => _height;
            set
            {
                _height = value;
                InvokePropertyChangedEvent();
            }
        }

        /// <summary>
        /// angle of Layer
        /// </summary>
        public double Angle
        {
            get => _angle;
            set
            {
                _angle = value;
                InvokePropertyChangedEvent();
            }
        }

        #region event 
        /// <summary>
        /// Uses this namespace's own PropertyChangedEventArgs, not the System.ComponentModel type,
        /// so handlers must take that type.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so each setter reports itself,
        /// such as "X", without passing a string.
        /// </summary>
        protected void InvokePropertyChangedEvent([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Each subclass decides which fields are copied into the new instance.
        /// </summary>
        public abstract object Clone();
    }
}
