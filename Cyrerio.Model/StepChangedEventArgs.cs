/*
 * Carries the ImportDataStep just set on DataSheetModel.
 */
using System;

namespace Cyrerio.Model
{
    public class StepChangedEventArgs : EventArgs
    {
        public ImportDataStep Step { get; }

        public StepChangedEventArgs(ImportDataStep step)
        {
            Step = step;
        }
    }
}
