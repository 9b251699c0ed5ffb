using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LinqToExcel;
using Excel.Services;
using Cyrerio.ViewModel.Helper;

namespace Cyrerio.ViewModel.Module
{
    /// <summary>
    /// Picks one of three readers by ReadMode. Each reader keeps state from its last call: the
    /// cached sheet names and SheetName.
    /// </summary>
    public class ExcelReader
    {
        #region : Member Variables :
        private IReadOnlyList<IReader> _readers;
        #endregion : Member Variables :

        #region : Properties :
        /// <summary>
        /// Defaults to the Excel.Services reader.
        /// </summary>
        public ReadType ReadMode { get; private set; } = ReadType.NewReader;

        /// <summary>
        /// Name of the sheet from the current mode's last Read, passed through GetPlainSheetName.
        /// </summary>
        public string SheetName => GetReader(ReadMode).SheetName.GetPlainSheetName();
        #endregion : Properties :

        #region : Constructors :
        /// <summary>
        /// ExcelReader의 새로운 인스턴스를 생성합니다.
        /// 이 생성자는 기본으로 NewExcelReader로 읽게됩니다.
        /// </summary>
        public ExcelReader()
        {
            InitializeReaders();
        }

        /// <summary>
        /// ExcelReader의 새로운 인스턴스를 readType으로 생성합니다.
        /// </summary>
        /// <param name="readType"></param>
        public ExcelReader(ReadType readType)
        {
            this.ReadMode = readType;
            InitializeReaders();
        }
        #endregion : Constructors :

        #region : Public Methods :
        /// <summary>
        /// 워크시트 읽기 방식을 readMode 형식으로 설정합니다.
        /// </summary>
        /// <param name="readMode">데이터베이스 워크시트 읽기 방식</param>
        public void SetReadMode(ReadType readMode)
        {
            ReadMode = readMode;
        }

        /// <summary>
        /// 엑셀 파일의 시트 정보를 DataTable로 읽어옵니다.
        /// </summary>
        /// <param name="excelFilePath">엑셀 파일의 경로</param>
        /// <param name="sheetName">시트 이름</param>
        /// <returns>엑셀 파일의 시트 정보를 DataTable로 반환합니다.</returns>
        public DataTable Read(string excelFilePath, string sheetName)
        {
            // The existence check applies to every read mode.
            if (!File.Exists(excelFilePath))
            {
                throw new FileNotFoundException($"{Path.GetFileName(excelFilePath)} 파일이 존재하지 않습니다");
            }

            return GetReader(ReadMode).Read(excelFilePath, sheetName);
        }

        /// <summary>
        /// 엑셀 파일의 시트 정보를 DataTable로 읽어옵니다.
        /// </summary>
        /// <param name="excelFilePath">엑셀 파일의 경로</param>
        /// <param name="sheetName">시트 이름</param>
        /// <returns>엑셀 파일의 시트 정보를 DataTable로 반환합니다.</returns>
        public async Task<DataTable> ReadAsync(string excelFilePath, string sheetName)
        {
            // Runs the synchronous Read on the thread pool. Its exceptions surface when the task
            // is awaited.
            return await Task.Factory.StartNew(() =>
            {
                return Read(excelFilePath, sheetName);
            });
        }

        /// <summary>
        /// 읽기모드 방식에 의해 시트이름 목록을 반환합니다.
        /// </summary>
        /// <returns>시트이름 목록</returns>
        public IEnumerable<string> GetSheetNames()
        {
            // Returns the names cached by the current reader's last call. Before any call the list
            // is empty.
            return GetReader(ReadMode).GetSheetNames();
        }
        #endregion : Public Methods :

        #region : Private Methods :
        /// <summary>
        /// 입력 받은 엑셀파일의 시트 이름을 모두 가져옵니다.
        /// </summary>
        /// <param name="excelFilePath">엑셀 파일 경로</param>
        /// <returns>sheet name의 열거형을 반환</returns>
        public IEnumerable<string> GetSheetNames(string excelFilePath)
        {
            return GetReader(ReadMode).GetSheetNames(excelFilePath);
        }

        /// <summary>
        /// 입력 받은 엑셀파일의 시트 이름을 모두 가져옵니다.
        /// </summary>
        /// <param name="excelFilePath">엑셀 파일 경로</param>
        /// <returns>sheet name의 열거형을 반환</returns>
        public async Task<IEnumerable<string>> GetSheetNamesAsync(string excelFilePath)
        {
            return await Task.Factory.StartNew(() =>
            {
                return GetReader(ReadMode).GetSheetNames(excelFilePath);
            });
        }

        /// <summary>
        /// readType 형식의 리더를 반환합니다.
        /// </summary>
        /// <param name="readType">읽기 방식</param>
        /// <returns>readType형식의 리더</returns>
        private IReader GetReader(ReadType readType)
        {
            // Returns null if no reader has the type. Callers dereference the result directly, so
            // every ReadType needs an entry in _readers.
            foreach (var item in _readers)
            {
                if (item.ReadType == readType)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 리더들을 초기화합니다.
        /// </summary>
        private void InitializeReaders()
        {
            // One reader per ReadType value.
            _readers = new List<IReader>
            {
                new OleDbReader(),
                new LinqToExcelReader(),
                new NewExcelReader()
            };
        }
        #endregion : Private Methods :

        #region : OleDbReader :
        /// <summary>
        /// OleDb를 이용하여 엑셀파일에서 불러오는 클래스입니다.
        /// </summary>
        private class OleDbReader : IReader
        {
            #region : Member Variables :
            /// <summary>
            /// Cleared and refilled by each Read or GetSheetNames(path).
            /// </summary>
            private readonly IList<string> sheetNames;
            #endregion : Member Variables :

            #region : Constructors :
            public OleDbReader()
            {
                sheetNames = new List<string>();
            }
            #endregion : Constructors :

            #region : Properties :
            /// <summary>
            /// 읽기 타입
            /// </summary>
            public ReadType ReadType => ReadType.OleDb;

            /// <summary>
            /// 가져온 시트의 이름
            /// </summary>
            public string SheetName { get; private set; }
            #endregion : Properties :

            #region : Public Methods :
            /// <summary>
            /// Connection을 얻어와서 DataTable로 파싱하여 반환합니다.
            /// </summary>
            /// <param name="excelFilePath">엑셀 파일의 경로</param>
            /// <returns>Connection으로 파싱된 DataTable</returns>
            public DataTable Read(string excelFilePath, string sheetName)
            {
                using (var connection = new OleDbConnection(GetExcelConnectionString(excelFilePath)))
                {
                    connection.Open();

                    // Only the schema is read while open. The connection is closed right after;
                    // Fill below opens and closes it again.
                    var dataTableResult = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                    connection.Close();

                    InitializeSheetNames(dataTableResult.Rows);

                    // A blank sheet name falls back to the first sheet in schema order. It is null
                    // if the file has none.
                    if (string.IsNullOrWhiteSpace(sheetName))
                    {
                        sheetName = sheetNames.FirstOrDefault();
                    }

                    // ']' is removed so the name cannot end the bracketed table identifier early.
                    using (var adapter = new OleDbDataAdapter($"SELECT * FROM [{sheetName.GetSheetName()?.Replace("]", string.Empty)}]", connection))
                    {
                        var dataTable = new DataTable();

                        adapter.Fill(dataTable);
                        // Set only after Fill succeeds, so a failed read keeps the previous name.
                        SheetName = sheetName;
                        return dataTable;
                    }
                }
            }

            /// <summary>
            /// 해당 엑셀 파일의 시트 명을 반환합니다.
            /// </summary>
            /// <returns>해당 엑셀 파일의 시트 명의 열거형을 반환합니다.</returns>
            public IReadOnlyList<string> GetSheetNames()
            {
                return sheetNames.ToArray();
            }
            #endregion : Public Methods :

            #region : Private Methods :
            /// <summary>
            /// 확장자명에 따라 엑셀 커넥션을 반환합니다.
            /// </summary>
            /// <param name="excelFilePath">Excel File Path</param>
            /// <returns>확장자 명을 붙인 Excel 데이터베이스 연결 문자열</returns>
            private string GetExcelConnectionString(string excelFilePath)
            {
                string extension = Path.GetExtension(excelFilePath);
                // The extension is compared ignoring case.
                if (extension.Equals(".xls", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Jet handles .xls and ACE handles .xlsx. HDR=NO keeps the first row as data.
                    // IMEX=1 with ImportMixedTypes=Text reads mixed-type columns as text.
                    return $"Provider=Microsoft.Jet.OLEDB.4.0; Data Source={excelFilePath}; Extended Properties='Excel 8.0; IMEX=1; HDR=NO; TypeGuessRows=0; ImportMixedTypes=Text';";
                }
                else if (extension.Equals(".xlsx", StringComparison.CurrentCultureIgnoreCase))
                {
                    return $"Provider=Microsoft.ACE.OLEDB.12.0;Data Source={excelFilePath}; Extended Properties='Excel 12.0; IMEX=1; HDR=NO; TypeGuessRows=0; ImportMixedTypes=Text';";
                }
                // Any other extension gets no connection string.
                return null;
            }

            /// <summary>
            /// 해당 엑셀 파일의 시트 명의 목록을 초기화합니다.
            /// </summary>
            /// <param name="dataRowCollection">해당 엑셀 파일의 데이터</param>
            private void InitializeSheetNames(DataRowCollection dataRowCollection)
            {
                sheetNames.Clear();

                foreach (var item in dataRowCollection)
                {
                    // Raw TABLE_NAME values are normalized. Blank results are skipped.
                    string sheetName = ((DataRow)item)["TABLE_NAME"].ToString().GetPlainSheetName();

                    if (!string.IsNullOrWhiteSpace(sheetName))
                    {
                        sheetNames.Add(sheetName);
                    }
                }
            }

            /// <summary>
            /// 입력 받은 엑셀파일의 시트 이름을 모두 가져옵니다.
            /// </summary>
            /// <param name="excelFilePath">엑셀 파일 경로</param>
            /// <returns>시트 이름 목록</returns>
            public IReadOnlyList<string> GetSheetNames(string excelFilePath)
            {
                using (var connection = new OleDbConnection(GetExcelConnectionString(excelFilePath)))
                {
                    connection.Open();

                    var dataTableResult = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                    // Also replaces the cache returned by GetSheetNames().
                    InitializeSheetNames(dataTableResult.Rows);

                    return GetSheetNames();
                }
            }
            #endregion : Private Methods :
        }
        #endregion : OleDbReader :

        #region : LinqToExcelReader :
        /// <summary>
        /// LinqToExcel 패키지를 이용하여 엑셀파일에서 불러오는 클래스
        /// </summary>
        private class LinqToExcelReader : IReader
        {
            #region : Member Variables :
            private IList<string> sheetNames;
            #endregion : Member Variables :

            #region : Constructors :
            public LinqToExcelReader()
            {
                sheetNames = new List<string>();
            }
            #endregion : Constructors :

            #region : Properties :
            public ReadType ReadType => ReadType.LinqToExcel;

            public string SheetName { get; private set; }
            #endregion : Properties :

            #region : Public Methods :
            public IReadOnlyList<string> GetSheetNames()
            {
                return sheetNames.ToArray();
            }

            /// <summary>
            /// Unlike Read, this does not update the cached sheetNames.
            /// </summary>
            public IReadOnlyList<string> GetSheetNames(string excelFilePath)
            {
                using (var factory = new ExcelQueryFactory(excelFilePath))
                {
                    return factory.GetWorksheetNames().ToList();
                }
            }

            /// <summary>
            /// LinqToExcel 패키지를 이용하여 엑셀파일에서 데이터 시트를 읽어옵니다.
            /// </summary>
            /// <param name="excelFilePath">엑셀파일 경로</param>
            /// <param name="sheetName">엑셀 읽기에 대한 시트 이름</param>
            /// <returns>엑셀에서 읽어온 DataTable 타입의 데이터</returns>
            public DataTable Read(string excelFilePath, string sheetName = null)
            {
                using (var excelFile = new ExcelQueryFactory(excelFilePath))
                {
                    // Opens the workbook read-only.
                    excelFile.ReadOnly = true;

                    sheetNames = excelFile.GetWorksheetNames().ToList();

                    if (string.IsNullOrWhiteSpace(sheetName))
                    {
                        sheetName = sheetNames.FirstOrDefault();
                    }

                    // The header row is not skipped. The first row names the columns and also
                    // stays in the table as the first data row.
                    var rawData = excelFile.WorksheetNoHeader(sheetName).Select(row => row);
                    var firstRowHeaders = excelFile.GetColumnNames(sheetName);
                    DataTable dataTable = new DataTable();

                    foreach (var header in firstRowHeaders)
                    {
                        dataTable.Columns.Add(header);
                    }

                    foreach (var row in rawData)
                    {
                        DataRow newRow = dataTable.NewRow();

                        // Cells are copied by position, and only as many as there are header
                        // columns.
                        for (int i = 0; i < firstRowHeaders.Count(); i++)
                        {
                            newRow[i] = row[i];
                        }

                        dataTable.Rows.Add(newRow);
                    }

                    SheetName = sheetName;
                    return dataTable;
                }
            }
            #endregion : Public Methods :
        }
        #endregion : LinqToExcelReader :

        #region : NewExcelReader :
        /// <summary>
        /// Excel.Services 패키지를 이용하여 엑셀파일에서 불러오는 클래스
        /// </summary>
        private class NewExcelReader : IReader
        {
            #region : Member Variables :
            private IList<string> _sheetNames;
            #endregion : Member Variables :

            #region : Constructors :
            public NewExcelReader()
            {
                _sheetNames = new List<string>();
            }
            #endregion : Constructors :

            #region : Properties :
            public ReadType ReadType => ReadType.NewReader;

            public string SheetName { get; private set; }
            #endregion : Properties :

            #region : Public Methods :
            public IReadOnlyList<string> GetSheetNames()
            {
                return _sheetNames.ToArray();
            }

            /// <summary>
            /// Unlike Read, this does not update _sheetNames.
            /// </summary>
            public IReadOnlyList<string> GetSheetNames(string excelFilePath)
            {
                using (var service = ExcelServiceFactory.CreateService())
                {
                    using (IExcelReader reader = service.CreateReader(excelFilePath))
                    {
                        return reader.GetSheetNames().ToArray();
                    }
                }
            }

            /// <summary>
            /// Excel.Services 패키지를 이용하여 엑셀파일에서 데이터 시트를 읽어옵니다.
            /// </summary>
            /// <param name="excelFilePath">엑셀파일 경로</param>
            /// <param name="sheetName">엑셀 읽기에 대한 시트 이름</param>
            /// <returns>엑셀에서 읽어온 DataTable 타입의 데이터</returns>
            public DataTable Read(string excelFilePath, string sheetName = null)
            {
                using (var service = ExcelServiceFactory.CreateService())
                {
                    using (IExcelReader reader = service.CreateReader(excelFilePath))
                    {
                        // Replaces the cache with this workbook's sheet names.
                        _sheetNames = reader.GetSheetNames().ToArray();

                        if (string.IsNullOrWhiteSpace(sheetName))
                        {
                            sheetName = _sheetNames.FirstOrDefault();
                        }

                        // Indexed [row, column], with row 0 as the sheet's first row.
                        string[,] rawData = reader.GetContent(sheetName);

                        DataTable dataTable = new DataTable();

                        for (int i = 0; i < rawData.GetLength(1); i++)
                        {
                            // A repeated header text gets a null name, so DataTable assigns a
                            // default one. For example, headers Name, Name become Name, Column1.
                            dataTable.Columns.Add(dataTable.Columns.Contains(rawData[0, i]) ? null : rawData[0, i]);
                        }

                        // Starts at row 0, so the header row is also the first data row, as in the
                        // other readers.
                        for (int i = 0; i < rawData.GetLength(0); i++)
                        {
                            DataRow newRow = dataTable.NewRow();

                            for (int j = 0; j < rawData.GetLength(1); j++)
                            {
                                newRow[j] = rawData[i, j];
                            }

                            dataTable.Rows.Add(newRow);
                        }

                        SheetName = sheetName;

                        return dataTable;
                    }
                }

            }
            #endregion : Public Methods :
        }
        #endregion : NewExcelReader :

        #region : Private interface :
        /// <summary>
        /// 리더 인터페이스
        /// </summary>
        private interface IReader
        {
            ReadType ReadType { get; }

            string SheetName { get; }

            /// <summary>
            /// A blank sheetName means the first sheet. Implementations record the sheet used in
            /// SheetName.
            /// </summary>
            DataTable Read(string excelFilePath, string sheetName = null);

            /// <summary>
            /// Returns the names cached by the last call, without opening any file.
            /// </summary>
            IReadOnlyList<string> GetSheetNames();

            IReadOnlyList<string> GetSheetNames(string excelFilePath);
        }
        #endregion : Private interface :

        #region : Public Enums :
        /// <summary>
        /// 엑셀 리더 읽기 방식
        /// </summary>
        public enum ReadType
        {
            /// <summary>OleDb 불러오기 방식</summary>
            OleDb,
            /// <summary>LinqToExcel 불러오기 방식</summary>
            LinqToExcel,
            /// <summary>Excel.Services 불러오기 방식</summary>
            NewReader
        }
        #endregion : Public Enums :
    }
}
