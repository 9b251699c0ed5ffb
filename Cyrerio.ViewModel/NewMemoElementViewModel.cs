/*
 * Template for creating a new memo of one paper size. It shows the paper dimensions and a rendered
 * thumbnail. Opening it, through Open or Enter, raises Opening with a fresh canvas model for
 * listeners to use.
 */
using System;
using System.IO;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Model;

namespace Cyrerio.ViewModel
{
    public class NewMemoElementOpenedEventArgs : EventArgs
    {
        public CanvasModel Model { get; }

        public NewMemoElementOpenedEventArgs(CanvasModel model)
        {
            this.Model = model;
        }
    }

    public class NewMemoElementViewModel : BaseElementViewModel<FileInfo>
    {
        public NewMemoElementViewModel(CanvasModel model)
            : base(null, model.PaperType.ToString(), ElementType.NewMemo)
        {
            this.Model = model;
            // For example, a model of 72 by 20 gives the title 72mm x 20mm.
            this.Title = $"{model.PaperWidth}mm x {model.PaperHeight}mm";

            this.InitializeMemoThumbnail(model);
        }

        /// <summary>
        /// Lower than the 0 returned by BackElementViewModel.
        /// </summary>
        public override int OrderIndex => -1;

        private CanvasModel Model { get; }
        public string InchInfo => this.Model.GetInchInfo();

        public IMemoThumbnail MemoThumbnail { get; private set; }

        public event EventHandler<NewMemoElementOpenedEventArgs> Opening;

        private void InitializeMemoThumbnail(CanvasModel model)
        {
            // A temporary canvas view model renders the template so the helper can produce image
            // bytes; both are disposed after Create returns.
            using (var canvasViewModel = new CanvasViewModel(model))
            using (var thumbnailHelper = Cyrerio.Common.IoC.IoCProvider.GetInstance<Define.Helper.IThumbnailHelper>(canvasViewModel))
            {
                this.MemoThumbnail = new MemoThumbnailViewModel
                {
                    Bytes = thumbnailHelper.Create(),
                    PixelWidth = model.PixelWidth,
                    PixelHeight = model.PixelHeight,
                    PaperMargin = model.PaperMargin
                };
            }
        }

        protected override void Open()
        {
            // Only PaperType and Orientation are copied into a new model, so the template model is
            // never handed to listeners.
            this.Opening?.Invoke(this, new NewMemoElementOpenedEventArgs(new CanvasModel
            {
                PaperType = this.Model.PaperType,
                Orientation = this.Model.Orientation
            }));
        }

        protected override void OnKeyDown(ConsoleKey key)
        {
            if (key == ConsoleKey.Enter)
            {
                this.Open();
            }
        }
    }
}
