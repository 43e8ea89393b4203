using Feeder_Capacity_Calculator.Models.BLL;
using Feeder_Capacity_Calculator.Models.DAL;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Feeder_Capacity_Calculator.Models
{
	/// <summary>
	/// Holds the five bed quantities in the units chosen for each; whichever one TargetValue names
	/// is recomputed from the other four every time any value getter is read.
	/// </summary>
	public class Calculator : INotifyPropertyChanged
	{
		private string densityUnit;
		public string DensityUnit
		{
			get { return densityUnit; }
			set
			{
				densityUnit = value;
				// Raises the value's name, not the unit's, so a bound view re-reads the value and
				// the getter recomputes it in the new unit.
				OnPropertyChanged("Density");
			}
		}
		private string velocityUnit;
		public string VelocityUnit
		{
			get { return velocityUnit; }
			set
			{
				velocityUnit = value;
				OnPropertyChanged("Velocity");
			}
		}
		private string depthUnit;
		public string DepthUnit
		{
			get { return depthUnit; }
			set
			{
				depthUnit = value;
				OnPropertyChanged("Depth");
			}
		}
		private string widthUnit;
		public string WidthUnit
		{
			get { return widthUnit; }
			set
			{
				widthUnit = value;
				OnPropertyChanged("Width");
			}
		}
		private string capacityUnit;
		public string CapacityUnit
		{
			get { return capacityUnit; }
			set
			{
				capacityUnit = value;
				OnPropertyChanged("Capacity");
			}
		}
		/// <summary>
		/// Used as the decimal place count for decimal.Round in every getter, so it counts digits
		/// after the point, not significant figures.
		/// </summary>
		public int SignificantDigit { get; set; }
		public string TargetValue { get; set; } = "Capacity";


		/// <summary>
		/// Builds a fresh list on every read from the raw backing fields, so the values are
		/// unrounded and no recalculation is triggered.
		/// </summary>
		public List<Measurement> ComponentArray
		{
			get
			{
				return new List<Measurement>
				{
					new Measurement { Name = "Density", Value = density, Unit = densityUnit, Position = 1, CaseNumber = CaseNumber},
					new Measurement { Name = "Velocity", Value = velocity, Unit = velocityUnit, Position = 2, CaseNumber = CaseNumber },
					new Measurement { Name = "Width", Value = width, Unit = widthUnit, Position = 3 , CaseNumber = CaseNumber},
					new Measurement { Name = "Depth", Value = depth, Unit = depthUnit, Position = 4, CaseNumber = CaseNumber},
					new Measurement { Name = "Capacity", Value = capacity, Unit = capacityUnit, Position = 5, CaseNumber = CaseNumber },
				};
			}
		}
		private decimal density=0;
		public decimal Density
		{
			get
			{
				// Every read recalculates the target first, so reading any value can change the
				// target value as a side effect.
				CalculateMissingValue(TargetValue);
				return decimal.Round(density, SignificantDigit);
			}
			set
			{
				density = value;
				OnPropertyChanged("Density");
			}
		}
		private decimal velocity=0;
		public decimal Velocity
		{
			get
			{
				CalculateMissingValue(TargetValue);
				return decimal.Round(velocity, SignificantDigit);
			}
			set
			{
				velocity = value;
				OnPropertyChanged("Velocity");
			}
		}
		private decimal depth=0;
		public decimal Depth
		{
			get
			{
				CalculateMissingValue(TargetValue);
				return decimal.Round(depth, SignificantDigit);
			}
			set
			{
				depth = value;
				OnPropertyChanged("Depth");
			}
		}
		private decimal width=0;
		public decimal Width
		{
			get
			{
				CalculateMissingValue(TargetValue);
				return decimal.Round(width, SignificantDigit);
			}
			set
			{
				width = value;
				OnPropertyChanged("Width");
			}
		}
		private decimal capacity=0;
		public decimal Capacity
		{
			get
			{
				CalculateMissingValue(TargetValue);
				return decimal.Round(capacity, SignificantDigit);
			}
			set
			{ 
				capacity = value;
				OnPropertyChanged("Capacity");
			}
		}


		/// <summary>
		/// Copied into each Measurement built by ComponentArray.
		/// </summary>
		public int CaseNumber { get; set; } = 1;

		public Calculator()
		{
			SignificantDigit = 4;
			// Goes through the setters so each value raises a change notification.
			Depth = 0;
			Width = 0;
			Capacity = 0;
			Density = 0;
			Velocity = 0;
			// The first entry of each unit list is the startup unit, so imperial units are the
			// default.
			DepthUnit = ValueUnits.depth().First();
			WidthUnit = ValueUnits.width().First();
			CapacityUnit = ValueUnits.capacity().First();
			DensityUnit = ValueUnits.density().First();
			VelocityUnit = ValueUnits.velocity().First();
		}

		/// <summary>
		/// The sender argument is never read; the switch uses TargetValue.
		/// </summary>
		private void CalculateMissingValue(string sender)
		{
			switch (TargetValue)
			{
				case "Velocity":
					// If any of the four inputs is zero the target keeps its last value rather
					// than going to zero or failing on a divide by zero.
					if (SafeToCalculateVelocity())
					{
						// Setting TargetValue to "Skip" makes the getters fall to the default case
						// while the setter's notification is handled, so a bound reread cannot
						// start another calculation.
						TargetValue = "Skip";
						// The calculation stores the raw ft/min result in the field; the setter
						// then overwrites it with the value converted to the chosen unit.
						Velocity = VelocityCalculation();
						TargetValue = "Velocity";
					}
					break;
				case "Density":
					if (SafeToCalculateDensity())
					{
						TargetValue = "Skip";
						Density = DensityCalculation();
						TargetValue = "Density";

					}
					break;
				case "Depth":
					if (SafeToCalculateDepth())
					{
						TargetValue = "Skip";
						Depth = DepthCalculation();
						TargetValue = "Depth";
					}
					break;
				case "Width":
					if (SafeToCalculateWidth())
					{
						TargetValue = "Skip";
						Width = WidthCalculation();
						TargetValue = "Width";
					}
					break;
				case "Capacity":
					if (SafeToCalculateCapacity())
					{
						TargetValue = "Skip";
						Capacity = CapacityCalculation();
						TargetValue = "Capacity";
					}
					break;
				default:
					break;
			}
		}




		


		private decimal DensityCalculation()
		{
			//assumes Velocity and Depth and Width and Capacity are all not == 0
			decimal calcWidthIn = WidthIn();
			decimal calcDepthIn = DepthIn();
			decimal calcVelocityFtPerMin = VelocityFtPerMin();
			decimal calcCapacityTons = CapacityTons();
			// Capacity in short tons/hr times 2000 gives lb/hr, and dividing by ft/hr times square
			// feet of cross-section gives lb/cu ft. Example: 10 Ton/hr at 30 ft/min on a 12 in by
			// 2 in bed gives 20000 / (1800 * 1 * 0.1667) ≈ 66.7 lb/cu ft.
			density = (calcCapacityTons * 2000) / (calcVelocityFtPerMin * 60 * (calcWidthIn / 12) * (calcDepthIn / 12));

			//convert to the units in the Density Units cboBox
			return CurrentDensityUnits();
		}

		private decimal VelocityCalculation()
		{
			//assumes Depth and Width and Capacity and Density are all not == 0
			decimal calcWidthIn = WidthIn();
			decimal calcDepthIn = DepthIn();
			decimal calcCapacityTons = CapacityTons();
			decimal calcDensityLbPerCuFt = DensityLbPerCuFt();
			velocity = (calcCapacityTons * 2000) / (60 * calcDensityLbPerCuFt * (calcWidthIn / 12) * (calcDepthIn / 12));
			return CurrentVelocityUnits();
		}

		private decimal DepthCalculation()
		{
			//assumes Velocity and Width and Capacity and Density are all not == 0
			decimal calcWidthIn = WidthIn();
			decimal calcCapacityTons = CapacityTons();
			decimal calcVelocityFtPerMin = VelocityFtPerMin();
			decimal calcDensityLbPerCuFt = DensityLbPerCuFt();
			// Same relation solved for depth; the leading 12 turns feet into inches. Example: 10
			// Ton/hr, 50 lb/cu ft, 30 ft/min, 12 in width gives 12 * 20000 / (50 * 1800 * 1) ≈
			// 2.67 in.
			depth = (12 * (calcCapacityTons * 2000) / (calcDensityLbPerCuFt * (60 * calcVelocityFtPerMin) * (calcWidthIn / 12)));
			return CurrentDimensionUnits(depth, depthUnit);
		}

		private decimal WidthCalculation()
		{
			//assuments Velocity and Depth and Capacity and Density are all not == 0

			decimal calcDepthIn = DepthIn();
			decimal calcCapacityTons = CapacityTons();
			decimal calcVelocityFtPerMin = VelocityFtPerMin();
			decimal calcDensityLbPerCuFt = DensityLbPerCuFt();
			width = (12 * (calcCapacityTons * 2000) / (calcDensityLbPerCuFt * (60 * calcVelocityFtPerMin) * (calcDepthIn / 12)));
			return CurrentDimensionUnits(width, widthUnit);
		}

		private decimal CapacityCalculation()
		{
			//assuments Velocity and Depth and Width and Density are all not == 0
			decimal calcWidthIn = WidthIn();
			decimal calcDepthIn = DepthIn();
			decimal calcVelocityFtPerMin = VelocityFtPerMin();
			decimal calcDensityLbPerCuFt = DensityLbPerCuFt();
			// Example: 50 lb/cu ft at 30 ft/min on a 12 in by 2 in bed gives 50 * 1800 * 1 *
			// 0.1667 / 2000 = 7.5 Ton/hr.
			capacity = (calcDensityLbPerCuFt * (calcVelocityFtPerMin * 60) * (calcWidthIn / 12) * (calcDepthIn / 12)) / 2000;

			return CurrentCapacityUnits();
		}





		/// <summary>
		/// Converts the lb/cu ft value in the density field into the chosen unit; it must run after
		/// the field is filled with the calculated value.
		/// </summary>
		private decimal CurrentDensityUnits()
		//The density that has been calculated is alway in the units of lb/cu ft
		//if you don't want that, convert it to what you do want
		{
			switch (densityUnit)
			{
				case "lb/cu ft":
					return density;
				case "lb/bu":
					return (density / 0.80356m);
				case "lb/cu in":
					return (density / 1728);
				case "oz/cu in":
					return (density * 0.00926m);
				// These three units share the factor 62.4, so they are treated as the same unit.
				case "SG":
				case "gm/cc":
				case "MTon/cu meter":
					return (density / 62.4m);
				case "Gm/liter":
				case "Kg/Cubic Meter":
					return (density / 0.06243m);
				case "Kg/CC":
					return (density / 62427.96084m);
				case "Kg/liter":
					return (density / 62.42796m);
				default:
					// An unlisted unit gives -1, which then shows as the calculated value.
					return -1; //this never happens
			}
		}

		private decimal CurrentCapacityUnits()
		//the capacity (tons per hour) that has been calculated is always Ton/hr;
		//if you don't want that, convert it to what you do want
		{
			switch (capacityUnit)
			{
				case "lb/hr":
					return 2000 * capacity;
				case "lb/min":
					return 2000 * capacity / 60;
				case "lb/sec":
					return 2000 * capacity / 3600;
				case "kg/hr":
					// Uses 0.454 kg per lb, so 1 Ton/hr shows as 908 kg/hr, matching the 908
					// divisor in CapacityTons.
					return 2000 * capacity * 0.454m;
				case "kg/min":
					return 2000 * capacity * 0.454m / 60;
				case "kg/sec":
					return 2000 * capacity * 0.454m / 3600;
				case "Ton/hr":
					return capacity;
				case "MTon/hr":
					return 2000 * capacity * 0.454m / 1000;
				default:
					return -1; //this never happens
			}
		}
		private decimal CurrentVelocityUnits()
		//The velocity that has been calculated is always ft/min;
		//if you don't want that, convert it to what you do want
		{
			switch (velocityUnit)
			{
				case "ft/min":
					return velocity;
				case "ft/sec":
					return velocity / 60;
				case "inches/sec":
					return 12 * velocity / 60;
				case "meter/min":
					return velocity / 3.2808m;
				case "meter/sec":
					// The factors in this method and in VelocityFtPerMin are rounded separately,
					// so converting a value there and back may not land on exactly the starting
					// number.
					return velocity / 196.848m;
				case "cm/min":
					return velocity / 0.032808m;
				case "cm/sec":
					return velocity / 1.96848m;
				default:
					return -1; //this never happens
			}

		}

		private decimal CurrentDimensionUnits(decimal value, string unit)
		//The dimension that has been calculated is always in inches
		//if you don't want that, convert it to what you do want
		{
			switch (unit)
			{
				case "inch":
					return value;
				case "ft":
					return value / 12;
				case "mm":
					return 25.4m * value;
				case "cm":
					return 2.54m * value;
				case "m":
					return 0.0254m * value;
				default:
					return -1; //this never happens
			}
		}

		private decimal DensityLbPerCuFt()
		//Returns the density that is in the density text box
		//converted to lb/cu ft
		{
			switch (densityUnit)
			{
				case "lb/bu":
					return (density * 0.80356m);
				case "lb/cu in":
					return (1728 * density);
				case "oz/cu in":
					return (density / 0.00926m);
				case "lb/cu ft":
					return density;
				case "Gm/liter":
				case "Kg/Cubic Meter":
					return (0.06243m * density);
				case "Kg/CC":
					return (62427.96084m * density);
				case "Kg/liter":
					return (62.42796m * density);
				default:
					// Any unit not listed, meaning SG, gm/cc and MTon/cu meter, is taken as
					// water-relative and multiplied by 62.4.
					return 62.4m * density;
			}
		}

		private decimal DepthIn()
		{
			//converts what is in the depthunit cbo and converts that to units of inch
			return ConvertToInches(depth, depthUnit);
		}

		private decimal ConvertToInches(decimal value, string unit)
		{
			switch (unit)
			{
				case "inch":
					return value;
				case "ft":
					return 12 * value;
				case "mm":
					return value / 25.4m;
				case "cm":
					return value / 2.54m;
				case "m":
					return value / 0.0254m;
				default:
					// An unknown unit gives 0, which makes the formulas that divide by this value
					// throw.
					return 0; //this never happens
			}
		}

		private decimal WidthIn()
		{
			//converts what is in the widthunit cbo and converts that to units of inch
			return ConvertToInches(width, widthUnit);
		}

		private decimal CapacityTons()
		//Returns the capacity that is in the capacity text box
		//converted to Ton/hr
		{
			switch (capacityUnit)
			{
				case "lb/hr":
					return capacity / 2000;
				case "lb/min":
					return 60 * capacity / 2000;
				case "lb/sec":
					return 3600 * capacity / 2000;
				case "kg/hr":
					return capacity / 908m;
				case "kg/min":
					return 60 * capacity / 908m;
				case "kg/sec":
					return 3600 * capacity / 908m;
				case "Ton/hr":
					return capacity;
				case "MTon/hr":
					return capacity / 0.908m;
				default:
					return 0; //this never happens
			}
		}

		private decimal VelocityFtPerMin()
		//Returns the velocity that is in the velocity text box
		//converted to ft/min
		{
			switch (velocityUnit)
			{
				case "ft/min":
					return velocity;
				case "ft/sec":
					return 60 * velocity;
				case "inches/sec":
					// 12 in/sec is 1 ft/sec, which is 60 ft/min, so each in/sec is 5 ft/min.
					return 5 * velocity;
				case "meter/min":
					return 3.281m * velocity;
				case "meter/sec":
					return 196.86m * velocity;
				case "cm/min":
					return 0.03281m * velocity;
				case "cm/sec":
					return 1.9686m * velocity;
				default:
					return 0; //this never happens
			}
		}

		private bool SafeToCalculateVelocity()
		{
			//assumes we're calculating velocity
			if (capacity == 0)
				return false;
			if (width == 0)
				return false;
			if (depth == 0)
				return false;
			if (density == 0)
				return false;
			return true;
		}
		private bool SafeToCalculateCapacity()
		{
			//assuments we're calculating capacity
			if (velocity == 0)
				return false;
			if (width == 0)
				return false;
			if (depth == 0)
				return false;
			if (density == 0)
				return false;
			return true;
		}
		private bool SafeToCalculateDensity()
		{

			//assumes we're calculating density
			if (velocity == 0)
				return false;
			if (width == 0)
				return false;
			if (depth == 0)
				return false;
			if (capacity == 0)
				return false;
			return true;
		}
		private bool SafeToCalculateWidth()
		{
			//assumes we're calculating width
			if (velocity == 0)
				return false;
			if (density == 0)
				return false;
			if (depth == 0)
				return false;
			if (capacity == 0)
				return false;
			return true;
		}
		private bool SafeToCalculateDepth()
		{
			//assumes we're calculating depth
			if (velocity == 0)
				return false;
			if (density == 0)
				return false;
			if (width == 0)
				return false;
			if (capacity == 0)
				return false;
			return true;
		}

		#region Interface Implementation
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				PropertyChangedEventArgs args = new PropertyChangedEventArgs(propName);
				handler(this, args);
			};
		}
		#endregion

	}
}
