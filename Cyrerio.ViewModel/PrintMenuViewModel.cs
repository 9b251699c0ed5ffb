/*
 * Backs the print menu. It keeps one PrintMenuModel per tab id in Management, and its copies,
 * range and range-type properties read and write that model through Token. A TabSelectedMessage
 * switches Token, creating a model on the first visit, reloads the printer list and re-raises
 * every property so the view shows that tab's values. Data-sheet messages toggle IsImportedExcel
 * and fill or clear the range. The chosen printer is held in PrinterManager rather than per tab.
 * Printing sends a PrintMessage carrying the copy count and the model's printable row indices.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cyrerio.ViewModel
{
    public class PrintMenuViewModel : BaseManagementViewModel<PrintMenuModel>
    {
        #region - [Properties]

        public ObservableCollection<string> PrinterList { get; } = new ObservableCollection<string>();
        /// <summary>
        /// This holds the last loaded online printers; SelectedPrinterName looks names up in it.
        /// </summary>
        private PrinterInfo[] _printerInfos;

        /// <summary>
        /// This resolves only after OnTabSelectedMessage has added an entry for the current Token.
        /// </summary>
        private PrintMenuModel Model => Management[Token];

        private bool _isImportedExcel;
        public bool IsCanPrint
        {
            // Printing needs a non-blank printer name and no range error reported through
            // OnPrintRangeHasErrorChangedCommand.
            get { return !string.IsNullOrWhiteSpace(SelectedPrinterName) && !PrintRangeHasError; }
        }
        public bool IsImportedExcel
        {
            get => _isImportedExcel;
            set
            {
                Set(ref _isImportedExcel, value);
            }
        }
        public int MinRange
        {
            get => Model.MinRange;
        }
        public int MaxRange
        {
            get => Model.MaxRange;
            set
            {
                Model.MaxRange = value;
                RaisePropertyChanged(nameof(MaxRange));
            }
        }

        public string SelectedPrinterName
        {
            // The getter reads PrinterManager, not a local field, so the view shows whatever
            // printer the manager currently holds.
            get => PrinterManager.Instance.PrinterName;
            set
            {
                // The name is matched against the last loaded list; a name that is not in it
                // passes null to SetPrinter.
                PrinterManager.Instance.SetPrinter(_printerInfos.FirstOrDefault(printerInfo => printerInfo.PrinterName == value));
                RaisePropertyChanged(nameof(SelectedPrinterName));
            }
        }
        public PrintRangeType PrintRangeType
        {
            get => Model.PrintRangeType;
            set
            {
                Model.PrintRangeType = value;
                RaisePropertyChanged(nameof(PrintRangeType));
            }
        }
        public string PrintRange
        {
            get => Model.PrintRange;
            set
            {
                Model.PrintRange = value;
                RaisePropertyChanged(nameof(PrintRange));
                // TotalCopies is raised too, because with imported data it depends on the range
                // through GetPrintableIndex.
                RaisePropertyChanged(nameof(TotalCopies));
            }
        }
        private bool PrintRangeHasError { get; set; }

        public int Copies
        {
            get => Model.Copies;
            set
            {
                Model.Copies = value;
                RaisePropertyChanged(nameof(Copies));
                RaisePropertyChanged(nameof(TotalCopies));
            }
        }
        public int TotalCopies
        {
            get
            {
                // Without imported data, the total is just Copies. With data it is printable rows
                // times copies: 4 rows and 3 copies give 12.
                if (IsImportedExcel == false) return Copies;
                return Model.GetPrintableIndex().Length * Copies;
            }
        }

        #endregion

        #region - [ICommand]

        public RelayCommand<string> OnPrinterSelectionChangedCommand
        {
            get
            {
                return new RelayCommand<string>(selectedPrinterName =>
                {
                    SelectedPrinterName = selectedPrinterName;
                });
            }
        }

        public RelayCommand<PrintRangeType> OnPrintRangeTypeSelectionChangedCommand
        {
            get
            {
                return new RelayCommand<PrintRangeType>(printRangeType =>
                {
                    PrintRangeType = printRangeType;
                    if (printRangeType == PrintRangeType.All)
                    {
                        // Choosing All rewrites the range as "Min-Max"; for example, MinRange 1
                        // and MaxRange 10 give "1-10".
                        PrintRange = GetAllRange();
                    }
                });
            }
        }

        public RelayCommand<bool> OnPrintRangeHasErrorChangedCommand
        {
            get
            {
                return new RelayCommand<bool>(hasError =>
                {
                    // The view reports validation here; IsCanPrint is raised because it reads this
                    // flag.
                    PrintRangeHasError = hasError;
                    RaisePropertyChanged(nameof(IsCanPrint));
                });
            }
        }


        public RelayCommand OnIncreaseCopiesButton
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Changes go through the Copies setter, so the model and TotalCopies refresh.
                    Copies += 1;
                });
            }
        }

        public RelayCommand OnDecreaseCopiesButton
        {
            get
            {
                return new RelayCommand(() =>
                {
                    Copies -= 1;
                });
            }
        }

        public RelayCommand<string> OnCopiesChanged
        {
            get
            {
                return new RelayCommand<string>(newCopies =>
                {
                    // Blank text is ignored; non-numeric text makes Convert.ToInt32 throw a
                    // FormatException.
                    if (string.IsNullOrWhiteSpace(newCopies) == false) Copies = Convert.ToInt32(newCopies);
                });
            }
        }

        public RelayCommand OnPrintCommand
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        // The message carries the per-row Copies, not TotalCopies, together with
                        // the printable indices.
                        MessengerInstance.Send(new PrintMessage(Copies, Model.GetPrintableIndex()));
                    });

            }
        }

        #endregion

        #region - [Constructor]

        public PrintMenuViewModel(IMessenger messenger) : base(messenger)
        {
            // These handlers stay registered for the lifetime of this view model, across tab
            // switches.
            messenger.Register<InitializePrinterListMessage>(this,
                message => InitializePrinterList());
            messenger.Register<DataSheetInitializedMessage>(this,
                OnDataSheetInitializedMessage);
            messenger.Register<DataSheetUnloadedMessage>(this,
                OnDataSheetUnloadedMessage);
            messenger.Register<DataImportedStatusChangedMessage>(this,
                message => IsImportedExcel = message.IsImported);
        }

        #endregion

        #region - [Receive MVVMLight Message]

        private void OnDataSheetInitializedMessage(DataSheetInitializedMessage message)
        {
            IsImportedExcel = true;
            // StartRowIndex and MaxRange are set before PrintRange, so GetAllRange builds the
            // string from the new bounds.
            Model.StartRowIndex = message.StartRangeIndex;
            MaxRange = message.RangeCount;
            PrintRange = GetAllRange();
        }

        private void OnDataSheetUnloadedMessage(DataSheetUnloadedMessage message)
        {
            IsImportedExcel = false;
            // Unloading returns the tab to the All range type with an empty range string.
            PrintRangeType = PrintRangeType.All;
            PrintRange = string.Empty;
        }

        #endregion

        #region - [Method]

        private void InitializePrinterList()
        {
            IoCProvider.GetSingleton<IDispatcherService>().RunAsync(() => {
                // The list is rebuilt from scratch on each call: cleared, then refilled from the
                // newly fetched printers.
                _printerInfos = PrinterManager.Instance.GetOnlinePrinterList();
                PrinterList.Clear();
                foreach (PrinterInfo printerInfo in _printerInfos)
                {
                    PrinterList.Add(printerInfo.PrinterName);
                }
                CheckAutoSelect(_printerInfos);
                // IsCanPrint is raised because auto-selection may have just set a printer name.
                RaisePropertyChanged(nameof(IsCanPrint));
            });
        }

        private void CheckAutoSelect(PrinterInfo[] printerInfos)
        {
            // A printer is auto-picked only when none is set; an empty list leaves the name empty.
            // The is-test fails on null.
            if (string.IsNullOrEmpty(SelectedPrinterName))
            {
                PrinterInfo printerInfo = printerInfos.FirstOrDefault();
                if (printerInfo is PrinterInfo) SelectedPrinterName = printerInfo.PrinterName;
            }
        }

        private string GetAllRange()
        {
            return $"{MinRange}-{MaxRange}";
        }

        /// <summary>
        /// Every getter reads through Model, which changes with Token, so all the bound values are
        /// re-raised after a tab switch.
        /// </summary>
        private void OnPropertyUpdate()
        {
            RaisePropertyChanged(nameof(MinRange));
            RaisePropertyChanged(nameof(MaxRange));
            RaisePropertyChanged(nameof(SelectedPrinterName));
            RaisePropertyChanged(nameof(PrintRangeType));
            RaisePropertyChanged(nameof(PrintRange));
            RaisePropertyChanged(nameof(Copies));
            RaisePropertyChanged(nameof(TotalCopies));
        }

        #endregion

        #region - [Override]

        protected override void OnTabSelectedMessage(TabSelectedMessage message)
        {
            // The first visit to a tab id creates its model with default values.
            if (Management.ContainsKey(message.Id) == false)
            {
                Management.Add(message.Id, new PrintMenuModel());
            }
            if (Token != message.Id) Token = message.Id;
            
            InitializePrinterList();
            OnPropertyUpdate();
        }

        protected override void OnTabClosedMessage(Guid id)
        {
            // Only the closed tab's model is dropped; Token is left as it was.
            Management.Remove(id);
        }

        #endregion
    }
}
