/*
 * Reads a parameter value for a binding whose source is a DataGridCell. The column header supplies
 * the ParamInfo, the cell's DataContext supplies the element, and the provider's raw value passes
 * through the display converter. A missing header parameter, a non-element DataContext or any
 * exception gives null. ConvertBack returns its input unchanged.
 */
using QuareZo.BimCore.Models.Parameters;
using QuareZo.BimTreeCore.ViewModels.ModelPropertiesViewModels;
using QuareZo.Common.ValueConverter;
using QuareZo.Common.ValueProviders.Interfaces;
using System;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuareZo.BimTreeCore.Converters
{
    public class ParamInfoConverterCellBased : IValueConverter
    {
        /// <summary>
        /// Holds the cell from the latest Convert call and is only read within that call.
        /// </summary>
        private DataGridCell _dataGridCell;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                _dataGridCell = value as DataGridCell;
                if(_dataGridCell != null)
                {
                    var param = _dataGridCell.Column.Header as ParamInfo;

                    if(param != null)
                    {
                        if(_dataGridCell.DataContext is BimCore.Models.BimElement.IBimElement)
                        {
                            var bimElement = _dataGridCell.DataContext as BimCore.Models.BimElement.IBimElement;
                            var pVC = param.ValueConverterFromApi;

                            // The provider is cast to an element-to-object provider. If it is any
                            // other type the cast throws, and Convert returns null.
                            var p = ((IValueProvider<Autodesk.Revit.DB.Element, object>)param.ParameterProvider).Provide(
                                bimElement?.E);

                            return pVC.Convert(p, true);
                        }
                    }
                }
            }
            catch
            {
                
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No write reaches the element; the edited value is handed straight back.
            return value;
        }
    }
}
