/*
 * Pairs one element with one parameter and exposes Value. Each get reads live through the provider
 * and converts to display form, and each set converts to API form and writes; nothing is cached.
 * With P null, get returns null and set does nothing.
 */
using QuareZo.BimCore.Models.BimElement;
using QuareZo.BimCore.Models.Parameters;

namespace QuareZo.BimTreeCore.Models.ModelPropertiesViewModels
{
    public class ParamValueElement
    {
        private object _value;

        public IBimElement BimElement { get; set; }
        public ParamInfo P { get; set; }

        public object Value
        {
            get 
            {
                return P?.ValueConverterFromApi?.Convert(
                    P.ParameterProvider.Provide(BimElement?.E),
                    true);
            }
            set 
            {
                P?.ParameterProvider?.SetValue(BimElement?.E, P?.ValueConverterToApi?.Convert(value, true));
            }
        }
    }
}
