/*
 * Message carrying a newly chosen QR error-correction level as an ECCLevel value.
 */
using Cyrerio.Common.CommonEnum;

namespace Cyrerio.ViewModel.Message
{
    public class ECCLevelChangedMessage : BaseMessage
    {
        public ECCLevel ECCLevel { get; }

        public ECCLevelChangedMessage(ECCLevel eccLevel)
        {
            ECCLevel = eccLevel;
        }
    }
}
