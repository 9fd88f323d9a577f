// Stand-in for Xceed.Wpf.Toolkit's BusyIndicator (Extended WPF Toolkit): a content control that,
// while IsBusy is true, lays a veil over its content with BusyContent and a running bar on top.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(BusyIndicator), new PropertyMetadata(null));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        /// <summary>
        /// The template is set here as a local value, so a Template from a style is ignored, unlike
        /// the Extended WPF Toolkit, where the template comes from a default style and can be
        /// restyled.
        /// </summary>
        public BusyIndicator()
        {
            Template = CreateTemplate();
        }

        // Grid { content; veil (shown while IsBusy) { box { BusyContent; indeterminate bar } } }
        private static ControlTemplate CreateTemplate()
        {
            FrameworkElementFactory content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(ContentProperty));
            content.SetValue(ContentPresenter.ContentTemplateProperty, new TemplateBindingExtension(ContentTemplateProperty));

            FrameworkElementFactory busyContent = new FrameworkElementFactory(typeof(ContentPresenter));
            busyContent.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(BusyContentProperty));
            busyContent.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            busyContent.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 0, 6));

            FrameworkElementFactory bar = new FrameworkElementFactory(typeof(ProgressBar));
            bar.SetValue(ProgressBar.IsIndeterminateProperty, true);
            bar.SetValue(FrameworkElement.HeightProperty, 14.0);
            bar.SetValue(FrameworkElement.MinWidthProperty, 150.0);

            FrameworkElementFactory panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.AppendChild(busyContent);
            panel.AppendChild(bar);

            FrameworkElementFactory box = new FrameworkElementFactory(typeof(Border));
            box.SetValue(Border.BackgroundProperty, Brushes.White);
            box.SetValue(Border.BorderBrushProperty, Brushes.Gray);
            box.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            box.SetValue(Border.PaddingProperty, new Thickness(12));
            box.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            box.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            box.AppendChild(panel);

            FrameworkElementFactory veil = new FrameworkElementFactory(typeof(Border));
            veil.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x99, 0xFF, 0xFF, 0xFF)));
            // The veil shows as soon as IsBusy turns true; the toolkit first waits for its
            // DisplayAfter delay.
            veil.SetBinding(UIElement.VisibilityProperty, new Binding("IsBusy")
            {
                RelativeSource = RelativeSource.TemplatedParent,
                Converter = new BooleanToVisibilityConverter()
            });
            veil.AppendChild(box);

            FrameworkElementFactory root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(content);
            root.AppendChild(veil);

            return new ControlTemplate(typeof(BusyIndicator)) { VisualTree = root };
        }
    }
}
