using Cyrerio.Model;

namespace Cyrerio.ViewModel.Common
{
    /// <summary>
    /// Read side of a data sheet, paired with IDataSheetWriter.
    /// </summary>
    public interface IDataSheetReader
    {
        /// <summary>
        /// 데이터시트 모델을 반환한다.
        /// </summary>
        /// <returns></returns>
        DataSheetModel GetModel();
    }
}
