/*
 * Immutable message carrying a vertical and a horizontal text alignment together, so a receiver
 * can apply both values from one notification.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class ChangeTextAlignmentMessage : BaseMessage
    {
        public ChangeTextAlignmentMessage(VerticalTextAlignment verticalTextAlignment, HorizontalTextAlignment horizontalTextAlignment)
        {
            VerticalTextAlignment = verticalTextAlignment;
            HorizontalTextAlignment = horizontalTextAlignment;
        }

        public VerticalTextAlignment VerticalTextAlignment { get; }

        public HorizontalTextAlignment HorizontalTextAlignment { get; }
    }
}
