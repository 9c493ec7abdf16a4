/*
 * Passes each parameter to the head of a chain of column rules. The result is null when there is
 * no chain, when no rule matches or when any rule throws.
 */
using QuareZo.BimCore.Models.Parameters;
using QuareZo.Common.ChainedRules.Interfaces;
using QuareZo.Repository.Data.Factory.Interfaces;
using System.Windows.Controls;

namespace QuareZo.BimTreeCore.Factories.ModelPropertiesColumns
{
    public class ParamInfoColumnFactory : IFactory<DataGridColumn, IParamInfo>
    {
        private IChainedFactory<DataGridColumn, IParamInfo> _chainedColumnCreationRules;

        public ParamInfoColumnFactory(IChainedFactory<DataGridColumn, IParamInfo> chainedColumnCreationRules)
        {
            _chainedColumnCreationRules = chainedColumnCreationRules;
        }

        public DataGridColumn Construct(IParamInfo pI)
        {
            try
            {
                // A rule that throws is treated like no match, so the caller cannot tell the two
                // cases apart.
                return _chainedColumnCreationRules?.Construct(pI);
            }
            catch
            {
                return null;
            }
        }
    }
}
