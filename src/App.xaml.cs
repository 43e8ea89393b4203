using Feeder_Capacity_Calculator.Models.BLL;

namespace Feeder_Capacity_Calculator
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
