/*
 * Acts as one link in a chain of column builders. If CanConstruct accepts the parameter, it builds
 * a checkbox column; otherwise it passes the parameter to Next, and the result is null when the
 * chain ends. The column binds to the whole row and gives reading and writing to its own
 * ParamInfoConverter. The header carries the parameter, and sorting uses the value that the
 * converter caches.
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
    public class CheckBoxColumnChainedRule : IChainedFactory<DataGridColumn, IParamInfo>, IFactory<DataGridColumn, IParamInfo>
    {
        private IValueProvider<IParamInfo, BindingMode> _bindingModeProvider;
        private IExecutor<Action> _taskExecutor;
        private ElementExtentions.DocumentContainer _docH;

        public Predicate<IParamInfo> CanConstruct { get; set; }
        public IChainedFactory<DataGridColumn, IParamInfo> Next { get; set; }

        public CheckBoxColumnChainedRule(ElementExtentions.DocumentContainer docH, IValueProvider<IParamInfo, BindingMode> bindingModeProvider, IExecutor<Action> taskExecutor)
        {
            _docH = docH;
            _bindingModeProvider = bindingModeProvider;
            _taskExecutor = taskExecutor;
        }

        public DataGridColumn Construct(IParamInfo pI)
        {
            // A missing predicate counts as no match, so the parameter moves on down the chain.
            var canConstruct = CanConstruct;
            if (canConstruct != null && canConstruct(pI))
            {
                return CreateColumn(pI);
            }

            return Next?.Construct(pI);
        }

        private DataGridColumn CreateColumn(IParamInfo pI)
        {
            DataGridCheckBoxColumn dgCbC = new DataGridCheckBoxColumn();

            // Each column gets a fresh converter because the converter holds its Param and the
            // current row. The "." path hands it the row model instead of a property. Mode comes
            // from the provider per parameter, and OneWay means ConvertBack never runs.
            // PropertyChanged writes on every toggle.
            Binding b = new Binding
            {
                ConverterParameter = pI,
                Converter = new ParamInfoConverter(_docH, _taskExecutor) { Param = pI },
                Path = new PropertyPath(".", new object[0]),
                Mode = _bindingModeProvider.Provide(pI),
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                NotifyOnSourceUpdated = true,
                NotifyOnTargetUpdated = true
            };

            dgCbC.Binding = b;
            dgCbC.Header = pI;
            // Sorting reads the row's ParameterValues entry under this Uid, which Convert fills as
            // rows display.
            dgCbC.SortMemberPath = $"ParameterValues[{pI.Uid}]";

            return dgCbC;
        }
    }
}
