namespace Feeder_Capacity_Calculator.Models.BLL
{
    /// <summary>
    /// One named quantity of a logged case, with its value, unit and place in the case log.
    /// </summary>
    public class Measurement
    {
        public string Name { get; set; }
        public decimal Value { get; set; }
        public string Unit { get; set; }
        public int Position { get; set; }
        public int CaseNumber { get; set; }
    }
}
