/*
 * Keeps a list of ISelectable items alongside a canvas and sets the IsSelected flag on every item
 * in that list at once, either to select all of them or to clear them all.
 */
using Cyrerio.Define.Common;
using Cyrerio.Define.Helper;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;

namespace Cyrerio.UiModule.Helper
{
    public class SelectionHelper
    {
        private readonly Canvas canvas;

        private List<ISelectable> Selections { get; }

        public SelectionHelper(Canvas canvas)
        {
            this.canvas = canvas;
            this.Selections = new List<ISelectable>();
        }

        public void AddGroup(IGroupable item)
        {
        }

        /// <summary>
        /// 모두 선택
        /// </summary>
        public void SelectAll()
        {
            // Sets the flag on each item in list order; on an empty list nothing changes.
            Selections.ForEach(item => item.IsSelected = true);
        }

        /// <summary>
        /// 모두 선택해제
        /// </summary>
        public void UnSelectAll()
        {
            Selections.ForEach(item => item.IsSelected = false);
        }

        /// <summary>
        /// 그룹에 멤버가 있는지 확인
        /// </summary>
        /// <param name="item"></param>
        public IList<IGroupable> GetGroupMembers(IGroupable item)
        {
            IList<IGroupable> groups = new List<IGroupable>();

            foreach (var child in canvas.Children)
            {

            }

            return groups;
        }
    }
}
