/*
 * View model for a text layer on the canvas. Text and Xaml are stored in the layer model, while
 * font, spacing and alignment are held here. Formatting messages change these properties only on a
 * selected layer. Edits from the text control go out as TextLayerUpdatedMessage or
 * TextEditedMessage, and ChangeData sets the text from the plain string that Data returns.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Define;
using Cyrerio.Define.EventArgsFilter;
using Cyrerio.Model;
using Cyrerio.ViewModel.Message;
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel
{
    public class TextLayerViewModel : BaseLinkedDataLayerViewModel<TextLayerModel>
    {
        #region Information for Text Layer

        public override LayerType LayerType => LayerType.Text;
        /// <summary>
        /// Data exposes the plain text, and ChangeData takes it back.
        /// </summary>
        public override string Data => Text;

        public string Text
        {
            // Reads and writes go straight to LayerModel, and the change notification is raised
            // here.
            get => LayerModel.Text;
            set
            {
                LayerModel.Text = value;
                RaisePropertyChanged("Text");
            }
        }

        public string Xaml
        {
            get => LayerModel.Xaml;
            set
            {
                LayerModel.Xaml = value;
                RaisePropertyChanged("Xaml");
            }
        }

        #endregion

        #region Text Style

        private string _typeface;
        public string Typeface
        {
            get => _typeface;
            set => SetProperty(ref _typeface, value);
        }

        private double _fontSize;
        public double FontSize
        {
            get => _fontSize;
            set => SetProperty(ref _fontSize, value);
        }

        private bool _isBold;
        public bool IsBold
        {
            get => _isBold;
            set => SetProperty(ref _isBold, value);
        }

        private bool _isItalic;
        public bool IsItalic
        {
            get => _isItalic;
            set => SetProperty(ref _isItalic, value);
        }

        private bool _isUnderline;
        public bool IsUnderline
        {
            get => _isUnderline;
            set => SetProperty(ref _isUnderline, value);
        }

        private double _lineSpacing;
        public double LineSpacing
        {
            get => _lineSpacing;
            set => SetProperty(ref _lineSpacing, value);
        }

        private double _letterSpacing;
        public double LetterSpacing
        {
            get => _letterSpacing;
            set => SetProperty(ref _letterSpacing, value);
        }

        #endregion

        #region Layout
        private VerticalTextAlignment _verticalTextAlignment;
        public VerticalTextAlignment VerticalTextAlignment
        {
            get => _verticalTextAlignment;
            set => SetProperty(ref _verticalTextAlignment, value);
        }

        private HorizontalTextAlignment _horizontalTextAlignment;
        public HorizontalTextAlignment HorizontalTextAlignment
        {
            get => _horizontalTextAlignment;
            set => SetProperty(ref _horizontalTextAlignment, value);
        }

        #endregion

        #region Command

        public RelayCommand<IFilterTextLayerUpdatedEventArgs> OnTextLayerUpdatedCommand
        {
            get => new RelayCommand<IFilterTextLayerUpdatedEventArgs>(e =>
            {
                // Forwards the control's update args unchanged on the messenger.
                MessengerInstance.Send(new TextLayerUpdatedMessage(e));
            });
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Two constructors: one without a model and one that wraps an existing TextLayerModel.
        /// </summary>
        public TextLayerViewModel(IMessenger messenger) : base(messenger)
        {
        }

        public TextLayerViewModel(IMessenger messenger, TextLayerModel layerModel)
            : base(messenger, layerModel)
        {
        }

        public RelayCommand<IFilterTextLayerLostFocusEventArgs> OnTextLayerLostFocusCommand
        {
            get => new RelayCommand<IFilterTextLayerLostFocusEventArgs>(e =>
            {
                // Does nothing when no model is attached; the args are disposed only on the other
                // path.
                if (LayerModel != null)
                {
                    using (e)
                    {
                        // A layer with no text and no markup that loses focus with empty editor
                        // text just takes the editor's values, and no edit message is sent.
                        if (string.IsNullOrEmpty(Text) && string.IsNullOrWhiteSpace(Xaml) && string.IsNullOrEmpty(e.Text))
                        {
                            Text = e.Text;
                            Xaml = e.Xaml;
                            return;
                        }

                        // Only a change in markup counts as an edit. The message names the layer
                        // by its model's hash code and carries the new text and markup, while Text
                        // and Xaml on this layer stay as they were.
                        if (e.Xaml != Xaml)
                        {
                            MessengerInstance.Send(new TextEditedMessage(LayerModel.GetHashCode(), e.Text, e.Xaml));
                        }
                    }
                }
            });
        }

        #endregion

        #region Methods
        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<ChangeTypefaceMessage>(this, OnChangeTypefaceMessage);
            messenger.Register<ChangeFontSizeMessage>(this, OnChangeFontSizeMessage);
            messenger.Register<ChangeFontStyleMessage>(this, OnChangeTextStyleMessage);
            messenger.Register<ChangeTextAlignmentMessage>(this, OnChangeTextAlignmentMessage);

            // Registers the formatting handlers, then lets the base add its own registrations.
            base.OnRegisterMessage(messenger);
        }
        private void OnChangeTypefaceMessage(ChangeTypefaceMessage message)
        {
            // These messages reach every registered text layer, so the IsSelected check limits
            // each change to the selected ones.
            if (IsSelected)
            {
                Typeface = message.TypefaceName;
            }
        }
        private void OnChangeFontSizeMessage(ChangeFontSizeMessage message)
        {
            if (IsSelected)
            {
                FontSize = message.FontSize;
            }
        }
        private void OnChangeTextStyleMessage(ChangeFontStyleMessage message)
        {
            if (IsSelected)
            {
                // Sets, by reflection, the public property whose name the message gives; e.g.
                // "IsBold" with true sets IsBold. The name must match a property of this type and
                // the value must fit that property's type.
                GetType().GetProperty(message.StylePropertyName).SetValue(this, message.Value);
            }
        }

        private void OnChangeTextAlignmentMessage(ChangeTextAlignmentMessage message)
        {
            if (IsSelected)
            {
                VerticalTextAlignment = message.VerticalTextAlignment;
                HorizontalTextAlignment = message.HorizontalTextAlignment;
            }
        }

        public override void ChangeData(string data)
        {
            Text = data;
            // A null string also clears Xaml; any other value replaces only Text and leaves the
            // markup as it was.
            if (data == null)
            {
                Xaml = null;
            }
            
        }
        #endregion
    }
}
