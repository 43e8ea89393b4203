/*
 * Raises PropertyChanged for derived classes. Copying the handler to a local keeps a subscriber
 * that leaves between the null check and the call from causing a throw.
 */
using System.ComponentModel;

namespace Feeder_Capacity_Calculator.Models.BLL
{
    public class NotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
