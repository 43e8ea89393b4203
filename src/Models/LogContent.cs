using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Feeder_Capacity_Calculator.Models.BLL;

namespace Feeder_Capacity_Calculator.Models
{
    public class LogContent : ContentEditor
    {
        public LogContent(RichTextBox reference)
            : base(reference)
        {
        }

        /// <summary>
        /// Format and add this instance of the measurements to the control.
        /// </summary>
        /// <param name="Measurements"></param>
        /// <returns></returns>
        internal bool LogCase(List<Measurement> Measurements, string DensityReadingType)
        {
            // An empty list logs nothing and returns false.
            if (Measurements.Count > 0)
            {
                var document = new StringBuilder();
                // The case number is taken from the first item as given, before sorting by
                // Position.
                int num = Measurements.First().CaseNumber;
                String selected = contentBox.Selection.Text;
                // With no selection a new RTF header starts the text; with a selection the whole
                // document is re-read as RTF and prepended, and the result replaces that
                // selection.
                if (string.IsNullOrEmpty(selected))
                {
                    document.Append(@"{\rtf1\ansi{\fonttbl\f0\fswiss Helvetica;}\f0\pard");
                }
                else
                {
                    document.Append(GetRTF());
                }
                // DateTime.Now is formatted with the current culture.
                document.Append(HeaderRow("Case " + num.ToString(), DateTime.Now.ToString()));
                {
                    foreach (Measurement measure in Measurements.OrderBy(ob => ob.Position))
                    {
                        document.Append(MeasurementRow(measure));
                        // The reading type row is placed directly after the measurement named
                        // exactly "Density".
                        if (measure.Name.Equals("Density"))
                        {
                            document.Append(DensityDescriptionRow(DensityReadingType));
                        }
                    }
                }
                // No closing brace is appended; the RTF reader is left to accept the unterminated
                // group.
                InsertRTF(document.ToString());
                contentBox.ScrollToEnd();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create a text row from RTF and temnplate values to record which density rating was used for this case.
        /// </summary>
        /// <param name="DensityReadingType"></param>
        /// <returns></returns>
        private string DensityDescriptionRow(string DensityReadingType)
        {
            // The |C|E|L|L|S| marker is a placeholder swapped for the cell content; here one cell
            // 6300 twips wide.
            string Tables = @"{\trowd\cellx6300\intbl\cells1 |C|E|L|L|S|\row}";
            return Tables.Replace(@"|C|E|L|L|S|", string.Format(@"\t(\i {0} \i0)\cell ", DensityReadingType));
        }

        /// <summary>
        /// Create a text row from RTF and templeate values to display a parameters name and value.
        /// </summary>
        /// <param name="measure"></param>
        /// <returns></returns>
        private string MeasurementRow(Measurement measure)
        {
            string Tables = @"{\trowd\cellx1600\cellx4700\intbl\cells1\cells2 |C|E|L|L|S|\row}";
            // Two cells, name left and right-aligned value; "#,###.####" gives at most four
            // decimals, e.g. 1234.56789 becomes "1,234.5679", and zero becomes an empty string.
            return Tables.Replace(@"|C|E|L|L|S|", string.Format(@"{0}\cell \qr {1} \cell",
                measure.Name, (measure.Value.ToString("#,###.####") + " " + measure.Unit)));
        }

        /// <summary>
        /// Create header information based on case number and creation time.
        /// </summary>
        /// <param name="caseNumber"></param>
        /// <param name="timeStamp"></param>
        /// <returns></returns>
        private string HeaderRow(string caseNumber, string timeStamp)
        {
            string Tables = @"{\trowd\cellx1600\cellx4700\intbl\cells1\cells2 |C|E|L|L|S|\row}";
            // Same two-cell layout as MeasurementRow, with the whole row in bold.
            return Tables.Replace(@"|C|E|L|L|S|", string.Format(@"\b {0} \cell \qr {1} \b0 \cell",
                caseNumber, timeStamp));
        }

        /// <summary>
        /// Validate the flowdocument contiains text (more than just Title/Date) and save the text into file.
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns>bool success.</returns>
        internal bool SaveContent(string FileName)
        {
            // A null or empty name counts as success so callers continue as if saved.
            if (String.IsNullOrEmpty(FileName)) { return true; } //No file to save too, therefore informtion is saved.

            FlowDocument primary = GetFlowDocument();

            // A document with fewer than two blocks is taken as holding no cases and is not saved.
            if (primary.Blocks.Count < 2) //If there is only 1 block let's assume that is it.
            {
                return false;
            }

            return SaveFile(FileName);
        }

        /// <summary>
        ///  Write the contents of the RichTextBox to a file.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns>success or failure of file write</returns>
        private bool SaveFile(string fileName)
        {
            bool success = false;
            try
            {
                TextRange range = new TextRange(contentBox.Document.ContentStart,
                    contentBox.Document.ContentEnd);

                // If RTF cannot be saved, nothing is written yet success is still reported true.
                if (range.CanSave(DataFormats.Rtf))
                {
                    // FileMode.Create overwrites an existing file.
                    using (FileStream fStream = new FileStream(fileName, System.IO.FileMode.Create))
                    {
                        range.Save(fStream, DataFormats.Rtf);
                        fStream.Close();
                    }
                }
                success = true;
            }
            catch (Exception e)
            {
                string strErr = string.Format("Error occurred during saving.{0}{0}{1}",
                    Environment.NewLine, e.Message);
                // Errors are shown to the user here and the caller only sees false.
                MessageBox.Show(strErr, "Save Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return success;
        }
    }
}
