/*
 * Acts as a chain link that builds a text column when CanConstruct accepts the parameter and
 * otherwise hands off to Next, returning null at the end of the chain. The cell binds to the whole
 * row through a per-column ParamInfoConverter, which reads, formats and writes the parameter. The
 * header holds the parameter for the colour converter, and the sort path uses the converter's
 * cache.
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
    public class TextColumnChainedRule : IChainedFactory<DataGridColumn, IParamInfo>, IFactory<DataGridColumn, IParamInfo>
    {
        private IValueProvider<IParamInfo, BindingMode> _bindingModeProvider;
        private IExecutor<Action> _taskExecutor;
        private ElementExtentions.DocumentContainer _docH;

        public Predicate<IParamInfo> CanConstruct { get; set; }
        public IChainedFactory<DataGridColumn, IParamInfo> Next { get; set; }

        public TextColumnChainedRule(ElementExtentions.DocumentContainer docH, IValueProvider<IParamInfo, BindingMode> bindingModeProvider, IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            _bindingModeProvider = bindingModeProvider;
            _taskExecutor = taskExecutor;
        }

        public DataGridColumn Construct(IParamInfo pI)
        {
            // A missing predicate counts as no match, so the parameter passes on unchanged.
            var canConstruct = CanConstruct;
            if (canConstruct != null && canConstruct(pI))
            {
                return CreateColumn(pI);
            }

            return Next?.Construct(pI);
        }

        private DataGridColumn CreateColumn(IParamInfo pI)
        {
            DataGridTextColumn dgTC = new DataGridTextColumn();

            // Each column needs its own converter because it stores the current row. The "." path
            // passes the row model itself. The binding mode is chosen per parameter, and with
            // PropertyChanged every keystroke is written.
            Binding b = new Binding
            {
                ConverterParameter = pI,
                Converter = new ParamInfoConverter(_docH, _taskExecutor) {Param = pI},
                Path = new PropertyPath(".", new object[0]),
                Mode = _bindingModeProvider.Provide(pI),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                NotifyOnSourceUpdated = true,
                NotifyOnTargetUpdated = true
            };

            dgTC.Binding = b;
            dgTC.Header = pI;
            // Sorting reads the row's ParameterValues entry under this Uid, which Convert fills as
            // rows display.
            dgTC.SortMemberPath = $"ParameterValues[{pI.Uid}]";

            return dgTC;
        }
    }

}
