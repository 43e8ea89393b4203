/*
 * Each method builds a new list of unit labels for one measured quantity on every call, so callers
 * can change the list they get without side effects. Calculator takes the first label of each list
 * as its starting unit.
 */
using System.Collections.Generic;

namespace Feeder_Capacity_Calculator.Models.DAL
{
	public static class ValueUnits
	{
		public static List<string> density()
		{
			// Each label must match a case in Calculator's conversion switches exactly, or that
			// conversion falls to its default branch.
			return new List<string>
			{
                "lb/cu ft",
				"lb/bu",
				"lb/cu in",
				"oz/cu in",
				"SG",
				"gm/cc",
				"MTon/cu meter",
				"Gm/liter",
				"Kg/Cubic Meter",
				"Kg/CC",
				"Kg/liter"
			};
		}

		public static List<string> velocity()
		{
			return new List<string>
			{
				"ft/min",
				"ft/sec",
				"inches/sec",
				"meter/min",
				"meter/sec",
				"cm/min",
				"cm/sec"
			};
		}


		public static List<string> width()
		{
			return new List<string>
			{
                "inch",
				"ft",
				"mm",
				"cm",
				"m"
			};
		}

		public static List<string> depth()
		{
			return new List<string>
			{
                "inch",
				"ft",
				"mm",
				"cm",
				"m"
			};
		}

		public static List<string> capacity()
		{
			return new List<string>
			{
                "lb/hr",
				"lb/min",
				"lb/sec",
				"kg/hr",
				"kg/min",
				"kg/sec",
				"Ton/hr",
				"MTon/hr"
			};
		}
	}
}
