/*
 * Keeps a view model in step with a shared DataSheetModel during import. The constructor
 * subscribes to the model's four change events. Each private handler only forwards to a protected
 * virtual hook that subclasses override to refresh their own bindings. Step reads and writes
 * straight through to the model, so every view model built on the same model sees the same step.
 * Dispose removes the subscriptions, then runs OnDispose and finally the base Dispose.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Model;

namespace Cyrerio.ViewModel
{
    public abstract class BaseDataSheetMenuViewModel : BaseViewModel<DataSheetModel>
    {
        public BaseDataSheetMenuViewModel(IMessenger messenger, DataSheetModel model)
            : base(messenger, model)
        {
            // Subscribing here means the model holds a reference to this instance until Dispose
            // runs; an undisposed instance stays reachable and keeps reacting to model events.
            OnRegisterEvent(model);
        }

        private void OnRegisterEvent(DataSheetModel model)
        {
            model.StepChanged += OnStepChanged;
            model.DataChanged += OnDataChanged;
            model.RowIndexChanged += OnRowIndexChanged;
            model.SelectedColumnsIndexChanged += OnSelectedColumnsIndexChanged;
        }

        private void OnDeregisterEvent(DataSheetModel model)
        {
            model.StepChanged -= OnStepChanged;
            model.DataChanged -= OnDataChanged;
            model.RowIndexChanged -= OnRowIndexChanged;
            model.SelectedColumnsIndexChanged -= OnSelectedColumnsIndexChanged;
        }

        public ImportDataStep Step
        {
            get => Model.Step;
            set
            {
                Model.Step = value;
                RaisePropertyChanged(() => Step);
            }
        }

        private void OnStepChanged(object sender, StepChangedEventArgs e)
        {
            OnStepChanged(e);
        }

        /// <summary>
        /// By default only Step is re-raised, so bindings refresh when the step is changed through
        /// the model by another view model; overrides should call base to keep this.
        /// </summary>
        protected virtual void OnStepChanged(StepChangedEventArgs e)
        {
            RaisePropertyChanged(() => Step);
        }

        private void OnDataChanged(object sender, ExcelDataChangedEventArgs e)
        {
            OnDataChanged(e);
        }

        /// <summary>
        /// Empty by default; only subclasses that show data-dependent values override it.
        /// </summary>
        protected virtual void OnDataChanged(ExcelDataChangedEventArgs e)
        {
        }

        private void OnRowIndexChanged(object sender, ExcelRowIndexChanged e)
        {
            OnRowIndexChanged(e);
        }

        /// <summary>
        /// Empty by default; subclasses re-raise values that depend on the header row.
        /// </summary>
        protected virtual void OnRowIndexChanged(ExcelRowIndexChanged e)
        {

        }

        private void OnSelectedColumnsIndexChanged(object sender, ExcelSelectedColumnsIndexChanged e)
        {
            OnSelectedColumnsIndexChanged(e);
        }

        /// <summary>
        /// Empty by default; subclasses re-raise values that depend on the chosen columns.
        /// </summary>
        protected virtual void OnSelectedColumnsIndexChanged(ExcelSelectedColumnsIndexChanged e)
        {
        }

        /// <summary>
        /// Handlers are removed first, so no model event can reach a hook while OnDispose or the
        /// base teardown runs.
        /// </summary>
        public override void Dispose()
        {
            OnDeregisterEvent(Model);
            OnDispose();
            base.Dispose();
        }

        protected virtual void OnDispose()
        {
        }
    }
}
