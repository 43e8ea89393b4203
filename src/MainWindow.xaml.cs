using Feeder_Capacity_Calculator.Models;
using Feeder_Capacity_Calculator.Models.BLL;
using Feeder_Capacity_Calculator.Models.DAL;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.IO;

namespace Feeder_Capacity_Calculator
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Builds the bindings and the case log, and checks Capacity as the starting target. If
        /// setup throws, the data files are copied to the program data folder and setup runs once
        /// more. If that fails too, the program ends with an error message.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            Title = "Teldetec Feeder Capacity Calculator";

            try
            {
                FormSetup();
            }
            catch
            {
                // Setup runs once more only if the copy succeeded. A failed copy or a second
                // failure shows the message below and ends the program.
                if (DidCopyDataFilesToProgramDataFolder())
                {
                    try
                    {
                        FormSetup();
                        return;
                    }
                    catch
                    {
                    }
                }
                MessageBox.Show("A fatal error has occurred with this application.  Please reinstall this application.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
                // Close would leave a closed window for the startup to show, so the program is
                // shut down instead.
                Application.Current.Shutdown();
            }
        }

        /// <summary>
        /// Binds the material density library combo box.
        /// </summary>
        private void BindMaterialLibrary()
        {
            // SelectedIndex is set to 0 after ItemsSource, so cobMaterial_SelectionChanged runs
            // during setup. That pushes the first library density into txtDensity and
            // calc.Density.
            MaterialDensityLibrary materialLibrary = new MaterialDensityLibrary();
            cobMaterial.DisplayMemberPath = "ItemDescription";
            cobMaterial.SelectedValuePath = "ItemValue";
            cobMaterial.ItemsSource = materialLibrary.ComboBoxItemSource;
            cobMaterial.SelectedIndex = 0;
        }

        #region Bind Data Models To UI Elements

        //Binds the density items source to the combo box, and density value to the text box.
        private void BindDensity()
        {
            txtDensity.SetBinding(TextBox.TextProperty, GetValueBinding("Density"));
            cobDensity.ItemsSource = ValueUnits.density();
            cobDensity.SetBinding(ComboBox.SelectedValueProperty, GetUnitBinding("DensityUnit"));
        }

        //Binds the capacity items source to the combo box, and capacity value to the text box.
        private void BindCapacity()
        {
            txtCapacity.SetBinding(TextBox.TextProperty, GetValueBinding("Capacity"));
            cobCapacity.ItemsSource = ValueUnits.capacity();
            cobCapacity.SetBinding(ComboBox.SelectedValueProperty, GetUnitBinding("CapacityUnit"));
        }

        //Binds the velocity items source to the combo box, and velocity value to the text box.
        private void BindVelocity()
        {
            txtVelocity.SetBinding(TextBox.TextProperty, GetValueBinding("Velocity"));
            cobVelocity.ItemsSource = ValueUnits.velocity();
            cobVelocity.SetBinding(ComboBox.SelectedValueProperty, GetUnitBinding("VelocityUnit"));
        }

        //Binds the depth items source to the combo box, and depth value to the text box.
        private void BindDepth()
        {
            txtDepth.SetBinding(TextBox.TextProperty, GetValueBinding("Depth"));
            cobDepth.ItemsSource = ValueUnits.depth();
            cobDepth.SetBinding(ComboBox.SelectedValueProperty, GetUnitBinding("DepthUnit"));
        }

        //Binds the width items source to the combo box, and width value to the text box.
        private void BindWidth()
        {
            txtWidth.SetBinding(TextBox.TextProperty, GetValueBinding("Width"));
            cobWidth.ItemsSource = ValueUnits.width();
            cobWidth.SetBinding(ComboBox.SelectedValueProperty, GetUnitBinding("WidthUnit"));
        }

        //Value bindings in C#
        private Binding GetValueBinding(string path)
        {
            Binding bind = new Binding();
            // Every value binding uses the single calc instance as its source. Replacing calc
            // after FormSetup would leave the text boxes bound to the old object.
            bind.Source = calc;
            // An empty fallback shows a blank box instead of an error text when the path cannot be
            // resolved.
            bind.FallbackValue = "";
            PropertyPath propPath = new PropertyPath(path);
            bind.Path = propPath;
            return bind;
        }

        //Unit bindings in C#.
        private Binding GetUnitBinding(string path)
        {
            Binding bind = new Binding();
            // Same source and fallback as the value bindings; only the bound property differs.
            bind.Source = calc;
            bind.FallbackValue = "";
            PropertyPath propPath = new PropertyPath(path);
            bind.Path = propPath;
            return bind;
        }

        #endregion

        //Calculator model
        internal Calculator calc = new Calculator();

        //Case log model
        internal LogContent Log;

        //Evaluates whether to replace the target value with whats in the text box or calculate a value for the target: Density, Velocity, Width, Depth, or Capacity.
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)sender;
            // The radio button's Content text becomes the target name ("Density", "Velocity",
            // "Width", "Depth" or "Capacity"). Changing a button label changes what calc receives.
            calc.TargetValue = rb.Content.ToString();

            // Clearing the target's box marks it as the value to be solved for, not entered.
            switch (rb.Name)
            {
                case "rbDensity":
                    txtDensity.Text = string.Empty;
                    break;
                case "rbVelocity":
                    txtVelocity.Text = string.Empty;
                    break;
                case "rbWidth":
                    txtWidth.Text = string.Empty;
                    break;
                case "rbDepth":
                    txtDepth.Text = string.Empty;
                    break;
                case "rbCapacity":
                    txtCapacity.Text = "";
                    break;
                default:
                    break;
            }
        }

        //Saves the case log content as an .rtf file.
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;

            // ShowSaveDialog returns null when the dialog is cancelled, and that null goes
            // straight into SaveContent. The message also covers an empty log.
            if (!Log.SaveContent(ShowSaveDialog()))
            {
                MessageBox.Show("Unable to save content, or case log is empty.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            button.IsEnabled = true;
        }

        //Sets the density equal to the value in the material density library combo box.
        private void cobMaterial_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox materialLibrary = (ComboBox)sender;

            // SelectedValue is null if the selection is cleared, and this line would then throw.
            txtDensity.Text = materialLibrary.SelectedValue.ToString();

            // The unit is forced to lb/cu ft only when another unit is already selected, at index
            // above 0. The library values are set into calc as they are, without conversion.
            if (cobDensity.SelectedIndex > 0)
            {
                cobDensity.SelectedItem = "lb/cu ft";
                calc.DensityUnit = "lb/cu ft";
            }

            // The cast requires ItemValue to be a boxed decimal. Any other type throws
            // InvalidCastException.
            calc.Density = (decimal)materialLibrary.SelectedValue;
        }

        //Shows the Help window, or brings an open one to focus.
        private void btnHelp_Click(object sender, RoutedEventArgs e)
        {
            //Checks to see if a Help window is already open in the Windows collection.
            IEnumerable<Window> currentWindows = Application.Current.Windows.Cast<Window>().Where(w => w.GetType() == typeof(Help));

            //If the Windows collection does not contain a Help window, show a new one.
            if (currentWindows.Count() == 0)
            {
                Button button = (Button)sender;
                button.IsEnabled = false;

                Window help = new Help();
                help.Title = "Feeder Capacity Calculator Help Document";
                // The Help window takes this window's size and position so that it opens over it.
                help.Width = this.Width;
                help.Height = this.Height;
                help.Top = this.Top;
                help.Left = this.Left;
                help.Icon = this.Icon;
                help.Show();

                button.IsEnabled = true;
            }
            //else bring the current Help window to focus.
            else
            {
                Window helpWindow = currentWindows.First();
                helpWindow.Width = this.Width;
                helpWindow.Height = this.Height;
                helpWindow.Top = this.Top;
                helpWindow.Left = this.Left;
                // Restores and shows the window in case it was minimized or hidden before it is
                // activated.
                helpWindow.WindowState = WindowState.Normal;
                helpWindow.Visibility = Visibility.Visible;
                helpWindow.Activate();
            }
        }

        //Logs the user inputs to the LogContent model.
        private void btnLog_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;

            // A case is logged only when all five boxes hold text. Otherwise nothing happens, with
            // no message.
            if (AllTextBoxesHaveAValue())
            {
                if (Log.LogCase(calc.ComponentArray, cobMaterial.Text))
                {
                    // The case number advances only after a successful log, so failed attempts do
                    // not skip numbers.
                    calc.CaseNumber++;
                }
                else
                {
                    MessageBox.Show("Unable to log content.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            button.IsEnabled = true;
        }

        //Prints case log content.
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;

            if (!Log.PrintFlowDocument())
            {
                MessageBox.Show("Unable to print this document.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            button.IsEnabled = true;
        }

        //Opens the default web browser to the company website.
        private void btnWeb_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;

            try
            {
                // Passing a URL to Process.Start opens it with the system's default handler,
                // usually the browser.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("http://www.teldetec.example"));
            }
            catch
            {
                MessageBox.Show("Unable to open a web browser.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            button.IsEnabled = true;
        }

        //VCC_3020_1A Feeding Characteristics document
        private void btnVcc30201A_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;

            try
            {
                // The path is relative to the current working directory, not to the program data
                // resources folder.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("Resources\\VCC_3020_1A Feeding Characteristics.pdf"));
            }
            catch
            {
                MessageBox.Show("Unable to open file.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            button.IsEnabled = true;
        }

        //VCC_3020_2A Feeding Characteristics document
        private void btnVcc30202A_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;

            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("Resources\\VCC_3020_2A Feeding Characteristics.pdf"));
            }
            catch
            {
                MessageBox.Show("Unable to open file.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            button.IsEnabled = true;
        }

        //VCC_3020_3A Feeding Characteristics document
        private void btnVcc30203A_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            button.IsEnabled = false;

            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("Resources\\VCC_3020_3A Feeding Characteristics.pdf"));
            }
            catch
            {
                MessageBox.Show("Unable to open file.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            button.IsEnabled = true;
        }

        //Closes the main window.
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //Copies the required resource files to the program data folder.
        private bool DidCopyDataFilesToProgramDataFolder()
        {
            try
            {
                // An existing Resources folder counts as success without copying anything, even if
                // files are missing from it.
                DirectoryInfo programDataResourcesFolder = new DirectoryInfo(Environment.GetEnvironmentVariable("ALLUSERSPROFILE") + "\\Teldetec Feeder Capacity Calculator\\Resources");

                if (programDataResourcesFolder.Exists)
                {
                    return true;
                }

                DirectoryInfo programDataFolder = new DirectoryInfo(Environment.GetEnvironmentVariable("ALLUSERSPROFILE"));

                // Files are read from the application resources path and copied to
                // UserResourcesPath plus the file name. That path must end with a separator.
                string resourcesPath = Application.Current.ApplicationResourcesPath();

                DirectoryInfo resourceFolder = new DirectoryInfo(resourcesPath);

                programDataFolder.CreateSubdirectory("Teldetec Feeder Capacity Calculator\\Resources");

                FileInfo[] resourceFiles = resourceFolder.GetFiles();

                foreach (FileInfo file in resourceFiles)
                {
                    // CopyTo without overwrite throws if the file already exists. Any exception
                    // makes the whole method return false.
                    file.CopyTo(Application.Current.UserResourcesPath() + file.Name);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        //Method to setup windows form object initial state.
        private void FormSetup()
        {
            // The bind calls must run before BindMaterialLibrary. Its initial selection writes
            // into txtDensity and cobDensity, which must already be bound.
            BindDensity();
            BindCapacity();
            BindVelocity();
            BindDepth();
            BindWidth();
            BindMaterialLibrary();
            // The log needs rtbCaseLog, so it is created here and not in a field initializer. Log
            // stays null if setup fails before this point.
            Log = new LogContent(rtbCaseLog);

            // Fewer than two library entries is treated as a missing density data file. Presumably
            // the first entry is always present even without the file.
            if (cobMaterial.ItemsSource.Cast<ComboBoxPairs>().Count() < 2)
            {
                MessageBox.Show("Could not find material density data file in: \n\n" + Application.Current.UserResourcesPath() + "cema10b.txt.\n\n The program will continue without the density library.", Application.Current.MainWindow.Title + " Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // This is set last so that RadioButton_Checked clears txtCapacity after the material
            // selection has filled in the other values.
            rbCapacity.IsChecked = true;
        }

        //Validates that all text box elements have content for logging
        private bool AllTextBoxesHaveAValue()
        {
            // Every box is checked, not just the first empty one. The result is false if any box
            // is null or empty.
            bool works = true;

            if (string.IsNullOrEmpty(txtCapacity.Text))
            {
                works = false;
            }
            if (string.IsNullOrEmpty(txtDensity.Text))
            {
                works = false;
            }
            if (string.IsNullOrEmpty(txtDepth.Text))
            {
                works = false;
            }
            if (string.IsNullOrEmpty(txtVelocity.Text))
            {
                works = false;
            }
            if (string.IsNullOrEmpty(txtWidth.Text))
            {
                works = false;
            }

            return works;
        }

        //This method pops up a save as dialog box that the user can use to set the filename and the path.
        private string ShowSaveDialog()
        {
            SaveFileDialog saveDialog = new SaveFileDialog
            {
                Filter = "Case Log | *.rtf",
                OverwritePrompt = true,
                CheckFileExists = false,
                DefaultExt = ".rtf"
            };

            // ShowDialog returns a nullable bool, so both a cancel (false) and null give the null
            // path.
            if (saveDialog.ShowDialog(this) == true)
            {
                return saveDialog.FileName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Wired to GotFocus in the XAML, so it selects all the text when the density box gains
        /// focus.
        /// </summary>
        private void txtDensity_TouchEnter(object sender, RoutedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            textBox.SelectAll();
        }

        /// <summary>
        /// This overload handles TouchEnter on the density box.
        /// </summary>
        private void txtDensity_TouchEnter(object sender, TouchEventArgs e)
        {

            MessageBox.Show("Touch");
        }
    }
}
