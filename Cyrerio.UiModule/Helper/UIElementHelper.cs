using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyrerio.UiModule.Helper
{
    public class UIElementHelper
    {
        /// <summary>
        /// 부모 오브젝트 찾기
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="current"></param>
        /// <returns></returns>
        public static T FindAncestor<T>(DependencyObject current) where T : class
        {
            while ((current is T) == false && current != null)
            {
                current = VisualTreeHelper.GetParent(current);
            }

            return current as T;
        }

        /// <summary>
        /// 부모 오브젝트인지 체크
        /// </summary>
        /// <typeparam name="TParent"></typeparam>
        /// <param name="dependencyObject"></param>
        /// <returns></returns>
        public static bool IsParent<TParent>(DependencyObject dependencyObject) where TParent : class
        {
            // The catch turns a throw from a non-visual input into false.
            try
            {
                return FindAncestor<TParent>(dependencyObject) != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uielement 부모 요소를 가져온다
        /// </summary>
        /// <param name="uIElement"></param>
        /// <returns></returns>
        public static UIElement GetParent(UIElement uIElement)
        {
            return VisualTreeHelper.GetParent(uIElement) as UIElement;
        }

        /// <summary>
        /// Uielement 자식 요소를 가져온다
        /// </summary>
        /// <param name="uIElement"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static UIElement GetChild(UIElement uIElement, int index = 0)
        {
            // Throws when index is out of range. Returns null when the child is not a UIElement.
            return VisualTreeHelper.GetChild(uIElement, index) as UIElement;
        }

        /// <summary>
        /// 하위 자식 UIElement를 가져온다
        /// </summary>
        public static TChild FindVisualChild<TChild>(DependencyObject obj) where TChild : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is TChild)
                {
                    return child as TChild;
                }
                else
                {
                    TChild childOfChild = FindVisualChild<TChild>(child);

                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }

        /// <summary>
        /// Used to find the first child of type T in the visual tree of the visual passed in (parentVisual).
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numVisuals && child == null; i++)
            {
                Visual v = VisualTreeHelper.GetChild(parent, i) as Visual;
                child = v as T;

                if (child != null)
                {
                    break;
                }

                child = GetVisualChild<T>(v);
            }

            return child;
        }

        /// <summary>
        /// Uielement의 부모
        /// </summary>
        /// <param name="uIElement"></param>
        /// <typeparam name="TParent"></typeparam>
        /// <returns></returns>
        public static UIElement FindChildFromParent<TParent>(UIElement uIElement) where TParent : class
        {
            UIElement current = uIElement;

            do
            {
                UIElement parent = VisualTreeHelper.GetParent(current) as UIElement;

                if (parent is TParent)
                {
                    return current;
                }

                current = parent;
            } while (current != null);

            return null;
        }
    }
}
