/*
 * Tests a capacity calculator that solves whichever of five quantities is set as its target from
 * the other four. All tests use one example bed whose five values agree with each other. Solve
 * builds a calculator from that bed, and Get and Set reach its properties by name through
 * reflection. The cases are one plain-unit capacity, each target solved in turn, every offered
 * unit for each quantity, and a zero input leaving the target unchanged.
 */
using System;
using System.Collections.Generic;
using Feeder_Capacity_Calculator.Models;
using Feeder_Capacity_Calculator.Models.DAL;
using Xunit;

namespace Feeder_Capacity_Calculator.Tests
{
    public class CalculatorTests
    {
        // 50 lb/cu ft at 30 ft/min on a 12 inch by 2 inch bed is 7.5 Ton/hr, or 15000 lb/hr.
        private static readonly Dictionary<string, decimal> Bed = new Dictionary<string, decimal>
        {
            { "Density", 50 }, { "Velocity", 30 }, { "Width", 12 }, { "Depth", 2 }, { "Capacity", 15000 }
        };

        /// <summary>
        /// The keys match those of Bed, so each quantity can be paired with its unit list.
        /// </summary>
        private static readonly Dictionary<string, List<string>> Units = new Dictionary<string, List<string>>
        {
            { "Density", ValueUnits.density() }, { "Velocity", ValueUnits.velocity() }, { "Width", ValueUnits.width() },
            { "Depth", ValueUnits.depth() }, { "Capacity", ValueUnits.capacity() }
        };

        // Drives the calculator as MainWindow does: target first, then the values through their setters.
        private static Calculator Solve(string target)
        {
            var calc = new Calculator { TargetValue = target };
            foreach (var value in Bed)
            {
                // Leaving the target unset means its value can only come from the calculation.
                if (value.Key != target)
                    Set(calc, value.Key, value.Value);
            }
            return calc;
        }

        private static decimal Get(Calculator calc, string name)
        {
            // The cast requires the named property to be decimal, and a misspelled name makes
            // GetProperty return null, which fails here.
            return (decimal)typeof(Calculator).GetProperty(name).GetValue(calc);
        }

        private static void Set(Calculator calc, string name, object value)
        {
            // SetValue needs a value already of the property's type, which is why callers pass
            // decimals such as 0m.
            typeof(Calculator).GetProperty(name).SetValue(calc, value);
        }

        [Fact]
        public void CapacityOfTheExampleBedIsSevenAndAHalfTonsPerHour()
        {
            // With 12 inch = 1 ft and 2 inch = 1/6 ft, the bed moves 1/6 × 30 = 5 cu ft/min, which
            // at 50 lb/cu ft is 250 lb/min.
            var calc = new Calculator();
            calc.TargetValue = "Capacity";
            calc.DensityUnit = "lb/cu ft";
            calc.VelocityUnit = "ft/min";
            calc.WidthUnit = "inch";
            calc.DepthUnit = "inch";
            calc.CapacityUnit = "Ton/hr";
            calc.Density = 50;
            calc.Velocity = 30;
            calc.Width = 12;
            calc.Depth = 2;

            Assert.Equal(7.5m, calc.Capacity);
        }

        [Fact]
        public void EachTargetIsSolvedFromTheOtherFour()
        {
            foreach (string target in Bed.Keys)
            {
                // Solve sets no units, so this passes only while the calculator's default units
                // are those in which Bed's numbers agree.
                Assert.Equal(Bed[target], Get(Solve(target), target));
            }
        }

        [Fact]
        public void EveryOfferedUnitIsConvertedBothWays()
        {
            foreach (string quantity in Units.Keys)
            {
                // Capacity is checked through Density and every other quantity through Capacity,
                // so the check never solves the quantity whose unit was just changed.
                string check = quantity == "Capacity" ? "Density" : "Capacity";
                foreach (string unit in Units[quantity])
                {
                    // The quantity is solved in the unit, then read back through the other
                    // direction of the conversion by solving another quantity from it.
                    var calc = Solve(quantity);
                    Set(calc, quantity + "Unit", unit);
                    // This only shows that the unit was accepted and gave a result. The exact
                    // converted value is not compared.
                    Assert.True(Get(calc, quantity) > 0, quantity + " in " + unit);
                    // Changing the target re-solves the check quantity from the others, including
                    // the one now in another unit, so it should return to its Bed value.
                    calc.TargetValue = check;
                    // The tolerance is one thousandth of the expected value, for example 15 for a
                    // capacity of 15000, to allow for rounding in the unit factors.
                    Assert.True(Math.Abs(Get(calc, check) - Bed[check]) < Bed[check] / 1000, quantity + " in " + unit);
                }
            }
        }

        [Fact]
        public void TargetKeepsItsLastValueWhileAnInputIsZero()
        {
            foreach (string target in Bed.Keys)
            {
                var calc = Solve(target);
                Assert.Equal(Bed[target], Get(calc, target));
                foreach (string input in Bed.Keys)
                {
                    if (input == target)
                        continue;
                    // The test expects a zero input to leave the target at its previous value
                    // rather than recompute it.
                    Set(calc, input, 0m);
                    Assert.Equal(Bed[target], Get(calc, target));
                    // Restoring the input before the next one keeps only one input at zero at a
                    // time.
                    Set(calc, input, Bed[input]);
                }
            }
        }
    }
}
