/*
 * Fills the given rich text box with the help RTF file from the shared user resources folder.
 * Success is set only when exactly one file matches the configured name and its text is non-empty.
 * Otherwise a one-line bold RTF message is inserted and token formatting is applied to it.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Feeder_Capacity_Calculator.Models.BLL;
using Feeder_Capacity_Calculator.Properties;

namespace Feeder_Capacity_Calculator.Models
{
    public class HelpContent : ContentEditor
    {
        public bool Success { get; set; }

        public HelpContent(RichTextBox reference)
            : base(reference)
        {
            DirectoryInfo directory = new DirectoryInfo(Application.Current.UserResourcesPath());
            // The setting is used as a search pattern, so zero matches and several matches both
            // leave Success false.
            FileInfo[] helpFile = directory.GetFiles(Settings.Default.HelpFileName);
            Success = false;

            string document = string.Empty;
            if (helpFile.Count() == 1)
            {
                document = ReadHelpFile(helpFile[0].OpenRead());
                if (document.Length > 0)
                    Success = true;
            }

            if (Success)
            {
                InsertRTF(document);
            }
            else
            {
                InsertRTF(@"{\rtf1\ansi{\fonttbl\f0\fswiss Helvetica;}\f0\pard {\b Unable to access the help file.}  \par}");
                ApplyFormatting();
            }
        }

        /// <summary>
        /// Read the help file.
        /// </summary>
        /// <param name="fileStream"></param>
        /// <returns></returns>
        private string ReadHelpFile(FileStream fileStream)
        {
            var helpText = new StringBuilder();

            // Disposing the reader also closes the file stream, and because of AppendLine even a
            // single empty line gives non-empty text.
            using (var sr = new StreamReader(fileStream, Encoding.Default))
            {
                while (!sr.EndOfStream)
                {
                    helpText.AppendLine(sr.ReadLine());
                }
            }

            return helpText.ToString();
        }
    }
}
