/*
 * Hosts the barcode settings window, built from three child menus constructed through the IoC
 * provider: barcode kinds, options and data input. The constructor creates the children first. It
 * then hands the container layer model to the data menu, and that model's barcode and QR code
 * layers to the options menu. A Cancel from the data menu closes the window, and disposal
 * unregisters and cleans up each child before the base disposal runs.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Define;
using Cyrerio.Model;
using System;

namespace Cyrerio.ViewModel
{
    public class ImportBarcodeDialogWindowViewModel : BaseWindowViewModel
    {

        public ImportBarcodeDialogWindowViewModel(IMessenger messenger,
            BarcodeContainerLayerModel layerModel) : base(messenger)
        {
            // Order matters, because InitializeBarcodeContainerLayer uses the child menus, which
            // are null until InitializeViews has run.
            InitializeViews();
            InitializeBarcodeContainerLayer(layerModel);
        }

        public override string Title => "Barcode Settings";


        public BarcodeKindsMenuViewModel BarcodeKindsMenuView { get; private set; }
        public BarcodeOptionMenuViewModel BarcodeOptionMenuView { get; private set; }
        public InputBarcodeDataMenuViewModel InputBarcodeDataMenuView { get; private set; }
        private void InitializeViews()
        {
            BarcodeKindsMenuView = IoCProvider.Construct<BarcodeKindsMenuViewModel>(this);

            BarcodeOptionMenuView = IoCProvider.Construct<BarcodeOptionMenuViewModel>(this);

            InputBarcodeDataMenuView = IoCProvider.Construct<InputBarcodeDataMenuViewModel>(this);
            InputBarcodeDataMenuView.Cancel += OnCancel;
        }
        private void InitializeBarcodeContainerLayer(BarcodeContainerLayerModel layerModel)
        {
            InputBarcodeDataMenuView.InitializeBarcodeContainerLayer(layerModel);
            BarcodeOptionMenuView.InitializeBarcodeLayer(layerModel.GetBarcodeLayer());
            BarcodeOptionMenuView.InitializeQRCodeLayer(layerModel.GetQRCodeLayer());
        }
        private void OnCancel(object sender, EventArgs e)
        {
            // The handler detaches itself before closing, so a later Cancel from the same menu
            // does not reach it again.
            InputBarcodeDataMenuView.Cancel -= OnCancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            MessengerInstance.Unregister(BarcodeKindsMenuView);
            BarcodeKindsMenuView.Cleanup();

            MessengerInstance.Unregister(BarcodeOptionMenuView);
            BarcodeOptionMenuView.Cleanup();

            MessengerInstance.Unregister(InputBarcodeDataMenuView);
            InputBarcodeDataMenuView.Cleanup();
            base.Dispose(disposing);
        }
    }
}
