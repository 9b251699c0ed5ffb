/*
 * Event data for a menu selection, holding the chosen enum value set once at construction.
 */
using System;

namespace Cyrerio.ViewModel
{
    public class MenuSelectedArgs<TMenuType> : EventArgs where TMenuType : Enum
    {
        public TMenuType SelectedMenuType { get; }
        public MenuSelectedArgs(TMenuType selectedMenuType)
        {
            this.SelectedMenuType = selectedMenuType;
        }
    }
}
