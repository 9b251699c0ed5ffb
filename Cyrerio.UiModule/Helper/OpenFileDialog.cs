/*
 * Wraps the WPF open-file dialog. The extensions and description set beforehand build its filter,
 * ShowDialog stores the chosen paths, and the results are read afterwards. Extensions and the
 * description are stored fields that ShowDialog reads, so they must be set before it runs.
 */
using System;
using System.IO;
using System.Linq;
using Cyrerio.Define;

namespace Cyrerio.UiModule.Helper
{
    /// <summary>
    /// Microsoft.Win32.OpenFileDialog 를 감싼 파일 열기 다이어로그
    /// </summary>
    public class OpenFileDialog : IOpenFileDialog
    {
        private readonly Microsoft.Win32.OpenFileDialog _dialog = new Microsoft.Win32.OpenFileDialog();
        private string[] _extensions = new string[0];
        private string _filterDescription = string.Empty;

        public string[] FilePaths { get; private set; } = new string[0];

        public string FilePath => FilePaths.FirstOrDefault();

        public string FilterDescription { set => _filterDescription = value ?? string.Empty; }

        /// <summary>
        /// Normalises each entry to a dotted form, e.g. "png", ".png" and "*.png" all become
        /// ".png"; null gives no extensions.
        /// </summary>
        public string[] Extensions { set => _extensions = (value ?? new string[0]).Select(extension => "." + extension.TrimStart('.', '*')).ToArray(); }

        public bool MultiSelect { set => _dialog.Multiselect = value; }

        public bool IsFileSelected => FilePaths.Length > 0;

        /// <summary>
        /// False when nothing is chosen; otherwise every path must end with a configured extension,
        /// compared case-insensitively. With no extensions configured, any selection fails.
        /// </summary>
        public bool IsValidateExtensions => IsFileSelected
            && FilePaths.All(path => _extensions.Any(extension => string.Equals(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase)));

        public void ShowDialog()
        {
            if (_extensions.Length > 0)
            {
                // E.g. description "Images" with ".png" and ".jpg" gives "Images
                // (*.png;*.jpg)|*.png;*.jpg"; without extensions, the dialog filter is left
                // unchanged.
                string patterns = string.Join(";", _extensions.Select(extension => "*" + extension));
                _dialog.Filter = $"{_filterDescription} ({patterns})|{patterns}";
            }

            // Cancelling or closing the dialog yields an empty array, which clears any previous
            // selection.
            FilePaths = _dialog.ShowDialog() == true ? _dialog.FileNames : new string[0];
        }

        public void Dispose()
        {
        }
    }
}
