/*
 * A GridView column whose Width always follows FixedWidth. Width's coerce callback returns
 * FixedWidth whatever value is set, and each change to FixedWidth re-runs that coercion.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace com.calmenex.syririo.client.Common
{
    internal class FixedListViewWidthColumn : GridViewColumn
    {
        static FixedListViewWidthColumn()
        {
            // The default NaN is the value GridViewColumn treats as automatic width, so the column
            // sizes itself until FixedWidth is set.
            FixedWidthProperty = DependencyProperty.Register("FixedWidth",
            typeof(double), typeof(FixedListViewWidthColumn), new FrameworkPropertyMetadata(System.Double.NaN, OnFixedWidthChanged));

            GridViewColumn.WidthProperty.OverrideMetadata(typeof(FixedListViewWidthColumn), new FrameworkPropertyMetadata(null, OnCoerceWidth));
        }

        public static readonly DependencyProperty FixedWidthProperty;
        public double FixedWidth
        {
            get { return (double)GetValue(FixedWidthProperty); }
            set { SetValue(FixedWidthProperty, value); }
        }
        static void OnFixedWidthChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            FixedListViewWidthColumn column = o as FixedListViewWidthColumn;
            // Width only picks up FixedWidth during coercion, so it must be re-coerced for a new
            // value to show at once.
            if (column != null)
                column.CoerceValue(WidthProperty);
        }

        static object OnCoerceWidth(DependencyObject o, object baseValue)
        {
            FixedListViewWidthColumn column = o as FixedListViewWidthColumn;
            if (column != null)
            {
                // baseValue is ignored: if the user drags the column to 150 while FixedWidth is
                // 80, Width stays 80.
                return column.FixedWidth;
            }
            else
            {
                return baseValue;
            }
        }
    }
}
