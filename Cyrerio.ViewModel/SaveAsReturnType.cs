namespace Cyrerio.ViewModel
{
    /// <summary>
    /// DialogWindow의 클로즈 시 리턴 타입
    /// </summary>
    public enum SaveAsReturnType
    {
        /// <summary>
        /// Dialog를 종료하고 저장작업
        /// </summary>
        Save = 0,
        /// <summary>
        /// Dialog를 종료하고 닫기
        /// </summary>
        NotSave = 1,
        /// <summary>
        /// Dialog를 끄지않고 다른 이름으로 저장 화면 유지
        /// </summary>
        Cancel = 2,
    }
}
