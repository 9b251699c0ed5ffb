/*
 * Contract for an undoable step: Execute applies it and UnExecute reverses it.
 */
namespace Cyrerio.ViewModel.Common
{
    public interface ICommand
    {
        void Execute();
        void UnExecute();
    }
}
