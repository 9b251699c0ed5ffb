/*
 * Filter button for a paper size. Selecting it raises MenuSelected with its filter value, and its
 * title shows inch information when the filter names a paper type.
 */
using System;
using GalaSoft.MvvmLight.Command;
using Cyrerio.Model;

namespace Cyrerio.ViewModel
{
    public class PaperSizeFilterButtonViewModel : BaseMenuViewModel<FilterType>
    {
        public PaperSizeFilterButtonViewModel(FilterType filterType)
            : base(null, filterType)
        {
        }

        public override string Title
        {
            get
            {
                // A filter value whose name matches a PaperType gives that paper's inch info, with
                // P72x20 measured in landscape and the others in portrait; any other filter shows
                // its enum name.
                if (Enum.TryParse(this.MenuType.ToString(), out PaperType paperType))
                {
                    var canvasModel = new CanvasModel();

                    canvasModel.PaperType = paperType;
                    canvasModel.Orientation = paperType == PaperType.P72x20 ? Orientation.Landscape : Orientation.Portrait;

                    return canvasModel.GetInchInfo();
                }

                return this.MenuType.ToString();
            }
        }

        protected override void OnIsSelectedChanged(bool isSelected)
        {
            if (isSelected)
            {
                this.OnMenuSelected(this.MenuType);
            }
        }

        public RelayCommand OnSetFilterCommand => new RelayCommand(() => this.IsSelected = true);
    }
}
