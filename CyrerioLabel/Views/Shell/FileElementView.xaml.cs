/*
 * Handles in-place renaming. When EditBox becomes visible it gets the current Title, focus and
 * full selection. Enter, Escape or focus loss end the edit, which switches edit mode off. Except
 * for Escape, it also sends the typed text when its trimmed form differs from Title.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Cyrerio.ViewModel;

namespace Cyrerio.Label.Views
{
    public partial class FileElementView : UserControl
    {
        public FileElementView()
        {
            InitializeComponent();
        }

        private FileElementViewModel ViewModel => DataContext as FileElementViewModel;

        /// <summary>
        /// 이름 편집 시작 : 현재 이름을 채우고 포커스를 준다
        /// </summary>
        private void OnEditBoxVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (EditBox.IsVisible && ViewModel != null)
            {
                EditBox.Text = ViewModel.Title;
                // Queued at Input priority so focus and selection happen after the box has been
                // shown rather than during the visibility change.
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    EditBox.Focus();
                    EditBox.SelectAll();
                }), DispatcherPriority.Input);
            }
        }

        private void OnEditBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Escape)
            {
                EndEdit(e.Key == Key.Enter);
                e.Handled = true;
            }
        }

        private void OnEditBoxLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            EndEdit(true);
        }

        /// <summary>
        /// 이름 편집 끝 : 바뀐 이름이면 뷰모델에 넘긴다 (검사는 뷰모델이 한다)
        /// </summary>
        private void EndEdit(bool apply)
        {
            FileElementViewModel viewModel = ViewModel;
            // Makes repeated calls do nothing once IsEditMode is false, for example
            // LostKeyboardFocus arriving after Enter already ended the edit.
            if (viewModel == null || !viewModel.IsEditMode)
            {
                return;
            }

            viewModel.OnIsEditModeChangedCommand.Execute(false);
            // Only the comparison trims. With Title "Label", " Label " sends nothing, while
            // "Label2 " is sent with its trailing space.
            if (apply && EditBox.Text.Trim() != viewModel.Title)
            {
                viewModel.OnTitleChangedCommand.Execute(EditBox.Text);
            }
        }
    }
}
