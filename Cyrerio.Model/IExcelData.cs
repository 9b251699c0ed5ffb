using System;
using System.Data;

namespace Cyrerio.Model
{
    /// <summary>
    /// Read-only import state plus cell access.
    /// </summary>
    public interface IExcelData : IReadOnlyExcelData
    {
        /// <summary>
        /// Returns the cell at rowIndex and columnIndex of DataView as text.
        /// </summary>
        string GetData(int rowIndex, int columnIndex);
    }

    /// <summary>
    /// Read-only view of the import state; Clone returns a new object with the same values.
    /// </summary>
    public interface IReadOnlyExcelData : ICloneable
    {
        /// <summary>
        /// Import Data Window의 Step
        /// </summary>
        ImportDataStep Step { get; }

        /// <summary>
        /// 임포트시킬 엑셀 데이터의 경로
        /// </summary>
        string FilePath { get; }

        /// <summary>
        /// 임포트시킬 엑셀 데이터
        /// </summary>
        DataView DataView { get; }

        /// <summary>
        /// 임포트시킬 엑셀 데이터의 sheet 이름
        /// </summary>
        string SheetName { get; }

        /// <summary>
        /// 임포트시킬 엑셀 데이터의 기준 행 인덱스
        /// (필드 명을 위해 사용됨)
        /// </summary>
        int RowIndex { get; }

        /// <summary>
        /// 임포트시킬 엑셀 데이터 필드 index 
        /// </summary>
        int[] SelectedColumnsIndex { get; }

        /// <summary>
        /// 임포트 시킬 엑셀 데이터 시작 index
        /// 0일 경우 빈 값으로 저장
        /// </summary>
        int StartRangeIndex { get; }

        /// <summary>
        /// 임포트 시킬 엑셀 데이터 끝 index
        /// 0일 경우 빈 값으로 저장
        /// </summary>
        int EndRangeIndex { get; }
    }
}
