using System;
using System.Windows;
using System.Windows.Media;

namespace com.calmenex.syririo.client.Common.CustomChart.BaseWPFHelpers
{
    public static class Helpers
    {
        /// <summary>
        /// The element itself or its nearest visual ancestor of the given type; null if none.
        /// </summary>
        public static DependencyObject FindElementOfTypeUp(Visual e, Type type)
        {
            DependencyObject current = e;
            while (current != null && !type.IsInstanceOfType(current))
            {
                current = VisualTreeHelper.GetParent(current);
            }
            return current;
        }
    }
}
