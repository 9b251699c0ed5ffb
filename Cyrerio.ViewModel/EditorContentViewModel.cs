/*
 * Editor screen view model. It builds the canvas, ribbon, layer, print preview and print sub view
 * models, each with itself as owner, and turns keyboard shortcuts into messenger messages. Each
 * key event is checked first for undo and redo, then for save shortcuts, and the filter args are
 * disposed afterwards.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyrerio.ViewModel
{
    public class EditorContentViewModel : BaseMainContentViewModel
    {
        #region Sub ViewModels

        public CanvasContainerViewModel CanvasContainerView { get; private set; }
        public RibbonMenuViewModel RibbonMenuView { get; private set; }
        public LayerMenuViewModel LayerMenuView { get; private set; }
        public PrintPreviewMenuViewModel PrintPreviewMenuView { get; private set; }
        public PrintMenuViewModel PrintMenuView { get; private set; }
        #endregion

        #region Command
        public RelayCommand<IFilterKeyEventArgs> OnKeyDownCommand
        {
            get => new RelayCommand<IFilterKeyEventArgs>(e =>
            {
                using (e)
                {
                    // Both checks run on every key press, and each one sends at most one message.
                    ExecuteUndoRedo(e);
                    ExecuteHamburgerMenu(e);
                }
            });
        }
        #endregion

        #region Constructors

        public EditorContentViewModel(IMessenger messenger)
            : base(messenger, MainContentType.Editor)
        {
            InitializeViewModels();
        }

        #endregion

        #region Methods

        private void InitializeViewModels()
        {
            CanvasContainerView = IoCProvider.Construct<CanvasContainerViewModel>(this);
            RibbonMenuView = IoCProvider.Construct<RibbonMenuViewModel>(this);
            LayerMenuView = IoCProvider.Construct<LayerMenuViewModel>(this);
            PrintPreviewMenuView = IoCProvider.Construct<PrintPreviewMenuViewModel>(this);
            PrintMenuView = IoCProvider.Construct<PrintMenuViewModel>(this);
        }

        private void ExecuteUndoRedo(IFilterKeyEventArgs e)
        {
            // Redo is tested first, so Ctrl+Shift+Z always goes to redo and the else branch only
            // sees presses that did not match it. Ctrl+Y is a second redo key.
            if ((e.IsPressCtrlShift && e.Key == ConsoleKey.Z) || (e.IsPressCtrl && e.Key == ConsoleKey.Y))
            {
                MessengerInstance.Send(new UndoRedoMessage(HistoryType.Redo));
            }
            else if (e.IsPressCtrl && e.Key == ConsoleKey.Z)
            {
                MessengerInstance.Send(new UndoRedoMessage(HistoryType.Undo));
            }
        }
        private void ExecuteHamburgerMenu(IFilterKeyEventArgs e)
        {
            // Same ordering as undo and redo: Ctrl+Shift+S (Save As) is tested before plain Ctrl+S
            // (Save).
            if (e.IsPressCtrlShift && e.Key == ConsoleKey.S)
            {
                MessengerInstance.Send(new HamburgerMenuSelectedMessage(HamburgerMenuType.SaveAs));
            }
            else if(e.IsPressCtrl && e.Key == ConsoleKey.S)
            {
                MessengerInstance.Send(new HamburgerMenuSelectedMessage(HamburgerMenuType.Save));
            }
        }
        #endregion
    }
}
