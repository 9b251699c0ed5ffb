using Cyrerio.Common.CommonEnum;

namespace Cyrerio.UiModule.Interface
{
    /// <summary>
    /// TReturn lets each implementation choose what GetData returns for encoded data.
    /// </summary>
    public interface IBarcodeWriter<TReturn>
    {
        /// <summary>
        /// Data 가져오기
        /// </summary>
        /// <param name="data"></param>
        TReturn GetData(string data);

        /// <summary>
        /// 포멧 설정
        /// </summary>
        /// <param name="barcodeType"></param>
        void SetFormat(BarcodeType barcodeType);
    }
}
