/*
 * Declares an empty public class whose parameterless constructor does nothing and holds no state.
 */
namespace Feeder_Capacity_Calculator
{
    public class UIEvents
    {
        public UIEvents()
        {
        }
    }
}
