/*
 * Describes one add-layer menu entry for a LayerType. The title is read from a Languages resource
 * property named after the enum value, and the icon comes from a path built from the value in
 * lowercase. Only the Text type offers drag data, with LayerType as its format; every other type
 * gives null for both.
 */
using GalaSoft.MvvmLight.Messaging;
using Cyrerio.Common;
using Cyrerio.Common.Properties;

namespace Cyrerio.ViewModel
{
    public class AddLayerItemViewModel : BaseDragAndDropViewModel<LayerType>
    {
        public AddLayerItemViewModel(IMessenger messenger, LayerType menuType) :
            base(messenger, menuType)
        {
        }


        protected override string GetTitle(LayerType menuType)
        {
            // Reads the static property named Menu_ plus the enum name, e.g. LayerType.Text reads
            // Languages.Menu_Text. If no such property exists, GetProperty returns null and the
            // GetValue call throws.
            return System.Convert.ToString(typeof(Languages).GetProperty($"Menu_{menuType}").GetValue(null));
        }
        protected override string GetIconResource(LayerType menuType)
        {
            return $"/Resources/icon_create_{menuType.ToString().ToLower()}.png";
        }

        public override System.Type Format
        {
            get
            {
                if (MenuType == LayerType.Text)
                {
                    return MenuType.GetType();
                }
                return null;
            }
        }

        public override object Data
        {
            get
            {
                if (MenuType == LayerType.Text)
                {
                    return MenuType;
                }
                return null;
            }
        }
    }
}
