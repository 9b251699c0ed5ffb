/*
 * Prints a label document to the printer named by PrinterManager through an XPS visuals collator,
 * as one batch. For each requested data row, it switches the document to that row, renders it to
 * an image sized to the page, and writes that visual Copies times. All work runs on the
 * application dispatcher, and failures are logged and rethrown. The document passed in is disposed
 * together with this object.
 */
using System;
using System.Printing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cyrerio.Common;
using Cyrerio.Define;
using Cyrerio.Define.Document;
using Cyrerio.UiModule.Helper;

namespace Cyrerio.Label.Services
{
    /// <summary>
    /// 선택된 프린터로 라벨을 행마다 Copies 매씩 출력한다
    /// </summary>
    public class PrintDocument : IPrintDocument
    {
        private readonly IDocument _document;

        public PrintDocument(IDocument document)
        {
            _document = document;
        }

        /// <summary>
        /// Copies written for each row; zero or less writes nothing for that row.
        /// </summary>
        public int Copies { private get; set; } = 1;

        /// <summary>
        /// The default { -1 } prints once without changing the document's current row, and any
        /// negative index behaves the same way.
        /// </summary>
        public int[] RowIndexToPrints { private get; set; } = { -1 };

        /// <summary>
        /// Runs synchronously on the application dispatcher, the thread on which the Image visuals
        /// below are created.
        /// </summary>
        public void Print() => Application.Current.Dispatcher.Invoke(() =>
        {
            try
            {
                // 캔버스는 프린터 픽셀 단위: 프린터 DPI 의 실제 크기로 출력한다
                double ratio = AppSettings.Instance.Ratio;
                // Page size is the document's pixel size times the configured ratio, e.g. 400 px
                // at ratio 0.75 gives 300.
                Size size = new Size(_document.PixelWidth * ratio, _document.PixelHeight * ratio);
                // The same ticket is used for both collator tickets and for every page written.
                PrintTicket ticket = new PrintTicket { PageMediaSize = new PageMediaSize(size.Width, size.Height) };

                using (LocalPrintServer server = new LocalPrintServer())
                using (PrintQueue queue = server.GetPrintQueue(PrinterManager.Instance.PrinterName))
                {
                    var collator = PrintQueue.CreateXpsDocumentWriter(queue).CreateVisualsCollator(ticket, ticket);
                    collator.BeginBatchWrite();

                    foreach (int rowIndex in RowIndexToPrints)
                    {
                        // A negative index keeps the document's current row.
                        if (rowIndex >= 0)
                        {
                            _document.ChangeRowIndex(rowIndex);
                        }

                        // Rendered at the document's own pixel size, then stretched to the page
                        // size by the Image below.
                        byte[] bytes = ThumbnailHelper.Render(_document, _document.PixelWidth, _document.PixelHeight);
                        Image label = new Image { Source = ImageHelper.GetImageFromBytes(bytes), Width = size.Width, Height = size.Height, Stretch = Stretch.Fill };
                        label.Measure(size);
                        // Measure and Arrange lay out the Image, which is not in any window, so
                        // that it has a size when it is written.
                        label.Arrange(new Rect(size));

                        // The same laid-out visual is written once per copy.
                        for (int i = 0; i < Copies; i++)
                        {
                            collator.Write(label, ticket);
                        }
                    }

                    collator.EndBatchWrite();
                }
            }
            catch (Exception e)
            {
                // Logged and then rethrown, so the caller still sees the failure.
                LogManager.Instance.Error("Failed Print", e);
                throw;
            }
        });

        /// <summary>
        /// Queues Print on the dispatcher; the returned Task completes after Print has run.
        /// </summary>
        public Task PrintAsync() => Application.Current.Dispatcher.InvokeAsync(Print).Task;

        public void Dispose()
        {
            // Disposing this object also disposes the document given to the constructor.
            _document.Dispose();
        }
    }
}
