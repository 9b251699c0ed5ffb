/*
 * Saves a data sheet model under a Guid identifier.
 */
using Cyrerio.Model;
using System;

namespace Cyrerio.ViewModel.Common
{
    public interface IDataSheetWriter
    {
        void Save(Guid id, DataSheetModel model);
    }
}
