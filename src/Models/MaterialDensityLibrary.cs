/*
 * Loads material density records from a text file and turns them into description and value pairs
 * for a drop-down. Either constructor fills MaterialList with one MaterialDensity for each line
 * that contains a colon. ComboBoxItemSource then builds a new pair list on every read, starting
 * with a zero-valued entry.
 */
using Feeder_Capacity_Calculator.Models.BLL;
using System.Windows;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Feeder_Capacity_Calculator.Models
{
	public class MaterialDensityLibrary
	{
		public List<ComboBoxPairs> ComboBoxItemSource
		{
			get
			{
				var density = new List<ComboBoxPairs>();
                density.Add(new ComboBoxPairs { ItemDescription = "*User input or calculated density", ItemValue = 000 }); //first value is default
                foreach (MaterialDensity m in MaterialList)
                {
                    // A material with a positive typical density adds one entry; otherwise it adds
                    // three, in minimum, maximum, average order.
                    if (m.Typical > 0)
                    {
                        density.Add(new ComboBoxPairs { ItemDescription = m.TypicalDescription, ItemValue = m.Typical });
                    }
                    else
                    {
                        density.Add(new ComboBoxPairs { ItemDescription = m.MinimumDescription, ItemValue = m.Minmum });
                        density.Add(new ComboBoxPairs { ItemDescription = m.MaximumDescription, ItemValue = m.Maximum });
                        density.Add(new ComboBoxPairs { ItemDescription = m.AverageDescription, ItemValue = m.Average });
                    }
                }
                return density;
			}
		}

		public List<MaterialDensity> MaterialList = new List<MaterialDensity>();
		public  MaterialDensityLibrary()
		{
            var directory = new DirectoryInfo(ApplicationExtenstionMethods.UserResourcesPath(Application.Current));
            // The load happens only when exactly one file matches. With no match, MaterialList
            // stays empty and the drop-down shows only the default entry.
            FileInfo[] files = directory.GetFiles(Properties.Settings.Default.MaterialLibraryFileName); //returns empty if it isn't there
            if (files.Count() == 1)
            {
                PopulateMaterialList(files.First().OpenRead());
            }
		}

        public MaterialDensityLibrary(string FilePathAndName)
        {
            // Unlike the parameterless constructor, a missing path here makes File.OpenRead throw.
            PopulateMaterialList(File.OpenRead(FilePathAndName));
        }

        private void PopulateMaterialList(FileStream fileStream)
        {
            // Disposing the reader also closes the stream passed in, so callers need not close it.
            using (var sr = new StreamReader(fileStream, Encoding.Default))
            {
                while (!sr.EndOfStream)
                {
                    string s = sr.ReadLine();
                    if (s.Contains(':')) //makes sure only the lines with ':' are used for the parsing
                    {
                        MaterialList.Add(new MaterialDensity(s));
                    }
                }
            }
        }
	}
}
