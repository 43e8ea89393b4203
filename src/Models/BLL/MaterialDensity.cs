/*
 * Turns one text record of the form description:value into a density entry. The entry holds either
 * a single typical value, or a minimum–maximum range whose midpoint becomes the average. Each of
 * the four description properties labels one positive value for display and returns an empty
 * string otherwise. IsValid accepts an entry that has a description plus either a positive typical
 * value or all three range values positive.
 */
using System.Linq;

namespace Feeder_Capacity_Calculator.Models.BLL
{
    public class MaterialDensity
    {
        /// <summary>
        /// Descriptive titile of the density reading type
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Typical density value if provided.
        /// </summary>
        public decimal Typical { get; set; }

        /// <summary>
        /// Minimum density value within range if provided.
        /// </summary>
        public decimal Minmum { get; set; }

        /// <summary>
        /// Maximum density value within range if provided.
        /// </summary>
        public decimal Maximum { get; set; }

        /// <summary>
        /// Average Value.
        /// </summary>
        public decimal Average { get; set; }

        /// <summary>
        /// Only a positive value gets a label: for Description "Sand" and Typical 40 this returns
        /// "Sand Typ: 40", and the three properties below follow the same rule.
        /// </summary>
        public string TypicalDescription
        { get
            {
                if (Typical > 0)
                    return Description + " Typ: " + Typical.ToString();
                return string.Empty;
            }
        }

        public string MinimumDescription
        {
            get
            {
                if (Minmum > 0)
                    return Description + " Min: " + Minmum.ToString();
                return string.Empty;
            }
        }

        public string AverageDescription
        {
            get
            {
                if (Average > 0)
                    return Description + " Avg: " + Average.ToString();
                return string.Empty;
            }
        }

        public string MaximumDescription
        {
            get
            {
                if (Maximum > 0)
                    return Description + " Max: " + Maximum.ToString();
                return string.Empty;
            }
        }

        public MaterialDensity()
        {
        }

        /// <summary>
        /// The record must hold exactly one colon: "Sand:40" sets Typical and "Sand:30-50" sets the
        /// range. A null or empty record, zero or several colons, or an empty description leaves
        /// every property at its default.
        /// </summary>
        public MaterialDensity(string RecordValue)
        {
            if (!string.IsNullOrEmpty(RecordValue))
            {
                string[] strPair = RecordValue.Split(':');
                if (strPair.Count() == 2)
                {
                    decimal temp = 0;
                    if (!string.IsNullOrEmpty(strPair[0]))
                    {
                        Description = ParseToASCII(strPair[0]);

                        // The format call leaves a string argument as it is, so the raw text is
                        // parsed. A value such as "-5" parses and becomes a negative Typical,
                        // which IsValid rejects.
                        if (!decimal.TryParse(string.Format("{0:N}", strPair[1]), out temp))
                        {
                            string[] strRange = strPair[1].Split('-');
                            if (strRange.Count() == 2)
                            {
                                decimal min = 0;
                                if (decimal.TryParse(string.Format("{0:N}", strRange[0]), out min))
                                {
                                    Minmum = min;

                                    decimal max = 0;
                                    // If the minimum parses but the maximum doesn't, Minmum stays
                                    // set while Maximum and Average stay zero, so IsValid returns
                                    // false.
                                    if (decimal.TryParse(string.Format("{0:N}", strRange[1]), out max))
                                    {
                                        Maximum = max;
                                        // This is the midpoint of the range: 30 and 50 give 40.
                                        Average = (max + min) / 2;
                                    }
                                }
                            }

                        }
                        else
                        {
                            Typical = temp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converting longer UTF fractions to shorted ASCII equivalents.
        /// </summary>
        /// <param name="Value">Containing a UTF fraction.</param>
        /// <returns>Corrected value</returns>
        private string ParseToASCII(string Value)
        {
            string newValue = Value;
            // This is applied to the description only, and only the ½ character is replaced.
            if (Value.Contains("½"))
            {
                newValue = Value.Replace("½", "1/2");
            }
            return newValue;
        }

        /// <summary>
        /// Checks integerity of parameters required.
        /// </summary>
        /// <returns>bool verifying class is valid.</returns>
        public bool IsValid()
        { 
            if (string.IsNullOrEmpty(Description))
                return false;
            
            if (Typical > 0)
                return true;
            
            return ((Minmum > 0) & (Average > 0) & (Maximum > 0));
        }
    }
}
