/*
 * Shows the call history from CallHistoryViewModel in a list, with a details pane for the selected
 * entry and handlers to call, delete, filter and save a number as a contact. SetCallLogList and
 * the missed-call filter both reload the list sorted by CallHistoryId descending and select the
 * first row. That selection fires lvCallLogs_SelectionChanged, which fills the header, name,
 * number, photo and per-call breakdown. The selection handler also stores the chosen number in
 * numberToCall, which the call button later dials. Deletes and AddCallLog write through
 * CallHistoryViewModel and then call SetCallLogList, so after a delete or a successful add the
 * view switches back to the full list.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using ZENROVIK.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZENROVIK.UserControls
{
    public partial class CallLogUC : UserControl
    {
        private int callLog;

        /// <summary>
        /// Set by each single-item selection and read by brdrCallButton_MouseLeftButtonUp; it stays
        /// empty until a row has been selected.
        /// </summary>
        private string numberToCall = string.Empty;

        /// <summary>
        /// Pack URI for the placeholder photo, used whenever a number has no stored image.
        /// </summary>
        String default_image = "pack://application:,,,/Images/ic_contact_pic.png";


        public CallLogUC()
        {
            InitializeComponent();
            SetCallLogList();
        }

        /// <summary>
        /// Functions Triggers on callloglist selection and sets its details on righthand side pannel 
        /// Void type
        /// Exceptions are logged
        /// </summary>

        private void lvCallLogs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvCallLogs == null)
                return;

            // Setting ItemsSource to null clears the selection and raises this event with
            // SelectedIndex -1, which is ignored here.
            if (lvCallLogs.SelectedIndex == -1) { return; }
            try
            {
                // Only a change that adds exactly one item updates the pane; any other change
                // leaves it as it was.
                if (e.AddedItems.Count == 1)
                {
                    string image = null;

                    brdrAddButton.Visibility = Visibility.Visible;
                    // The placeholder is set first, so if a lookup below throws, the default photo
                    // still shows.
                    Contact_name.Source = new BitmapImage(new Uri(default_image));

                    CallHistory selectedCallLogsItem = e.AddedItems[0] as CallHistory;

                    numberToCall = selectedCallLogsItem.Number;

                    // An empty result from GetNameFromNumber makes the code below fall back to the
                    // log's own name.
                    string name = ContactViewModel.GetNameFromNumber(selectedCallLogsItem.Number);
                    image = ContactViewModel.GetImageFromNumber(selectedCallLogsItem.Number);

                    // An empty image string and a null one both fall back to the placeholder; any
                    // other value must be a valid absolute URI, or the Uri constructor throws and
                    // the catch logs it.
                    var imageToShow = image == string.Empty ? default_image : image;
                    if (imageToShow != null)
                    {
                        Contact_name.Source = new BitmapImage(new Uri(imageToShow));
                    }
                    else
                    {
                        Contact_name.Source = new BitmapImage(new Uri(default_image));
                    }

                    // The header takes the name stored in the log before the contact lookup
                    // overwrites it below, while txtName shows the contact's name when one is
                    // found.
                    txtContactNameHeader.Text = selectedCallLogsItem.Name;


                    txtName.Text = (name == string.Empty ? selectedCallLogsItem.Name : name);
                    // Writes the resolved name back into the list item itself, so the row object
                    // keeps the contact name after this selection.
                    selectedCallLogsItem.Name = (name == string.Empty ? selectedCallLogsItem.Name : name);
                    txtNumber.Text = selectedCallLogsItem.Number;

                    lvCallDetails.ItemsSource = null;
                    //Remove the Add Button if the number already exist in teh contact list
                    if (ContactViewModel.ContactExists(selectedCallLogsItem.Number))
                    {
                        brdrAddButton.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        brdrAddButton.Visibility = Visibility.Visible;
                    }

                    // Grouped rows hold several calls as comma-separated Direction, Date and
                    // Duration. These are split only when all three contain a comma and give the
                    // same count: Duration "30,45" with two dates and two directions yields two
                    // rows. If the counts differ, the pane stays empty. If only some fields
                    // contain a comma, a single row shows the raw strings.
                    List<CallHistory> callDetail = new List<CallHistory>();
                    //Show inner call details in the call details pane
                    if (selectedCallLogsItem.Direction.Contains(",") && selectedCallLogsItem.Date.Contains(",") && selectedCallLogsItem.Duration.Contains(","))
                    {
                        string[] listDirection = selectedCallLogsItem.Direction.Trim().Split(',');
                        string[] listDate = selectedCallLogsItem.Date.Trim().Split(',');
                        string[] listDuration = selectedCallLogsItem.Duration.Trim().Split(',');
                        if (listDirection.Length == listDate.Length && listDate.Length == listDuration.Length)
                        {
                            for (int i = 0; i < listDirection.Length; i++)
                            {
                                callDetail.Add(new CallHistory()
                                {
                                    Duration = listDuration[i],
                                    Date = listDate[i],
                                    Direction = listDirection[i]
                                });
                            }
                        }
                    }
                    else
                    {
                        callDetail.Add(new CallHistory()
                        {
                            Duration = selectedCallLogsItem.Duration,
                            Date = selectedCallLogsItem.Date,
                            Direction = selectedCallLogsItem.Direction
                        });
                    }

                    // Dates are ordered as strings, so the order follows the text of the stored
                    // format rather than a parsed time.
                    lvCallDetails.ItemsSource = callDetail.OrderByDescending(c => c.Date).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("CALL LOG SELECTION", ex);
                
            }
        }

        /// <summary>
        /// Functions Delete inner calllog on click and rebind the call logs listview
        /// Void type
        /// Exceptions are logged
        /// </summary>

        private void btnDelete_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (lvCallLogs == null)
                    return;

                if (lvCallLogs.SelectedIndex == -1) { return; }

                // One confirmation covers the whole selection; on No nothing is deleted, but the
                // list is still reloaded below.
                MessageBoxResult messageBoxResult = MessageBox.Show("Would you like to delete call log?", "Delete Confirmation", System.Windows.MessageBoxButton.YesNo);

                // Every selected row is deleted by its CallHistoryId, so a multi-selection removes
                // all the chosen logs at once.
                for (int i = 0; i <= lvCallLogs.SelectedItems.Count - 1; i++)
                {

                    if (messageBoxResult == MessageBoxResult.Yes && lvCallLogs.SelectedItem != null)
                    {
                        CallHistoryViewModel.DeleteCallHistoryById((lvCallLogs.SelectedItems[i] as CallHistory).CallHistoryId);
                    }
                }

                // Reloading resets the view to all logs and reselects the first row.
                SetCallLogList();
            }
            catch (Exception ex)
            {
                Logger.LogException("DELETE CALL LOGS", ex);
            }
        }

        /// <summary>
        /// Functions triggerson click of add button on sides of listview to add call log in contact list, it opens contact window with number of call log populated by default.
        /// Void type
        /// Exceptions are logged
        /// </summary>
        private void brdrAddButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (lvCallLogs.SelectedItem == null)
                    return;


                // The contact window opens with the selected row's number prefilled and is shown
                // modally over the main window.
                ContactWindow contactWindow = new ContactWindow((lvCallLogs.SelectedItem as CallHistory).Number);
                contactWindow.ShowInTaskbar = false;
                contactWindow.Owner = Application.Current.MainWindow;
                contactWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.LogException("ADD CONTACT FROM CALL LOGS", ex);
            }
        }

        /// <summary>
        /// Functions triggerson click of call button on sides of listview to call contact log from application, showing also implemenation of emergency call window
        /// Void type
        /// Exceptions are logged
        /// </summary>
        private void brdrCallButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Logger.Log(LogLevel.Info, "Call made to: " + numberToCall, this.GetType().Name, "brdrCallButton_MouseLeftButtonUp", 211);
                // When emergency calling is enabled, a number found by checkNumberInEmergencyList
                // goes to EmergencyCheck instead of being dialled directly; in every other case
                // Utils.MakeCall dials numberToCall.
                if (App.ActiveAccount.EnableEmergencyCalling)
                {
                    check911 check = new check911();
                    if (check.checkNumberInEmergencyList(numberToCall))
                    {
                        check.EmergencyCheck();
                    }
                    else
                    {
                        Utils.MakeCall(numberToCall);
                    }
                }
                else
                {
                    Utils.MakeCall(numberToCall);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("DIALING FROM CONTACT", ex);

            }
        }

        /// <summary>
        /// Functions Set all logs in a call logs listview from DB
        /// Void type
        /// Exceptions are logged
        /// </summary>
        private void btnAll_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                SetCallLogList();
            }
            catch (Exception ex)
            {
                Logger.LogException("SHOW ALL CALL LOGS", ex);
            }
        }

        /// <summary>
        /// Functions Set only missed logs in a call logs listview from DB
        /// Void type
        /// Exceptions are logged
        /// </summary>
        private void btnMissed_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Swaps the tab brushes so Missed looks selected; SetCallLogList swaps them back.
                btnAll.Background = Application.Current.Resources["LightGrayBrush"] as SolidColorBrush;
                btnMissed.Background = Application.Current.Resources["WhiteBrush"] as SolidColorBrush;
                // Highest CallHistoryId comes first, and the first row is then selected to fill
                // the details pane.
                List<CallHistory> missedCallLogs = CallHistoryViewModel.GetMissedCallLogs().OrderByDescending(c => c.CallHistoryId).ToList();
                if (missedCallLogs != null && missedCallLogs.Count > 0)
                {
                    grdDetails.Visibility = Visibility.Visible;
                    lblMessage.Visibility = Visibility.Collapsed;
                    lvCallLogs.ItemsSource = null;
                    lvCallLogs.ItemsSource = missedCallLogs;
                    lvCallLogs.SelectedIndex = 0;
                }
                else
                {
                    lvCallLogs.ItemsSource = null;
                    // With no missed calls the details grid is hidden, the empty-list message is
                    // shown and the header is blanked.
                    grdDetails.Visibility = Visibility.Collapsed;
                    lblMessage.Visibility = Visibility.Visible;
                    txtContactNameHeader.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SHOW MISSED CALL LOGS", ex);
            }
        }

        /// <summary>
        /// Functions triggers on click of context menu, deleting a call log from listview
        /// Void type
        /// Exceptions are logged
        /// </summary>
        private void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            if (lvCallLogs == null)
                return;

            if (lvCallLogs.SelectedIndex == -1) { return; }

            try
            {
                // Same confirm-then-delete flow as btnDelete_MouseLeftButtonUp, reached from the
                // context menu.
                MessageBoxResult messageBoxResult = MessageBox.Show("Would you like to delete call log?", "Delete Confirmation", System.Windows.MessageBoxButton.YesNo);

                for (int i = 0; i <= lvCallLogs.SelectedItems.Count - 1; i++)
                {

                    if (messageBoxResult == MessageBoxResult.Yes && lvCallLogs.SelectedItem != null)
                    {
                        CallHistoryViewModel.DeleteCallHistoryById((lvCallLogs.SelectedItems[i] as CallHistory).CallHistoryId);
                    }
                }

                SetCallLogList();
            }
            catch (Exception ex)
            {
                Logger.LogException("CALL LOG CONTEXT MENU DELETE", ex);

            }
        }

        /// <summary>
        /// Add a call log in DB with date time under this function
        /// Void type
        /// Exceptions are logged
        /// </summary>
        /// <param name="callId"></param>
        /// <param name="contactNumber"></param>
        /// <param name="contactName"></param>
        /// <param name="direction"></param>
        /// <param name="duration"></param>
        public void AddCallLog(int callId, string contactNumber, string contactName, int direction, uint duration)
        {
            try
            {
                // Direction and duration are stored as text, so direction 1 and duration 42 become
                // "1" and "42"; the date is stamped with the current local time in
                // GlobalVariables.TRIALDATEFORMAT.
                CallHistory callHistoryData = new CallHistory() { Number = contactNumber, Name = contactName, Direction = Convert.ToString(direction), Duration = Convert.ToString(duration) };
                callHistoryData.Date = DateTime.Now.ToString(GlobalVariables.TRIALDATEFORMAT);

                //Save recent call into callhistory db table
                bool addCallHistory = CallHistoryViewModel.AddCallHistory(callHistoryData);
                // The list is refreshed only when the save reports success; a failed save leaves
                // the view unchanged.
                if (addCallHistory)
                {
                    Logger.Log(LogLevel.Info, "Call log Added! Number:" + contactNumber + " ,Direction" + direction + " ,Duration" + duration, this.GetType().Name, "AddCallLog", 380);
                    SetCallLogList();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("ADD CALLLOG ", ex);
            }
        }

        /// <summary>
        /// Empty UI update hook
        /// </summary>
        /// <param name="contactNumber"></param>
        /// <param name="contactName"></param>
        public void UpdateUI(string contactNumber, string contactName)
        {
        }

        /// <summary>
        /// Set all callhistory db data in Call logs listview/
        /// Void type
        /// Exceptions are logged
        /// </summary>
        public void SetCallLogList()
        {
            try
            {
                // Marks the All tab as active, the reverse of what btnMissed_MouseLeftButtonUp
                // sets.
                btnAll.Background = Application.Current.Resources["WhiteBrush"] as SolidColorBrush;
                btnMissed.Background = Application.Current.Resources["LightGrayBrush"] as SolidColorBrush;

                List<CallHistory> callLogs = CallHistoryViewModel.GetAllCallLogs().OrderByDescending(c => c.CallHistoryId).ToList();
                if (callLogs != null && callLogs.Count > 0)
                {
                    grdDetails.Visibility = Visibility.Visible;
                    lblMessage.Visibility = Visibility.Collapsed;
                    // Nulling ItemsSource first forces the ListView to rebind to the new list;
                    // selecting index 0 then raises SelectionChanged so the details pane shows the
                    // top entry.
                    lvCallLogs.ItemsSource = null;
                    lvCallLogs.ItemsSource = callLogs;
                    lvCallLogs.SelectedIndex = 0;
                }
                else
                {
                    lvCallLogs.ItemsSource = null;
                    // An empty history hides the details grid, shows the message and blanks the
                    // header left from the last selection.
                    grdDetails.Visibility = Visibility.Collapsed;
                    lblMessage.Visibility = Visibility.Visible;
                    txtContactNameHeader.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SET CALLLOG LIST", ex);
            }
        }

    }
}
