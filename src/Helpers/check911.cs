using System;
using System.Linq;
using System.Windows;
using ZENROVIK.Views;

namespace ZENROVIK.Helpers
{
    /// <summary>
    /// Emergency call handling for the dialer's emergency button and for numbers dialled from the
    /// call log and the contacts. The account's EmergencyCallList holds '$'-terminated
    /// "number:category" entries, for example "911:0$100:1$" (0 emergency, 1 police, 2 medical,
    /// 3 fire).
    /// </summary>
    public class check911
    {
        /// <summary>
        /// Tells whether the number is one of the active account's emergency numbers.
        /// </summary>
        public bool checkNumberInEmergencyList(string number)
        {
            bool isEmergencyNumber = number != null && getEmergencyNumbers(App.ActiveAccount.EmergencyCallList).Contains(number.Trim());
            Logger.Log(LogLevel.Info, "Number " + number + " in emergency list: " + isEmergencyNumber, GetType().Name, "checkNumberInEmergencyList");
            return isEmergencyNumber;
        }

        /// <summary>
        /// Returns the numbers of an emergency call list, in list order. The last character (the
        /// final '$') is dropped and each entry keeps the part before its ':', as
        /// AccountViewModel does for the engine's chEmergencyList: "911:0$100:1$" gives "911" and
        /// "100". An empty or missing list gives no numbers.
        /// </summary>
        public static string[] getEmergencyNumbers(string emergencyCallList)
        {
            if (emergencyCallList == null || emergencyCallList.Length < 2)
            {
                return new string[0];
            }

            string[] entries = emergencyCallList.Substring(0, emergencyCallList.Length - 1).Split('$');
            string[] numbers = new string[entries.Length];
            for (int i = 0; i < entries.Length; i++)
            {
                int colonIndex = entries[i].IndexOf(':');
                numbers[i] = (colonIndex != -1 ? entries[i].Substring(0, colonIndex) : entries[i]).Trim();
            }
            return numbers;
        }

        /// <summary>
        /// Takes the emergency call on. When the account does not share its location, the 911
        /// warning comes first. With several emergency numbers the user picks one in
        /// EmergencyCallList, which dials it. With a single number LocationConfirmation places the
        /// call: through the chosen (or, after the timeout, the default) emergency location key,
        /// or, with no location keys, by dialling that number.
        /// </summary>
        public void EmergencyCheck()
        {
            try
            {
                MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
                Logger.Log(LogLevel.Warning, "Emergency call, list: " + App.ActiveAccount.EmergencyCallList + " location keys: " + App.ActiveAccount.EmergencyPKeyList
                    + " share location: " + App.ActiveAccount.ShareEmergencyLocation, GetType().Name, "EmergencyCheck");

                if (!App.ActiveAccount.ShareEmergencyLocation)
                {
                    mainWindow.Show911MessagesWindow();
                }

                Window emergencyWindow;
                if (getEmergencyNumbers(App.ActiveAccount.EmergencyCallList).Length > 1)
                {
                    emergencyWindow = new EmergencyCallList();
                }
                else
                {
                    emergencyWindow = new LocationConfirmation();
                }
                emergencyWindow.ShowInTaskbar = false;
                emergencyWindow.Owner = mainWindow;
                emergencyWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.LogException("EMERGENCY CHECK", ex);
            }
        }
    }
}
