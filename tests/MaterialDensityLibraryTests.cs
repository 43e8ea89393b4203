/*
 * Tests that the material library turns a colon-separated text file into combo box entries behind
 * one leading zero-valued entry, and which single lines count as valid.
 */
using System;
using System.IO;
using System.Linq;
using Feeder_Capacity_Calculator.Models;
using Feeder_Capacity_Calculator.Models.BLL;
using Xunit;

namespace Feeder_Capacity_Calculator.Tests
{
    public class MaterialDensityLibraryTests
    {
        [Fact]
        public void ShippedLibraryLoadsBehindTheUserInputEntry()
        {
            // The build copies the program's Resources folder beside the tests.
            var library = new MaterialDensityLibrary(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "cema10b.txt"));
            var items = library.ComboBoxItemSource;

            // This requires at least the leading entry plus one entry from the shipped file.
            Assert.True(items.Count >= 2);
            Assert.Equal(0m, items[0].ItemValue);
        }

        [Fact]
        public void TypicalAndRangeLinesGiveTheirEntries()
        {
            string file = Path.GetTempFileName();
            // The heading line yields no entry, as the expected list below shows.
            File.WriteAllLines(file, new[] { "Heading line", "Cement:94", "Sand:90-110" });
            var items = new MaterialDensityLibrary(file).ComboBoxItemSource;
            // The items were read before this line, so deleting the file does not affect them.
            File.Delete(file);

            // A range line gives three entries: low, high and their mean, (90 + 110) / 2 = 100.
            Assert.Equal(new[] { 0m, 94m, 90m, 110m, 100m }, items.Select(i => i.ItemValue));
            Assert.Equal("Sand Avg: 100", items[4].ItemDescription);
        }

        [Fact]
        public void LinesWithoutAValueOrWithASecondColonAreInvalid()
        {
            Assert.True(new MaterialDensity("Cement:94").IsValid());
            Assert.True(new MaterialDensity("Sand:90-110").IsValid());
            Assert.False(new MaterialDensity("Cement:").IsValid());
            // A second colon makes the line invalid even though the remaining parts are digits.
            Assert.False(new MaterialDensity("Cement:9:4").IsValid());
        }
    }
}
