using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class ChangeTextAlignmentMessage : BaseMessage
    {
        public ChangeTextAlignmentMessage(VerticalTextAilgnment verticalTextAilgnment, HorizontalTextAlignment horizontalTextAlignment)
        {
            VerticalTextAilgnment = verticalTextAilgnment;
            HorizontalTextAlignment = horizontalTextAlignment;
        }

        public VerticalTextAilgnment VerticalTextAilgnment { get; }

        public HorizontalTextAlignment HorizontalTextAlignment { get; }
    }
}
