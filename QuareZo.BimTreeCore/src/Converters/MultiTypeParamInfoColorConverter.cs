/*
 * Picks the background brush for a parameter cell or header in a WPF grid. When values[0] is a
 * ParamInfo, the brush depends only on the parameter's source. When values[0] is a DataGridCell,
 * the ParamInfo comes from the column, values[1] supplies the row model, and grouping and
 * parameter presence are checked before colouring by source. ColorByParamInfo holds the mapping
 * from source to the preset brushes. Input that matches no case gets the instance brush.
 */
using QuareZo.BimCore.ExtensionMethods;
using QuareZo.BimCore.Models.Parameters;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace QuareZo.BimTreeCore.Converters
{
    public class MultiTypeParamInfoColorConverter : MarkupExtension, IMultiValueConverter
    {
        /// <summary>
        /// Compared with the parameter's BiP in ColorByParamInfo to choose the read-only instance
        /// brush over the plain instance brush.
        /// </summary>
        private const long ReadOnlyInstanceBuiltInParameter = -1002100L;

        /// <summary>
        /// Each converter instance builds its own brushes once, and every call returns these same
        /// objects.
        /// </summary>
        private SolidColorBrush _groupingParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Color.FromArgb(255, 255, 255, 128));
        private SolidColorBrush _noParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Color.FromArgb(255, 100, 100, 100));
        private SolidColorBrush _instanceParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Colors.White);
        private SolidColorBrush _instanceReadOnlyParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Colors.AliceBlue);
        private SolidColorBrush _typeParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Colors.LightGray);
        private SolidColorBrush _sharedParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Color.FromArgb(255, 155, 211, 221));
        private SolidColorBrush _typeSharedParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Color.FromArgb(255, 80, 180, 200));
        private SolidColorBrush _familyParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Color.FromArgb(255, 180, 130, 70));
        private SolidColorBrush _familySharedParameter = Wpf.Styles.Utilities.ColorUtils.SolidColorBrushFromColor(Color.FromArgb(255, 60, 160, 180));

        public MultiTypeParamInfoColorConverter() { }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A bare ParamInfo, for example from a header, is coloured by source alone, with
                // no element lookup.
                if (values[0] is ParamInfo)
                {
                    return ColorByParamInfo(values[0] as ParamInfo);
                }
                else if (values[0] is DataGridCell)
                {
                    DataGridCell cell = values[0] as DataGridCell;

                    if (cell != null && cell.Column != null)
                    {
                        // The header is tried first, then the bound column's ConverterParameter.
                        // The chained column rules set both to the parameter, so either lookup can
                        // find it as long as it is a ParamInfo.
                        var pI = cell.Column.Header as ParamInfo;

                        if(pI == null)
                        {
                            var dGbC = cell.Column as DataGridBoundColumn;

                            if (dGbC != null)
                            {
                                var binding = dGbC.Binding as Binding;
                                if (binding != null)
                                {
                                    pI = binding.ConverterParameter as ParamInfo;
                                }
                            }
                        }

                        if(pI != null)
                        {
                            // values[1] should be the row's display model. If it is not, or it
                            // yields no element, control falls through to the instance brush.
                            var bimElementDM = values[1] as Common.Model.DisplayModel<BimCore.Models.BimElement.IBimElement>;

                            var element = bimElementDM?.AsElementAndDocInstance();

                            if (element != null)
                            {
                                // Grouping is tested before presence, so a grouping column gets
                                // its brush even on rows whose element lacks the parameter.
                                if (pI.DisplayGroup == BimCore.Enumerations.DisplayGroupType.Group)
                                {
                                    return _groupingParameter;
                                }

                                // The element has no such parameter, so the cell is greyed out
                                // regardless of the parameter's source.
                                if(element.GetParameter(pI) is null)
                                {
                                    return _noParameter;
                                }

                                return ColorByParamInfo(pI);
                            }
                        }
                    }
                }
                
            }
            catch
            {
                return false;
            }

            // Reached when values[0] is neither type, or when the cell has no column, no ParamInfo
            // or no element.
            return _instanceParameter;
        }

        private object ColorByParamInfo(ParamInfo pi)
        {
            try
            {
                // Each F-prefixed source shares its brush with the unprefixed one. For example,
                // FTypeShared and TypeShared both give _typeSharedParameter.
                switch (pi.Source)
                {
                    case BimCore.Enums.ParameterSource.Shared:
                    case BimCore.Enums.ParameterSource.FShared:
                        return _sharedParameter;
                    case BimCore.Enums.ParameterSource.Type:
                    case BimCore.Enums.ParameterSource.FType:
                        return _typeParameter;
                    case BimCore.Enums.ParameterSource.TypeShared:
                    case BimCore.Enums.ParameterSource.FTypeShared:
                        return _typeSharedParameter;
                    case BimCore.Enums.ParameterSource.FamilyShared:
                    case BimCore.Enums.ParameterSource.FFamilyShared:
                        return _familySharedParameter;
                    case BimCore.Enums.ParameterSource.Family:
                    case BimCore.Enums.ParameterSource.FFamily:
                        return _familyParameter;
                    case BimCore.Enums.ParameterSource.Instance:
                    default:
                        // Instance and any source not listed above end up here. Only a BiP equal
                        // to the constant gets AliceBlue; everything else gets white.
                        return (long)pi.BiP == ReadOnlyInstanceBuiltInParameter ? _instanceReadOnlyParameter : _instanceParameter;
                }
            }
            catch
            {
                return false;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The brush is display-only, so nothing is written back.
            throw new NotSupportedException("Not implemented");
        }

        /// <summary>
        /// Returning itself lets XAML use the class directly as a markup extension without a
        /// separate resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
