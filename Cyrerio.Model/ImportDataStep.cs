/*
 * Import wizard stages in order; Unknown, zero, is the stage DataSheetModel.Clear resets to.
 */
namespace Cyrerio.Model
{
    public enum ImportDataStep
    {
        Unknown = 0,
        ChooseRow,
        ChooseTheFields,
        SelectDataFieldRange,
    }
}
