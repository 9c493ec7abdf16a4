/*
 * Acts as a chain link that builds a template column with one ComboBox per cell, listing the
 * values of the configured enum type. A single ParamInfoConverter per column serves two roles: it
 * fills SelectedItem through the binding, and it writes user changes from its SelectionChanged
 * handler. Parameters the predicate rejects go to Next.
 */
using QuareZo.BimCore.Models.Parameters;
using QuareZo.BimTreeCore.Converters;
using QuareZo.Common.ChainedRules.Interfaces;
using QuareZo.Common.ValueProviders.Interfaces;
using QuareZo.ElementExtentions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using QuareZo.Common.Excecutors.Interfaces;
using QuareZo.Repository.Data.Factory.Interfaces;

namespace QuareZo.BimTreeCore.Factories.ModelPropertiesColumns.ChainedRules
{
    public class ComboBoxChainedRule : IChainedFactory<DataGridColumn, IParamInfo>, IFactory<DataGridColumn, IParamInfo>
    {
        private Type _enumType;

        /// <summary>
        /// Filled on first use and reused by every column this rule builds.
        /// </summary>
        private Array _enumValues;

        private IValueProvider<IParamInfo, BindingMode> _bindingModeProvider;
        private IExecutor<Action> _taskExecutor;
        private ElementExtentions.DocumentContainer _docH;

        public Predicate<IParamInfo> CanConstruct { get; set; }
        public IChainedFactory<DataGridColumn, IParamInfo> Next { get; set; }

        public ComboBoxChainedRule(ElementExtentions.DocumentContainer docH, Type enumType, IValueProvider<IParamInfo, BindingMode> bindingModeProvider, IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            _enumType = enumType;
            _bindingModeProvider = bindingModeProvider;
            _taskExecutor = taskExecutor;
        }

        public DataGridColumn Construct(IParamInfo pI)
        {
            // CanConstruct is invoked directly here, so it must be set before any column is
            // requested.
            if (CanConstruct.Invoke(pI)) { return CreateColumn(pI); }

            return Next?.Construct(pI);
        }

        private DataGridColumn CreateColumn(IParamInfo pI)
        {
            DataGridTemplateColumn dgTmC = new DataGridTemplateColumn();

            DataTemplate dt = new DataTemplate();
            // A factory rather than a control, so every cell gets its own ComboBox built from this
            // description.
            FrameworkElementFactory fef = new FrameworkElementFactory(typeof(ComboBox));

            Binding bI = new Binding
            {
                Source = GetVales()
            };

            fef.SetBinding(ComboBox.ItemsSourceProperty, bI);

            // IsEnumConverter stops ConvertBack from writing. The handler below shares this
            // instance, so it writes to the row that Convert last stored.
            var converter = new ParamInfoConverter(_docH, _taskExecutor) { Param = pI, IsEnumConverter = true};

            fef.AddHandler(ComboBox.SelectionChangedEvent, new SelectionChangedEventHandler(converter.ComboboxSelectionChanged));

            Binding b = new Binding
            {
                ConverterParameter = pI,
                Converter = converter,
                Path = new PropertyPath(".", new object[0]),
                Mode = _bindingModeProvider.Provide(pI),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                NotifyOnSourceUpdated = true,
                NotifyOnTargetUpdated = true
            };

            // SelectedItem shows the cached display value, and it appears selected only if it
            // equals one of the enum items.
            fef.SetBinding(ComboBox.SelectedItemProperty, b);

            dt.VisualTree = fef;
            dgTmC.CellTemplate = dt;
            dgTmC.Header = pI;
            // Sorts by the value Convert caches per row, in the same way as the other rules.
            dgTmC.SortMemberPath = $"ParameterValues[{pI.Uid}]";

            return dgTmC;
        }

        /// <summary>
        /// Gets the enum values once and keeps them, so later columns skip the lookup. A non-enum
        /// _enumType makes Enum.GetValues throw.
        /// </summary>
        private Array GetVales()
        {
            if(_enumValues != null) { return _enumValues; }

            _enumValues = Enum.GetValues(_enumType);
            return _enumValues;
        }
    }

}
