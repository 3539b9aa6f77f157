using System.ComponentModel;

namespace ZENROVIK.Models
{
    /// <summary>
    /// Base of the bindable models (GUILine, PKey). Setters call NotifyPropertyChanged with the
    /// property's name so that bound views refresh.
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
