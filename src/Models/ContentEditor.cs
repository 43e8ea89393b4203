using System;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;

namespace Feeder_Capacity_Calculator.Models
{
    public class ContentEditor
    {
        /// <summary>
        /// Holds the intial formatting settings for the contentBox.
        /// </summary>
        internal double pageWidth;
        internal double pageHeight;

        /// <summary>
        /// Reference to the control to be manipulated.
        /// </summary>
        internal RichTextBox contentBox;

        public ContentEditor(RichTextBox reference)
        {
            contentBox = reference;
        }

        /// <summary>
        /// Open a dialog and have the user choose a print destination
        /// </summary>
        /// <returns></returns>
        public PrintQueue GetPrintQueue()
        {
            PrintDialog pd = new PrintDialog();
            // ShowDialog returns a nullable bool, so only an explicit true counts as confirmation.
            if (pd.ShowDialog() == true)
            {
                // The page size is kept for GetFlowDocument; until a dialog is confirmed these
                // fields stay zero.
                pageWidth = pd.PrintableAreaWidth; //used to build flowdocument code
                pageHeight = pd.PrintableAreaHeight; //used to build flowdocument code
                return pd.PrintQueue;
            }
            // A cancelled dialog yields null, which makes CreateXpsDocumentWriter throw and
            // PrintFlowDocument return false.
            return null;
        }

        public bool PrintFlowDocument()
        {
            try
            {
                // The queue must be chosen before the document is built, because GetFlowDocument
                // reads the page size set by the dialog.
                PrintQueue pq = GetPrintQueue();
                FlowDocument fd = GetFlowDocument();
                DocumentPaginator dp = ((IDocumentPaginatorSource)fd).DocumentPaginator;
                XpsDocumentWriter xw = PrintQueue.CreateXpsDocumentWriter(pq);
                xw.Write(dp);
                return true;
            }
            catch
            {
                // Any failure, including a cancelled dialog, is reported only as false.
                return false;
            }
        }

        /// <summary>
        /// Creates a new FlowDocument holding a copy of the control's content, sized for printing.
        /// </summary>
        /// <returns>A FlowDocument</returns>
        public FlowDocument GetFlowDocument()
        {
            TextRange rtbRichTextEditor = new TextRange(contentBox.Document.ContentStart, contentBox.Document.ContentEnd);
            MemoryStream mem = new MemoryStream();

            // load into stream in xaml format 
            rtbRichTextEditor.Save(mem, DataFormats.Xaml);
            // The stream is rewound so the following Load reads from the start of what was just
            // written.
            mem.Position = 0;

            // create flow document 
            FlowDocument flow = new FlowDocument();
            TextRange range = new TextRange(flow.ContentStart, flow.ContentEnd);

            /// load into flowdocument
            range.Load(mem, System.Windows.DataFormats.Xaml);

            /// set print layout display size - otherwise content gets cropped in printing
            /// Utilize the dialog data for the page size.
            flow.PageHeight = pageHeight;
            flow.PageWidth = pageWidth;
            // Column width equals page width so the content prints in one column instead of being
            // split.
            flow.ColumnWidth = pageWidth;

            ///Add padding around content
            flow.PagePadding = new Thickness(100);

            return flow;
        }

        /// <summary>
        /// Generic method Inserts System.Windows.Documents.FlowDocument's member object into the currently initialized control (RichTextBox)
        /// Utilize this to recall a FlowDocument's content.  Used for loading saved work.
        /// </summary>
        /// <param name="document">string containing RTF</param>
        internal void InsertRTF(string document)
        {
            // The string is encoded with the system default code page, the same one GetRTF decodes
            // with, so the round trip keeps its bytes.
            var documentStream = new MemoryStream(Encoding.Default.GetBytes(document));

            // The RTF replaces the current selection, or is inserted at the caret when nothing is
            // selected.
            contentBox.Selection.Load(documentStream, DataFormats.Rtf);
        }

        /// <summary>
        /// Generic method to pull data out of the RichTextBox as a RTF text
        /// </summary>
        /// <returns>RTF encoded string</returns>
        internal string GetRTF()
        {
            TextRange rtbRichTextEditor = new TextRange(contentBox.Document.ContentStart, contentBox.Document.ContentEnd);
            MemoryStream mem = new MemoryStream();

            // load into stream in rtf format     
            rtbRichTextEditor.Save(mem, DataFormats.Rtf);

            // ToArray copies the whole buffer regardless of the stream position.
            return Encoding.Default.GetString(mem.ToArray());
        }

        /// <summary>
        /// Apply font style chages to token found in the doucment.
        /// </summary>
        internal void ApplyFormatting()
        {
            TextPointer navigator = contentBox.Document.ContentStart;
            TextPointer next = FindNextString(navigator);
            while (next != null)
            {
                // Resume one character past the classified one, so each non-whitespace character
                // is handled once.
                TextPointer start = next.GetPositionAtOffset(1, LogicalDirection.Forward);

                // extract the next character and classify it
                TextRange word = new TextRange(next, next.GetPositionAtOffset(1, LogicalDirection.Forward));
                // Each token is a single character, so only one-digit numbers count as Numerical.
                TokenType tType = ClassifyToken(word.Text);

                switch (tType)
                {
                    case TokenType.Numerical:
                        word.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Blue);
                        break;
                    case TokenType.Operator:
                        word.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Bold);
                        break;
                    case TokenType.Other:
                        // Every character that is neither a digit nor one of + - / * gets enlarged
                        // to size 20.
                        word.ApplyPropertyValue(TextElement.FontSizeProperty, 20d);
                        break;
                    default:
                        break;
                }
                next = FindNextString(start);
            }
        }

        public enum TokenType
        {
            Numerical,
            Operator,
            Other
        }

        /// <summary>
        /// Classify at token whether it is a math token or other.
        /// </summary>
        /// <param name="text"></param>
        /// <returns>TokenType enum</returns>
        internal TokenType ClassifyToken(String text)
        {
            int num;
            // Any text int.TryParse accepts counts as numerical, including a leading sign such as
            // "-1".
            if (int.TryParse(text, out num))
            {
                return TokenType.Numerical;
            }
            else
            {
                switch (text)
                {
                    case "+":
                    case "-":
                    case "/":
                    case "*":
                        return TokenType.Operator;
                    default:
                        return TokenType.Other;
                }
            }
        }

        /// <summary>
        /// Move forward through the document and return the start of the text after any WhiteSpace chars.
        /// Which is the beginning of text.
        /// </summary>
        /// <param name="tp">The TextPointer of interest within the document.</param>
        /// <returns>TextPointer piont that is the beginning of the next text in the doucment </returns>
        internal TextPointer FindNextString(TextPointer tp)
        {
            /// Move forward until the pointer is in a text run.
            while (tp.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
            {
                // Element boundaries are stepped over one symbol at a time; null means the
                // document end was reached.
                tp = tp.GetPositionAtOffset(1, LogicalDirection.Forward);
                if (tp == null)
                    return tp; // We are at the end
            }

            /// Test for WhiteSpace
            char[] testChar = new Char[1];
            // Only one character is read, enough to test for whitespace.
            tp.GetTextInRun(LogicalDirection.Forward, testChar, 0, 1);

            /// Move forward until First Text position that isn't a WhiteSpace Char.
            while (IsWhiteSpace(testChar))
            {
                tp = tp.GetPositionAtOffset(1, LogicalDirection.Forward);
                if (tp == null)
                    break; // We are at the end.
                tp.GetTextInRun(LogicalDirection.Forward, testChar, 0, 1);
            }
            return tp;
        }

        /// <summary>
        /// Character one-by-one test for WhiteSpace characters
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        private bool IsWhiteSpace(char[] buffer)
        {
            // Only newline, tab, carriage return and space count; other whitespace characters are
            // treated as text.
            if (buffer[0] == '\n' ||
                buffer[0] == '\t' ||
                buffer[0] == '\r' ||
                buffer[0] == ' ')
                return true;
            return false;
        }
    }
}
