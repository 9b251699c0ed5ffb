/*
 * Kinds of entries in a file list: back, file, directory and new memo.
 */
namespace Cyrerio.ViewModel
{
    public enum ElementType
    {
        Back,
        File,
        Directory,
        NewMemo,
    }
}
