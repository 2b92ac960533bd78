/*
 * Gives list rows alternating styles based on each container's index in its owning ItemsControl.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Elledor.App.GraceInterface
{
    public class ListViewStyleSelector : StyleSelector
    {
        public override Style SelectStyle(Object item, DependencyObject container)
        {
            System.Windows.Controls.ItemsControl listView = ItemsControl.ItemsControlFromItemContainer(container);
            int itemIndex = listView.ItemContainerGenerator.IndexFromContainer(container);
            Style style = null;

            // Even indexes get the light grey style (index 0 is light grey, index 1 is grey).
            // FindResource throws if either style key cannot be resolved.
            if (itemIndex % 2 == 0)
                style = (Style)listView.FindResource("ListBoxItemLightGreyStyle");
            else
                style = (Style)listView.FindResource("ListBoxItemGreyStyle");

            return style;
        }
    }
}
