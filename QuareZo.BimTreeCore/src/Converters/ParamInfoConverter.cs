/*
 * Connects one grid column to one parameter on each row's element. The column binds to the row
 * itself, so Convert receives the display model and stores it in BimElement. It then reads the
 * parameter through the API, converts the value for display, and caches it in the row's
 * ParameterValues under Param.Uid, which the column sorts by. ConvertBack and
 * ComboboxSelectionChanged write edits through the element indexer on the row most recently passed
 * to Convert. Enum columns skip ConvertBack and write from the selection handler instead.
 */
using QuareZo.BimCore.ExtensionMethods;
using QuareZo.BimCore.Models.Parameters;
using QuareZo.BimTreeCore.ViewModels.ModelPropertiesViewModels;
using QuareZo.Common.ValueProviders.Interfaces;
using QuareZo.ElementExtentions;
using Autodesk.Revit.DB;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using QuareZo.Common.Excecutors.Interfaces;

namespace QuareZo.BimTreeCore.Converters
{
    public class ParamInfoConverter : MarkupExtension, IValueConverter
    {
        private IExecutor<Action> _taskExecutor;
        private ElementExtentions.DocumentContainer _docH;

        /// <summary>
        /// Set by the column factory and required by every method. If it is null, Convert hits an
        /// exception that is swallowed, and the result is null.
        /// </summary>
        public IParamInfo Param { get; set; }

        /// <summary>
        /// Overwritten by each Convert call. The write paths act on whatever row this holds at that
        /// moment.
        /// </summary>
        public BimElementDisplayModel BimElement { get; set; }

        /// <summary>
        /// When true, ConvertBack leaves the value alone and ComboboxSelectionChanged does the
        /// write.
        /// </summary>
        public bool IsEnumConverter { get; set; }

        public ParamInfoConverter(ElementExtentions.DocumentContainer docH, IExecutor<Action> taskExecutor)
        {
            _taskExecutor = taskExecutor;
            _docH = docH;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // WPF passes UnsetValue while the binding is unresolved, and anything that is not
                // a row model is ignored.
                if (value != null && value != DependencyProperty.UnsetValue && value is BimElementDisplayModel)
                {
                    BimElement = value as BimElementDisplayModel;

                    if (BimElement != null)
                    {
                        // Checks that the element actually has the parameter before reading it. A
                        // null provider result leaves the cache untouched and returns null.
                        var param = ((IValueGeterAndSetter<Element, Parameter, object>)Param.ParameterProvider).ParameterProvider.Provide(BimElement?.AsElementAndDocInstance()?.E);

                        if (param != null)
                        {
                            var v = BimElement?.AsElementAndDocInstance()?[Param];

                            // The value is converted to display form before caching, so the sort
                            // key matches what the cell shows.
                            v = Param.ValueConverterFromApi.Convert(v, true);

                            if(BimElement.ParameterValues == null)
                            {
                                BimElement.ParameterValues = new System.Collections.Generic.Dictionary<string, object>();
                            }

                            // Add-or-overwrite keeps exactly one cached entry per Uid. The
                            // dictionary is created lazily on the first successful read.
                            if (!BimElement.ParameterValues.ContainsKey(Param.Uid))
                            {
                                BimElement.ParameterValues.Add(Param.Uid, v);
                            }
                            else
                            {
                                BimElement.ParameterValues[Param.Uid] = v;
                            }

                            return v;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            // Rows that are not row models, missing parameters and any exception all give an empty
            // cell.
            return null;
        }

        /// <summary>
        /// Returns the element itself, not the value, so the binding source stays the row. A write
        /// that fails gives UnsetValue, so the binding marks the cell with a conversion error
        /// instead of taking the edit as saved.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if(!IsEnumConverter)
                {
                    try
                    {
                        if (BimElement != null && Param != null)
                        {
                            if (_taskExecutor != null)
                            {
                                // The edited value is converted to API form before the indexer
                                // writes it to the element.
                                BimElement.AsElementAndDocInstance()[Param] = Param?.ValueConverterToApi?.Convert(value, true);
                            }
                            else
                            {
                                BimElement.AsElementAndDocInstance()[Param] = Param?.ValueConverterToApi?.Convert(value, true);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        return DependencyProperty.UnsetValue;
                    }
                }
                // Runs for enum columns too. If Param is null, the outer catch swallows the
                // exception and the row is still returned.
                if(Param.IsFamilyCommonParameter())
                {
                    BimElement.ValueChanged = true;
                }
            }
            catch(Exception ex)
            {

            }
            return BimElement;
        }

        public void ComboboxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // When the combo first takes its value, nothing has been removed, so this guard
                // skips the write. A cleared selection leaves AddedItems empty, so the index
                // throws and is swallowed.
                if (e.RemovedItems?.Count > 0)
                {
                    int newV = (int)e.AddedItems[0];
                    int oldV = (int)e.RemovedItems[0];

                    // Reselecting the same value writes nothing. For example, moving from 2 to 2
                    // is ignored, while moving from 2 to 3 writes 3.
                    if (newV != oldV)
                    {
                        if (_taskExecutor != null)
                        {
                            BimElement.AsElementAndDocInstance()[Param] = newV;

                            // Updates the sort cache together with the element, so ordering by
                            // this column reflects the new choice. This relies on Convert having
                            // created ParameterValues.
                            if (!BimElement.ParameterValues.ContainsKey(Param.Uid))
                            {
                                BimElement.ParameterValues.Add(Param.Uid, newV);
                            }
                            else
                            {
                                BimElement.ParameterValues[Param.Uid] = newV;
                            }
                        }
                        else
                        {
                            BimElement.AsElementAndDocInstance()[Param] = newV;

                            if (!BimElement.ParameterValues.ContainsKey(Param.Uid))
                            {
                                BimElement.ParameterValues.Add(Param.Uid, newV);
                            }
                            else
                            {
                                BimElement.ParameterValues[Param.Uid] = newV;
                            }
                        }
                        // Family-common parameters also flag the row as changed after the write.
                        if (Param.IsFamilyCommonParameter())
                        {
                            BimElement.ValueChanged = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Returning itself lets XAML use the class directly as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
