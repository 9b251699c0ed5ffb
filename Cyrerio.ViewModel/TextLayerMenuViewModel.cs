/*
 * Menu state for text layers: typeface, size, style toggles and alignments bound to the view.
 * Displayed values come in through TextLayerUpdatedMessage, whose event args are copied into the
 * properties, and user choices go out as change messages to the layers. Typeface choices are the
 * installed font families read once at construction, and sizes come from a fixed stepped list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common.CommonEnum;
using Cyrerio.Common.IoC;
using Cyrerio.Define.Helper;
using Cyrerio.ViewModel.Message;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Cyrerio.ViewModel
{
    public class TextLayerMenuViewModel : BaseLayerMenuViewModel
    {
        /// <summary>
        /// Snapshot taken when the view model is created; fonts installed later do not appear.
        /// </summary>
        public ObservableCollection<string> Typefaces { get; } = new ObservableCollection<string>(IoCProvider.GetSingleton<IFontHelper>().InstalledFontFamilies);

        public ObservableCollection<double> FontSizes { get; }
        
        private string _typeface;
        private double _fontSize;
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderline;
        private double _lineSpacing;
        private double _letterSpacing;
        private VerticalTextAlignment _verticalTextAlignment;
        private HorizontalTextAlignment _horizontalTextAlignment;

        public TextLayerMenuViewModel(IMessenger messenger)
            : base(messenger, LayerType.Text)
        {
            FontSizes = new ObservableCollection<double>(GetFontSizes());
        }

        public string Typeface
        {
            get { return _typeface; }
            set { SetProperty(ref _typeface, value); }
        }

        public double FontSize
        {
            get { return _fontSize; }
            set { SetProperty(ref _fontSize, value); }
        }

        public bool IsBold
        {
            get { return _isBold; }
            set { Set(ref _isBold, value); }
        }

        public bool IsItalic
        {
            get { return _isItalic; }
            set { Set(ref _isItalic, value); }
        }

        public bool IsUnderline
        {
            get { return _isUnderline; }
            set { Set(ref _isUnderline, value); }
        }

        public double LineSpacing
        {
            get { return _lineSpacing; }
            set { Set(ref _lineSpacing, value); }
        }

        public double LetterSpacing
        {
            get { return _letterSpacing; }
            set { Set(ref _letterSpacing, value); }
        }

        public VerticalTextAlignment VerticalTextAlignment
        {
            get { return _verticalTextAlignment; }
            set { Set(ref _verticalTextAlignment, value); }
        }

        public HorizontalTextAlignment HorizontalTextAlignment
        {
            get { return _horizontalTextAlignment; }
            set { Set(ref _horizontalTextAlignment, value); }
        }

        protected override void OnRegisterMessage(IMessenger messenger)
        {
            messenger.Register<TextLayerUpdatedMessage>(this, OnTextLayerUpdatedMessage);
        }

        public RelayCommand<string> OnTypefaceSelectionChangedCommand => new RelayCommand<string>((typeface) =>
        {
            // Typeface is not set here; it changes only through TextLayerUpdatedMessage.
            MessengerInstance.Send(new ChangeTypefaceMessage(typeface));
        });

        public RelayCommand<double> OnFontSizeSelectionChangedCommand => new RelayCommand<double>((fontSize) =>
        {
            MessengerInstance.Send(new ChangeFontSizeMessage(fontSize));
        });

        public RelayCommand OnChangeBoldCommand => new RelayCommand(() =>
        {
            // The local flag flips first and the message carries the property name and the new
            // value, so one message type serves bold, italic and underline.
            IsBold = !IsBold;
            MessengerInstance.Send(new ChangeFontStyleMessage(nameof(IsBold), IsBold));
        });

        public RelayCommand OnChangeItalicCommand => new RelayCommand(() =>
        {
            IsItalic = !IsItalic;
            MessengerInstance.Send(new ChangeFontStyleMessage(nameof(IsItalic), IsItalic));
        });

        public RelayCommand OnChangeUnderlineCommand => new RelayCommand(() =>
        {
            IsUnderline = !IsUnderline;
            MessengerInstance.Send(new ChangeFontStyleMessage(nameof(IsUnderline), IsUnderline));
        });
        

        public RelayCommand<string> OnChangeHorizontalTextAlignmentCommand => new RelayCommand<string>((horizontalTextAlignment) =>
        {
            // The command parameter is the member name as a string; text that does not parse
            // leaves the alignment unchanged and sends nothing.
            if (Enum.TryParse(horizontalTextAlignment, out HorizontalTextAlignment value))
            {
                HorizontalTextAlignment = value;

                OnSendChangeTextAlignmentMessage();
            }
        });

        public RelayCommand<string> OnChangeVerticalTextAlignmentCommand => new RelayCommand<string>((verticalTextAlignment) =>
        {
            if (Enum.TryParse(verticalTextAlignment, out VerticalTextAlignment value))
            {
                VerticalTextAlignment = value;

                OnSendChangeTextAlignmentMessage();
            }
        });

        private void OnSendChangeTextAlignmentMessage()
        {
            // Both alignments always go together, so changing one axis resends the current value
            // of the other.
            MessengerInstance.Send(new ChangeTextAlignmentMessage(VerticalTextAlignment, HorizontalTextAlignment));
        }

        /// <summary>
        /// Builds 17 sizes from 8 to 72 with steps that grow with the size: 8 to 11 by 1, 12 to 22
        /// by 2, 24 to 32 by 4, then 36, 48, 60 and 72; the step after 72 gives 84, which ends the
        /// loop.
        /// </summary>
        private double[] GetFontSizes()
        {
            List<double> fontSizes = new List<double>();

            double fontSize = 8;

            while (fontSize <= 72)
            {
                fontSizes.Add(fontSize);

                // Thresholds are tested from the largest down so each size takes the step of its
                // own band; for example 32 falls in the 24 band and steps to 36, which then takes
                // the 12 step.
                if (fontSize >= 36)
                {
                    fontSize += 12;
                }
                else if (fontSize >= 24)
                {
                    fontSize += 4;
                }
                else if (fontSize >= 12)
                {
                    fontSize += 2;
                }
                else
                {
                    fontSize += 1;
                }
            }

            return fontSizes.ToArray();
        }

        private void OnTextLayerUpdatedMessage(TextLayerUpdatedMessage message)
        {
            // The event args are disposed once the copy is done, so nothing may keep a reference
            // to them.
            using (var eventArgs = message.EventArgs)
            {
                Typeface = eventArgs.Typeface;
                FontSize = eventArgs.FontSize;
                IsBold = eventArgs.IsBold;
                IsItalic = eventArgs.IsItalic;
                IsUnderline = eventArgs.IsUnderline;

                // An alignment string that does not parse keeps the previous value instead of
                // resetting it.
                if (Enum.TryParse(eventArgs.VerticalTextAlignment, out VerticalTextAlignment verticalTextAlignment))
                    VerticalTextAlignment = verticalTextAlignment;

                if (Enum.TryParse(eventArgs.HorizontalTextAlignment, out HorizontalTextAlignment horizontalTextAlignment))
                    HorizontalTextAlignment = horizontalTextAlignment;
            }
        }
    }
}
