/*
 * Runs the three-step import wizard over a shared DataSheetModel: choose the header row, choose
 * the fields, then pick the data row range. It works out whether back and next are allowed, their
 * labels, text describing the row and fields, and the allowed range bounds. Model events arrive
 * through the base class hooks, which re-raise dependent properties and pull a range that no
 * longer fits back into bounds. Going back from the first step asks for the file to be loaded
 * again. Going forward from the last step sends a DataSheetInitializedMessage carrying the result
 * of Model.Clone().
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.Properties;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using System;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class ExcelDataProcessorViewModel : BaseDataSheetMenuViewModel
    {
        public ExcelDataProcessorViewModel(IMessenger messenger, DataSheetModel model)
            : base(messenger, model)
        {
        }

        /// <summary>
        /// Depends on enum order: going back is allowed on any step after ChooseRow.
        /// </summary>
        public bool IsCanPreviousStep => Step > ImportDataStep.ChooseRow;

        /// <summary>
        /// ChooseTheFields needs at least one selected column. Any other step up to
        /// SelectDataFieldRange allows moving on, which depends on enum order.
        /// </summary>
        public bool IsCanNextStep
        {
            get
            {
                if (Step == ImportDataStep.ChooseTheFields)
                {
                    return Model.SelectedColumnsIndex != null && Model.SelectedColumnsIndex.Length > 0;
                }

                return Step <= ImportDataStep.SelectDataFieldRange;
            }
        }

        public string ChooseRowDescription => 
            Model.DataView != null ? string.Format(Languages.Menu_ChooseRowDescription, Model.SheetName, Model.RowIndex) : string.Empty;

        /// <summary>
        /// Joins the header-row cells at the selected indexes. For example, cells ["Name", "Age",
        /// "City"] with columns {0, 2} give "Name, City".
        /// </summary>
        public string ChooseTheFieldsDescription => Model.DataView != null && Model.SelectedColumnsIndex != null ?
            string.Join(", ", Model.DataView[Model.RowIndex].Row.ItemArray.Where((item, index) => Model.SelectedColumnsIndex.Contains(index))).Trim() : string.Empty;

        /// <summary>
        /// Data starts below the header row, so RowIndex 2 gives a minimum of 3.
        /// </summary>
        public int MinRange => Model.RowIndex + 1;

        /// <summary>
        /// The last row index of the data view, so 10 rows give 9; with no data the maximum falls
        /// back to RowIndex.
        /// </summary>
        public int MaxRange => Model.DataView != null ? Model.DataView.Count - 1 : Model.RowIndex;

        public int StartRangeIndex
        {
            get => Model.StartRangeIndex;
            set
            {
                Model.StartRangeIndex = value;
                RaisePropertyChanged(() => StartRangeIndex);
            }
        }

        public int EndRangeIndex
        {
            get => Model.EndRangeIndex;
            set
            {
                Model.EndRangeIndex = value;
                RaisePropertyChanged(() => EndRangeIndex);
            }
        }

        public string PreviousStepDescription => IsCanPreviousStep ? "이전" : "파일 다시 불러오기";

        /// <summary>
        /// The first label shows while next is allowed on ChooseTheFields or an earlier step; the
        /// last step, or a blocked step, shows the second label.
        /// </summary>
        public string NextStepDescription => IsCanNextStep && Step <= ImportDataStep.ChooseTheFields ? "다음" : "완료";

        public RelayCommand OnPreviousStepCommand => new RelayCommand(() =>
        {
            if (Step != ImportDataStep.ChooseRow)
            {
                Step = GetPrevious(Step);
            }
            else
            {
                MessengerInstance.Send(new ReloadExcelFileMessage());
            }
        });

        public RelayCommand OnNextStepCommand => new RelayCommand(() =>
        {
            if (Step != ImportDataStep.SelectDataFieldRange)
            {
                Step = GetNext(Step);
            }
            else
            {
                MessengerInstance.Send(new DataSheetInitializedMessage(Model.Clone() as DataSheetModel));
            }
        });

        /// <summary>
        /// The two flags are set by the view through the commands below, not computed from the
        /// range here.
        /// </summary>
        public bool HasError => StartRangeHasError || EndRangeHasError;

        private bool StartRangeHasError { get; set; }

        private bool EndRangeHasError { get; set; }

        public RelayCommand<bool> OnStartRangeHasErrorChangedCommand => new RelayCommand<bool>(hasError =>
        {
            StartRangeHasError = hasError;
            RaisePropertyChanged(() => HasError);
        });

        public RelayCommand<bool> OnEndRangeHasErrorChangedCommand => new RelayCommand<bool>(hasError =>
        {
            EndRangeHasError = hasError;
            RaisePropertyChanged(() => HasError);
        });

        /// <summary>
        /// Moves bounds that fall outside back to the limits. For example, MinRange 3, MaxRange 9,
        /// Start 2 and End 12 become Start 3 and End 9. A start equal to MinRange, or an end equal
        /// to MaxRange, is set again to the same value.
        /// </summary>
        private void InvalidateWrongRange()
        {
            if (MinRange >= StartRangeIndex || StartRangeIndex >= EndRangeIndex)
            {
                StartRangeIndex = MinRange;
            }

            if (EndRangeIndex >= MaxRange || EndRangeIndex <= StartRangeIndex)
            {
                EndRangeIndex = MaxRange;
            }
        }

        protected override void OnStepChanged(StepChangedEventArgs e)
        {
            RaisePropertyChanged(() => PreviousStepDescription);
            RaisePropertyChanged(() => NextStepDescription);

            base.OnStepChanged(e);
        }

        protected override void OnDataChanged(ExcelDataChangedEventArgs e)
        {
            RaisePropertyChanged(() => ChooseRowDescription);
            RaisePropertyChanged(() => ChooseTheFieldsDescription);

            // Null data means the sheet was removed, so the range is left as it is.
            if (e.Data != null)
            {
                InvalidateWrongRange();
                RaisePropertyChanged(() => MaxRange);
            }
        }

        /// <summary>
        /// A new header row moves MinRange, so the range is checked again before MinRange is
        /// re-raised.
        /// </summary>
        protected override void OnRowIndexChanged(ExcelRowIndexChanged e)
        {
            RaisePropertyChanged(() => ChooseRowDescription);
            RaisePropertyChanged(() => ChooseTheFieldsDescription);
            InvalidateWrongRange();
            RaisePropertyChanged(() => MinRange);
        }

        protected override void OnSelectedColumnsIndexChanged(ExcelSelectedColumnsIndexChanged e)
        {
            RaisePropertyChanged(() => IsCanNextStep);
            RaisePropertyChanged(() => NextStepDescription);
            RaisePropertyChanged(() => ChooseTheFieldsDescription);
        }

        /// <summary>
        /// Steps with no earlier step, and unknown steps, are returned unchanged; GetNext does the
        /// same at the other end.
        /// </summary>
        private ImportDataStep GetPrevious(ImportDataStep step)
        {
            if (step == ImportDataStep.SelectDataFieldRange) return ImportDataStep.ChooseTheFields;
            else if (step == ImportDataStep.ChooseTheFields) return ImportDataStep.ChooseRow;
            return step;
        }

        private ImportDataStep GetNext(ImportDataStep step)
        {
            if (step == ImportDataStep.ChooseRow) return ImportDataStep.ChooseTheFields;
            else if (step == ImportDataStep.ChooseTheFields) return ImportDataStep.SelectDataFieldRange;
            return step;
        }
    }
}
