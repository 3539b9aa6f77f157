/*
 * Holds two integer values and a string, each behind a property whose setter stores the value and
 * then calls NotifyPropertyChanged from ModelBase.
 */
using ZENROVIK.Models;

namespace ZENROVIK.Helpers
{
    public class PKey : ModelBase
    {
        private int _pKeyLamp;
        public int PKeyLamp
        {
            get { return _pKeyLamp; }
            // No comparison is made, so every assignment sends the notification, even when the
            // value is unchanged.
            set { _pKeyLamp = value; NotifyPropertyChanged("PKeyLamp"); }
        }

        private int _pKeyIcon;
        public int PKeyIcon
        {
            get { return _pKeyIcon; }
            set { _pKeyIcon = value; NotifyPropertyChanged("PKeyIcon"); }
        }

        private string _pKeyName;
        public string PKeyName
        {
            get { return _pKeyName; }
            set { _pKeyName = value; NotifyPropertyChanged("PKeyName"); }
        }
    }
}
