/*
 * Shows the help text read-only in a rich text box filled by HelpContent, and shows the print
 * button only when the help file loaded.
 */
using System.Windows;
using Feeder_Capacity_Calculator.Models;

namespace Feeder_Capacity_Calculator
{
    public partial class Help : Window
    {
        internal HelpContent help;
        public Help()
        {
            InitializeComponent();
            rtbHelp.IsReadOnly = true;
            help = new HelpContent(rtbHelp);
            btnPrint.Visibility = help.Success ? Visibility.Visible : Visibility.Hidden;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // Disabled while PrintFlowDocument runs its dialog and copy, then re-enabled.
            rtbHelp.IsEnabled = false;
            help.PrintFlowDocument();
            rtbHelp.IsEnabled = true;
        }
    }
}
