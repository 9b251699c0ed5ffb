/*
 * Extension and static helpers for DataTables that hold spreadsheet data. They prepend an index
 * column, insert a row or a column of values, trim empty rows and columns from the edges, and
 * convert sheet names to and from the form ending in a dollar sign. Each trimming helper copies
 * the rows or columns into an array before removing any, and stops at the first non-empty one from
 * its side.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyrerio.ViewModel.Helper
{
    /// <summary>
    /// DataTable에 대하여 좀 더 다양한 편의기능을 제공하는 Extender 클래스
    /// </summary>
    public static class DataTableHelper
    {
        public static void InitializeDataTable(this DataTable dataTable)
        {
            #region InitializeColumns (Cyrerio 전용 Index 칼럼)

            const string IndexColumnName = "Index";
            // Add throws when the table already has a column named Index, so this must run only
            // once per table.
            DataColumn createdIndexColumn = dataTable.Columns.Add(IndexColumnName, typeof(string));
            createdIndexColumn.SetOrdinal(0); // 칼럼의 인덱스를 0번으로 설정한다.

            foreach (DataRow row in createdIndexColumn.Table.Rows)
            {
                int rowIndex = createdIndexColumn.Table.Rows.IndexOf(row);
                // The values are text: row 0 gets an empty string and each later row gets its
                // position, so three rows give "", "1" and "2".
                row[IndexColumnName] = rowIndex >= 1 ? rowIndex.ToString() : string.Empty;
            }

            #endregion
        }

        /// <summary>
        /// 특정한 행에 데이터를 삽입한다.
        /// </summary>
        public static void InsertRow<T>(this DataTable dataTable, int insertIndex, T[] rowDatas)
        {
            // 새로운 행 생성
            DataRow createdRow = dataTable.NewRow();

            // 행의 열에 데이터 추가
            for (int colIndex = 0; colIndex < createdRow.ItemArray.Length; colIndex++)
            {
                // rowDatas needs at least one value per column; surplus values are ignored, and
                // too few raise IndexOutOfRangeException.
                createdRow[colIndex] = rowDatas[colIndex];
            }

            // 데이터테이블 insertIndex 지점에 행 추가
            dataTable.Rows.InsertAt(createdRow, insertIndex);
        }

        /// <summary>
        /// 특정한 열에 데이터를 삽입
        /// </summary>
        public static void InsertColumn<T>(this DataTable dataTable, int insertIndex, string columnName, T[] columnDatas)
        {
            // The new column is typed T and moved to insertIndex, which shifts later columns
            // right; columnDatas needs one value per existing row.
            DataColumn createdColumn = dataTable.Columns.Add(columnName, typeof(T));
            createdColumn.SetOrdinal(insertIndex);

            for (int rowIndex = 0; rowIndex < createdColumn.Table.Rows.Count; rowIndex++)
            {
                createdColumn.Table.Rows[rowIndex][columnName] = columnDatas[rowIndex];
            }
        }

        /// <summary>
        /// 불필요한 빈 행과 열을 제거한다.
        /// </summary>
        public static void RemoveEmptyData(ref DataTable dataTable)
        {
            // Rows are trimmed first, so column emptiness is judged only on the rows that remain.
            // Empty rows or columns between non-empty ones are kept.
            RemoveEmptyRowFromFirst(ref dataTable);
            RemoveEmptyRowFromLast(ref dataTable);
            RemoveEmptyColumnFromFirst(ref dataTable);
            RemoveEmptyColumnFromLast(ref dataTable);
        }
        /// <summary>
        /// DataTable에서 첫번째 행부터 시작해서 완전히 빈 행을 제거한다.
        /// </summary>
        /// <param name="dataTable">비어있는 행을 제거할 DataTable</param>
        private static void RemoveEmptyRowFromFirst(ref DataTable dataTable)
        {
            // Copied to an array because removing from Rows while enumerating it would break the
            // enumeration.
            DataRow[] dataRows = dataTable.Rows.Cast<DataRow>().ToArray();

            foreach (var row in dataRows)
            {
                // A row counts as empty when every cell converts to null or an empty string, and
                // DBNull cells convert to an empty string.
                if (row.ItemArray.All(item => string.IsNullOrEmpty(Convert.ToString(item))))
                {
                    dataTable.Rows.Remove(row);
                    continue;
                }

                break;
            }
        }
        /// <summary>
        /// DataTable에서 마지막 행부터 시작해서 완전히 빈 행을 제거한다.
        /// </summary>
        /// <param name="dataTable">비어있는 행을 제거할 DataTable</param>
        private static void RemoveEmptyRowFromLast(ref DataTable dataTable)
        {
            // The reversed copy makes the scan start at the bottom row.
            DataRow[] dataRows = dataTable.Rows.Cast<DataRow>().Reverse().ToArray();

            foreach (var row in dataRows)
            {
                if (row.ItemArray.All(item => string.IsNullOrEmpty(Convert.ToString(item))))
                {
                    dataTable.Rows.Remove(row);
                    continue;
                }

                break;
            }
        }

        private static void RemoveEmptyColumnFromFirst(ref DataTable dataTable)
        {
            DataColumn[] dataColumns = dataTable.Columns.Cast<DataColumn>().ToArray();

            foreach (var column in dataColumns)
            {
                if (IsEmptyColumn(dataTable, column))
                {
                    dataTable.Columns.Remove(column);
                    continue;
                }

                break;
            }
        }

        private static void RemoveEmptyColumnFromLast(ref DataTable dataTable)
        {
            DataColumn[] dataColumns = dataTable.Columns.Cast<DataColumn>().Reverse().ToArray();

            foreach (var column in dataColumns)
            {
                if (IsEmptyColumn(dataTable, column))
                {
                    dataTable.Columns.Remove(column);
                    continue;
                }

                break;
            }
        }

        private static bool IsEmptyColumn(DataTable dataTable, DataColumn dataColumn)
        {
            int rowCount = dataTable.Rows.Count;
            List<string> rowColumns = new List<string>();
            for (int i = 0; i < rowCount; i++)
            {
                rowColumns.Add(Convert.ToString(dataTable.Rows[i][dataColumn.ColumnName]));
            }

            // With zero rows the list is empty and All returns true, so a table whose rows were
            // all trimmed loses every column too and then reports IsEmpty.
            return rowColumns.All(column => string.IsNullOrEmpty(column));
        }

        public static string GetPlainSheetName(this string sheetName)
        {
            if (!IsPlainSheetName(sheetName))
            {
                // Drops the trailing dollar sign, so "Sheet1$" becomes "Sheet1"; a name without it
                // is returned unchanged.
                sheetName = sheetName.Substring(0, sheetName.Length - 1);
            }

            return sheetName;
        }

        public static string GetSheetName(this string plainSheetName)
        {
            if (IsPlainSheetName(plainSheetName))
            {
                // Appends the dollar sign only when it is missing, so "Sheet1" and "Sheet1$" both
                // give "Sheet1$".
                plainSheetName += "$";
            }

            return plainSheetName;
        }

        public static bool IsPlainSheetName(string sheetName)
        {
            // Looks only at the last character; an empty name makes Substring throw
            // ArgumentOutOfRangeException.
            return sheetName.Substring(sheetName.Length - 1, 1) != "$";
        }

        /// <summary>
        /// 데이터테이블이 비어잇는지 판단한다. (행, 열을 모두 고려)
        /// </summary>
        public static bool IsEmpty(this DataTable dataTable)
        {
            // A table with columns but no rows still counts as non-empty.
            return dataTable.Rows.Count == 0 && dataTable.Columns.Count == 0;
        }
    }
}
