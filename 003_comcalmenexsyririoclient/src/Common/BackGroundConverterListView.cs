/*
 * Gives each ListView row a background by its position: the row's index in its owning ListView
 * picks LightBlue for even rows and Red for odd ones. A new Style with one Background setter is
 * built on every call.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace com.calmenex.syririo.client.Common
{
   public class BackGroundConverterListView : StyleSelector
    {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
		public override System.Windows.Style SelectStyle(object item, DependencyObject container)
	       {
		      System.Windows.Style style = new System.Windows.Style();
		      style.TargetType = typeof(ListViewItem);　　// 更改条目的数据类型

		      Setter setter = new Setter();
		      setter.Property = ListBox.BackgroundProperty;　　// 定制容器ListViewItem的背景色

		      ListView owner = ItemsControl.ItemsControlFromItemContainer(container) as ListView;
		      int index = owner.ItemContainerGenerator.IndexFromContainer(container);

		      // For example, indexes 0 and 2 get LightBlue, and 1 and 3 get Red.
		      if (index % 2 == 0)
		      {
			      setter.Value = System.Windows.Media.Brushes.LightBlue;
		      }
		      else
		      {
			      setter.Value = System.Windows.Media.Brushes.Red;
		      }
		      style.Setters.Add(setter);
		      return style;
	    } 
     }
}
