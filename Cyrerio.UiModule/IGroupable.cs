/*
 * Describes an item with a Guid identifier and a flag marking whether it is a group.
 */
using System;

namespace Cyrerio.UiModule
{
    public interface IGroupable
    {
        Guid Id { get; set; }

        bool IsGroup { get; set; }
    }
}
