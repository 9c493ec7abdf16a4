/*
 * A DataGrid subclass that adds two bool dependency properties, both false by default, and keys
 * its default style to its own type. The class never reads either property itself, so they only
 * take effect where a style or template uses them.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuareZo.Wpf.Styles.CustomTemplates.DataGrids
{
    /// <summary>
    /// Модифицированный <see cref="DataGrid"/>.
    /// </summary>
    public class BaseDataGrid : DataGrid
    {
        /// <summary>
        /// Свойство отключает прокрутку колёсиком мыши.
        /// </summary>
        public static readonly DependencyProperty NoScrollProperty =
            DependencyProperty.Register(nameof(NoScroll), typeof(bool), typeof(BaseDataGrid),
                new PropertyMetadata(false));

        /// <summary>
        /// The CLR wrapper only goes through GetValue and SetValue, so bindings, styles and the
        /// false default all apply through the dependency property system.
        /// </summary>
        public bool NoScroll
        {
            get => (bool)GetValue(NoScrollProperty);
            set => SetValue(NoScrollProperty, value);
        }

        /// <summary>
        /// Свойство управляет видимостью заголовков строк.
        /// </summary>
        public static readonly DependencyProperty RowHeadersVisibleProperty =
            DependencyProperty.Register(nameof(RowHeadersVisible), typeof(bool), typeof(BaseDataGrid),
                new PropertyMetadata(false));

        public bool RowHeadersVisible
        {
            get => (bool)GetValue(RowHeadersVisibleProperty);
            set => SetValue(RowHeadersVisibleProperty, value);
        }

        /// <summary>
        /// Without this override, instances would keep using the inherited DataGrid default style
        /// rather than one keyed by BaseDataGrid.
        /// </summary>
        static BaseDataGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseDataGrid), new FrameworkPropertyMetadata(typeof(BaseDataGrid)));
        }
    }
}
