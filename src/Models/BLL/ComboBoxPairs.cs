/*
 * Holds a text description paired with a decimal value.
 */
namespace Feeder_Capacity_Calculator.Models.BLL
{
    public class ComboBoxPairs
    {
        public string ItemDescription { get; set; }
        public decimal ItemValue { get; set; }
    }
}
