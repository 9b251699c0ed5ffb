/*
 * Edits a text layer in a RichTextBox and keeps the FlowDocument and the TextLayerViewModel in
 * step both ways. Load builds the document from the layer's Xaml (or its Text). Commit serialises
 * the document and sends it, with the plain text, through OnTextLayerLostFocusCommand. _shownXaml
 * holds the last Xaml either side produced, so the view can tell its own commits coming back from
 * outside changes. Menu format changes are applied to the document and committed at once, and
 * selection changes report the selection's format back to the menu.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Cyrerio.Common;
using Cyrerio.UiModule;
using Cyrerio.UiModule.EventArgsFilter;
using Cyrerio.UiModule.Helper;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    /// <summary>
    /// 텍스트 레이어: RichTextBox 의 문서를 레이어의 Xaml 로 채우고, 편집이 끝나면 OnTextLayerLostFocusCommand
    /// </summary>
    public partial class TextLayerView : UserControl
    {
        /// <summary>
        /// One formatter is shared by every instance and converts between Xaml strings and
        /// FlowDocuments.
        /// </summary>
        private static readonly ITextFormatter Formatter = new TextFormatter();

        // 메뉴의 글자 크기(pt)를 캔버스 단위(프린터 dot)로
        private static readonly double PointToDot = PrinterManager.Instance.PrinterDpi / 72;

        private TextLayerViewModel _layer;
        /// <summary>
        /// The Xaml this view last loaded or committed; a Xaml notification equal to it is this
        /// view's own edit coming back and doesn't reload.
        /// </summary>
        private string _shownXaml;

        public TextLayerView()
        {
            InitializeComponent();
            // Default size of 12 pt in canvas dots, for example 24 on a 144 dpi printer.
            Editor.FontSize = 12 * PointToDot;
            DataContextChanged += OnDataContextChanged;
            PreviewDragOver += OnPreviewDragOver;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_layer != null)
            {
                _layer.PropertyChanged -= OnLayerPropertyChanged;
            }

            _layer = e.NewValue as TextLayerViewModel;

            if (_layer?.LayerModel != null)
            {
                _layer.PropertyChanged += OnLayerPropertyChanged;
                Load();
                // Vertical alignment is set on the editor rather than in the document, so it is
                // applied again for each newly bound layer.
                ApplyStyle(nameof(TextLayerViewModel.VerticalTextAlignment));
            }
        }

        // RichTextBox 가 데이터 필드(열 번호) 끌어 놓기를 거절하지 않게
        private void OnPreviewDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(int)))
            {
                e.Effects = DragDropEffects.Copy;
                e.Handled = true;
            }
        }

        private void OnLayerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_layer?.LayerModel == null)
            {
                return;
            }

            // 이 뷰가 보낸 편집이 돌아온 것이 아니면(실행 취소, 데이터 행 변경...) 다시 읽는다
            if ((e.PropertyName == nameof(TextLayerViewModel.Xaml) && _layer.Xaml != _shownXaml) ||
                (e.PropertyName == nameof(TextLayerViewModel.Text) && (_layer.Text ?? string.Empty) != DocumentText))
            {
                Load();
            }
            else if (IsLoaded && ApplyStyle(e.PropertyName))
            {
                // ApplyStyle is true only when the document itself changed, so an empty typeface,
                // a size of 0 or less and vertical alignment cause no commit.
                Commit();
            }
        }

        /// <summary>
        /// A FlowDocument's text ends with the last paragraph's line break. Trimming it lets the
        /// text match the layer's Text; otherwise every Text notification would look foreign and
        /// reload.
        /// </summary>
        private string DocumentText => new TextRange(Editor.Document.ContentStart, Editor.Document.ContentEnd).Text.TrimEnd('\r', '\n');

        /// <summary>
        /// 레이어의 Xaml(서식)과 Text 로 문서를 만든다 (데이터 연동 중이면 Text 가 내용)
        /// </summary>
        private void Load()
        {
            // Recorded first, so a later Xaml notification carrying this same value doesn't reload
            // again.
            _shownXaml = _layer.Xaml;
            var document = Formatter.GetFlowDocument(_layer.Xaml);

            // With linked data or empty Xaml, the whole text is replaced by the layer's Text, and
            // a null Text gives an empty document.
            if (_layer.IsLinkedData || string.IsNullOrWhiteSpace(_layer.Xaml))
            {
                new TextRange(document.ContentStart, document.ContentEnd).Text = _layer.Text ?? string.Empty;
            }

            Editor.Document = document;
        }

        /// <summary>
        /// 메뉴에서 바뀐 서식을 선택 영역(없으면 문서 전체)에 적용
        /// </summary>
        private bool ApplyStyle(string propertyName)
        {
            var range = Editor.Selection.IsEmpty ? new TextRange(Editor.Document.ContentStart, Editor.Document.ContentEnd) : Editor.Selection;

            switch (propertyName)
            {
                case nameof(TextLayerViewModel.Typeface) when !string.IsNullOrEmpty(_layer.Typeface):
                    range.ApplyPropertyValue(TextElement.FontFamilyProperty, new FontFamily(_layer.Typeface));
                    return true;
                case nameof(TextLayerViewModel.FontSize) when _layer.FontSize > 0:
                    range.ApplyPropertyValue(TextElement.FontSizeProperty, _layer.FontSize * PointToDot);
                    return true;
                case nameof(TextLayerViewModel.IsBold):
                    range.ApplyPropertyValue(TextElement.FontWeightProperty, _layer.IsBold ? FontWeights.Bold : FontWeights.Normal);
                    return true;
                case nameof(TextLayerViewModel.IsItalic):
                    range.ApplyPropertyValue(TextElement.FontStyleProperty, _layer.IsItalic ? FontStyles.Italic : FontStyles.Normal);
                    return true;
                case nameof(TextLayerViewModel.IsUnderline):
                    range.ApplyPropertyValue(Inline.TextDecorationsProperty, _layer.IsUnderline ? TextDecorations.Underline : new TextDecorationCollection());
                    return true;
                case nameof(TextLayerViewModel.HorizontalTextAlignment):
                    // The value is matched by member name, so a HorizontalTextAlignment value with
                    // no TextAlignment member of the same name makes Enum.Parse throw.
                    range.ApplyPropertyValue(Paragraph.TextAlignmentProperty, Enum.Parse(typeof(TextAlignment), _layer.HorizontalTextAlignment.ToString()));
                    return true;
                case nameof(TextLayerViewModel.VerticalTextAlignment):
                    // Returns false because the alignment is set on the editor, not in the
                    // document, so there is nothing to commit.
                    Editor.VerticalAlignment = (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), _layer.VerticalTextAlignment.ToString());
                    return false;
            }

            return false;
        }

        private void Commit()
        {
            if (_layer?.LayerModel == null)
            {
                return;
            }

            // Updated before the command runs, so the Xaml change this command leads to matches it
            // and doesn't reload the editor under the user.
            _shownXaml = Formatter.GetText(Editor.Document);
            _layer.OnTextLayerLostFocusCommand.Execute(new FilterTextLayerLostFocusEventArgs(DocumentText, _shownXaml));
        }

        private void OnEditorLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (IsLoaded)
            {
                Commit();
            }
        }

        // 단축키(Ctrl+S 등)는 에디터가 받으므로, 그 전에 입력한 내용을 반영한다
        private void OnEditorKeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed with Ctrl held commits, not only shortcuts.
            if (IsLoaded && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                Commit();
            }
        }

        /// <summary>
        /// 선택 영역의 서식을 텍스트 메뉴에 알린다
        /// </summary>
        private void OnEditorSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Runs only with focus in the editor, so selection changes caused by Load or by code
            // aren't reported back to the menu.
            if (_layer?.LayerModel == null || !Editor.IsKeyboardFocusWithin)
            {
                return;
            }

            var selection = Editor.Selection;
            var fontSize = selection.GetPropertyValue(TextElement.FontSizeProperty);

            // A selection with mixed sizes gives a non-double value, sent as 0. A selection with
            // no single FontFamily sends null. Sizes go back to points, for example 24 dots at 144
            // dpi give 12.
            _layer.OnTextLayerUpdatedCommand.Execute(new FilterTextLayerUpdatedEventArgs(
                (selection.GetPropertyValue(TextElement.FontFamilyProperty) as FontFamily)?.Source,
                fontSize is double size ? Math.Round(size / PointToDot) : 0,
                Equals(selection.GetPropertyValue(TextElement.FontWeightProperty), FontWeights.Bold),
                Equals(selection.GetPropertyValue(TextElement.FontStyleProperty), FontStyles.Italic),
                selection.GetPropertyValue(Inline.TextDecorationsProperty) is TextDecorationCollection decorations && decorations.Count > 0,
                _layer.VerticalTextAlignment.ToString(),
                Convert.ToString(selection.GetPropertyValue(Paragraph.TextAlignmentProperty))));
        }
    }
}
