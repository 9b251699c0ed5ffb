/*
 * Turns canvas messages (adding layers, Excel drops, text edits, crops, barcode and QR code data)
 * into changes on the canvas layers. Each edit builds a command over Layers, executes it right
 * away, and then asks for it to be recorded in history and for the print preview to refresh. An
 * Excel drop onto a barcode layer first goes through CheckValidBarcodeData, which can reject the
 * drop, warn about length, or switch the barcode type to CODE128. Clone copies the current state
 * into a new CanvasModel and wraps it through the model constructor, which passes a null messenger
 * to the base.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.IoC;
using Cyrerio.Model;
using Cyrerio.ViewModel.Command;
using Cyrerio.ViewModel.Message;
using Cyrerio.Common;
using CommonEnum = Cyrerio.Common.CommonEnum;
using Cyrerio.Common.Helper;
using Cyrerio.Common.Properties;
using Cyrerio.ViewModel.Common;
using Cyrerio.ViewModel.Helper;
using System.Text;

namespace Cyrerio.ViewModel
{
    /// <summary>
    /// 캔버스 뷰모델
    /// </summary>
    public class CanvasViewModel : BaseCanvasViewModel<CanvasModel>
    {
        public CanvasViewModel(IMessenger messenger) : base(messenger)
        {

        }

        /// <summary>
        /// 복제 생성 생성자
        /// </summary>
        /// <param name="model"> 캔버스 모델 </param>
        public CanvasViewModel(CanvasModel model) : base(null, model)
        {

        }

        /// <summary>
        /// 라벨 유형
        /// </summary>
        public override LabelType LabelType
        {
            get { return Model.LabelType; }
        }

        /// <summary>
        /// 레이어 추가 메시지 발생시
        /// </summary>
        /// <param name="message"> 레이어 추가 메시지 </param>
        protected override void OnAddLayerMessage(AddLayerMessage message)
        {
            // Layer types other than the four listed here fall through and add nothing.
            switch (message.LayerType)
            {
                case LayerType.Text:
                    CreateTextLayer(message.X, message.Y, -1);
                    break;

                case LayerType.Image:
                    CreateImageLayer(message.X, message.Y);
                    break;

                case LayerType.Barcode:
                case LayerType.QRCode:
                    // Barcode and QR code layers share one creation path, and the message's layer
                    // type decides which kind is built.
                    CreateBarcodeLayer(message.LayerType);
                    break;
            }
        }

        protected override void OnDragAndDropExcelDataMessage(DragAndDropExcelDataMessage message)
        {
            // The value is read from the Excel data at the current RowIndex and the dropped
            // column, before the target is known, so validation and the command see the same
            // string.
            string newData = Model.ExcelData.GetData(RowIndex, message.ColumnIndex);

            // 바코드 레이어인 경우
            if (Layers.FirstOrDefault(layer => layer.LayerModel.GetHashCode() == message.LayerHashCode) is BarcodeContainerLayerViewModel layerViewModel)
            {
                // Only a barcode layer is validated; the target is found by matching its layer
                // model's hash code to LayerHashCode. If validation returns false, nothing changes
                // and no history is added.
                if (CheckValidBarcodeData(layerViewModel, newData))
                {
                    ProcessDragAndDropExcelData(message, newData);
                }
            }
            else
            {
                // Non-barcode layers, or a hash code that matches no layer, go straight to
                // processing without checks.
                ProcessDragAndDropExcelData(message, newData);
            }
        }

        /// <summary>
        /// Excel Drop 데이터 처리
        /// </summary>
        /// <param name="message"> Excel Drop 메시지 </param>
        /// <param name="newData"> 데이터 </param>
        private void ProcessDragAndDropExcelData(DragAndDropExcelDataMessage message, string newData)
        {
            var command = new DragAndDropExcelDataCommand(Layers, message.LayerHashCode, newData, message.ColumnIndex);

            // The command is executed before it is sent to history, so the history entry holds an
            // edit that has already been applied, and undo reverses it.
            command.Execute();

            RequestAddHistory(command);
            RequestUpdatePrintPreview();

            // The dropped-on layer is selected last, after the data and preview requests.
            Select(message.LayerHashCode);
        }

        /// <summary>
        /// 텍스트 수정 메시지 발생시
        /// </summary>
        /// <param name="message"> 텍스트 수정 메시지 </param>
        protected override void OnTextEditedMessage(TextEditedMessage message)
        {
            // The command carries both the plain text and its Xaml form for the edited layer.
            var command = new TextEditedCommand(Layers, message.LayerHashCode, message.Text, message.Xaml);

            command.Execute();

            RequestAddHistory(command);
            RequestUpdatePrintPreview();
        }

        /// <summary>
        /// 이미지 잘라내기 메시지 발생시
        /// </summary>
        /// <param name="message"> 이미지 잘라내기 메시지 </param>
        protected override void OnCroppedMessage(CroppedMessage message)
        {
            var target = FindLayer(message.LayerHashCode) as ImageLayerModel;
            // A missing layer, or one that is not an image layer, ends the handler with no command
            // and no history entry.
            if (target == null)
            {
                return;
            }

            var command = new CropCommand(Layers, target, message);

            command.Execute();

            RequestAddHistory(command);
            RequestUpdatePrintPreview();
        }

        /// <summary>
        /// 바코드 데이터 적용 메시지 발생시
        /// </summary>
        /// <param name="message"> 바코드 데이터 적용 메시지 </param>
        protected override void OnApplyBarcodeDataMessage(ApplyBarcodeDataMessage message)
        {
            // Applied only when the current selection is a barcode container; otherwise the
            // message is ignored.
            if (IsAnySelectedLayer && SelectedLayer is BarcodeContainerLayerViewModel container)
            {
                var command = new ApplyBarcodeDataCommand(Layers, container.LayerModel, message);

                command.Execute();

                RequestAddHistory(command);
                RequestUpdatePrintPreview();
            }
        }

        /// <summary>
        /// QRCode 데이터 적용 메시지 발생시
        /// </summary>
        /// <param name="message"> QRCode 데이터 적용 메시지 </param>
        protected override void OnApplyQRCodeDataMessage(ApplyQRCodeDataMessage message)
        {
            // Same guard as the barcode handler: with no selected barcode container, nothing
            // happens.
            if (IsAnySelectedLayer && SelectedLayer is BarcodeContainerLayerViewModel container)
            {
                var command = new ApplyQRCodeDataCommand(Layers, container.LayerModel, message);

                command.Execute();

                RequestAddHistory(command);
                RequestUpdatePrintPreview();
            }
        }

        /// <summary>
        /// 유효한 바코드 데이터 인지 확인
        /// </summary>
        private bool CheckValidBarcodeData(BarcodeContainerLayerViewModel layerViewModel, string newData)
        {
            // 1D Barcode 경우
            if (layerViewModel.Dimension == CommonEnum.BarcodeDimension.OneD
                && RegexHelper.ContainsNonASCIIChars(newData))
            {
                // The checks run in order and the first one that fails returns. For example, "A1가"
                // on a 1D barcode contains a non-ASCII character, so this dialog lists the allowed
                // characters and the drop is refused.
                using (var messageBox = IoCProvider.Construct<MessageWindowViewModel>(this))
                {
                    messageBox.Title = Languages.Menu_Warning;
                    messageBox.Message = new StringBuilder()
                                            .AppendLine("허용하지 않는 문자가 포함되어 있습니다")
                                            .AppendLine($"{layerViewModel.Type} 은 아래의 문자만 허용합니다")
                                            .AppendLine()
                                            .Append(layerViewModel.AvailableCharacters).ToString();

                    messageBox.ShowDialog();
                }

                // A 1D rejection returns without a choice, and the later character and length
                // checks are skipped.
                return false;
            }

            // 바코드 타입에서 허용하는 문자인지 체크
            if (RegexHelper.ContainsDisallowedChars(newData, layerViewModel.RegexCharacters))
            {
                // Code128 코드 변경 확인
                using (var messageBox = IoCProvider.Construct<MessageWindowViewModel>(this, DialogControlType.ConfirmCancel))
                {
                    messageBox.Title = Languages.Menu_Warning;
                    messageBox.Message = $"잘못된 데이터 형식입니다. Code 128 로 변경하시겠습니까?";
                    messageBox.ShowDialog();

                    // Code128 로 타입 변경
                    if (messageBox.ReturnType == DialogReturnType.Confirm)
                    {
                        // The type changes on the view model before returning, so the drop that
                        // follows uses CODE128.
                        layerViewModel.Type = CommonEnum.BarcodeType.CODE128;
                    }

                    // Confirm returns true and lets the drop through with the new type. Cancel
                    // returns false and leaves the type unchanged. Either way, the length check
                    // below is never reached.
                    return messageBox.ReturnType == DialogReturnType.Confirm;
                }
            }

            // Excel Drop 된 데이터 길이가 바코드 타입에 허용된 최대 길이를 초과한 경우
            if (newData.Length > layerViewModel.MaxLength)
            {
                // 데이터가 잘릴 수 있음을 알림
                using (var messageBox = IoCProvider.Construct<MessageWindowViewModel>(this, DialogControlType.ConfirmCancel))
                {
                    messageBox.Title = Languages.Menu_Warning;
                    messageBox.Message = new StringBuilder()
                                            .AppendLine($"{layerViewModel.Type} 의 데이터 길이는 {layerViewModel.MaxLength}자가 최대입니다")
                                            .AppendLine("데이터가 잘릴 수 있습니다").ToString();

                    messageBox.ShowDialog();

                    // Over-length data, for example 25 characters against a MaxLength of 20, is
                    // passed on unchanged if the user confirms; the dialog only warns that it may
                    // be cut.
                    return messageBox.ReturnType == DialogReturnType.Confirm;
                }
            }

            // Data that passed every check is accepted without a dialog.
            return true;
        }

        /// <summary>
        /// 뷰모델의 현재 상태를 자료형으로 변환
        /// </summary>
        public override object Clone()
        {
            // Paper type and orientation come from this view model's properties, and Excel data is
            // cloned only when present, otherwise it stays null.
            var model = new CanvasModel
            {
                PaperType = PaperType,
                Orientation = Orientation,
                ExcelData = Model.ExcelData?.Clone() as IExcelData,
                Layers = Layers.Select(layerViewModel => layerViewModel.LayerModel.Clone())
                                .OfType<BaseLayerModel>()
                                .ToArray()
            };

            // The copy is built through the model constructor, so it has no messenger of its own.
            return new CanvasViewModel(model);
        }
    }
}
