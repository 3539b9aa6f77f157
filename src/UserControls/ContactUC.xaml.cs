/*
 * Shows the stored contacts in a searchable list beside a detail pane, and lets the user add,
 * edit, delete, dial and resync them. setList is the reload path: it fetches every contact from
 * ContactViewModel sorted by first name, attaches UserFilter to the list's default view, reselects
 * a row and clears the search box. The constructor, delete and a completed Outlook sync call it
 * directly, and editing calls it through the main window's ucContacts. Selecting a row fills the
 * labels and picture, and for imported contacts swaps the edit controls for a sync button whose
 * Tag carries the source name. Typing in the search box reruns the filter and selects the first
 * match, while clicking a number strips it to digits and '+' and either dials it or hands it to
 * the emergency check.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using ZENROVIK.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace ZENROVIK.UserControls
{
    /// <summary>
    /// Interaction logic for ContactUC.xaml
    /// </summary>
    public partial class ContactUC : UserControl
    {
        ObservableCollection<string> _items = new ObservableCollection<string>();
        public ObservableCollection<string> Items { get { return _items; } }
        /// <summary>
        /// Pack URI of the picture bundled with the application, shown when a contact has no path
        /// or its file is gone; SelectionChanged and setList also write it into Contact.Path.
        /// </summary>
        string default_image = "pack://application:,,,/Images/ic_contact_pic.png";
        /// <summary>
        /// Row index stored by imgEdit before the edit dialog opens; setList reselects it after
        /// reloading, and -1 or an out-of-range value means the first row. Only imgEdit updates it,
        /// so a later delete reuses the last edited index.
        /// </summary>
        public int selectedIndex = -1;
        public ContactUC()
        {
            InitializeComponent();
            // setList uses the named elements created by InitializeComponent, so it has to run
            // after it.
            setList();
        }

        private void imgAdd_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens an empty ContactWindow modally, owned by the main window so it stays above
                // it.
                ContactWindow wnd = new ContactWindow();
                wnd.ShowInTaskbar = false;
                wnd.Owner = App.Current.MainWindow;
                wnd.ShowDialog();

            }
            catch (Exception ex)
            {
                Logger.LogException("OPEN ADD CONTACT", ex);
            }
        }

        private void lvContacts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns when the list is not built yet or the selection was cleared, so the pane
            // keeps showing its last contact.
            if (lvContacts == null) return;
            if (lvContacts.SelectedIndex == -1) return;
            try
            {
                // Only a single newly selected row fills the pane. FirstName is trimmed before the
                // test, so a null FirstName throws and the catch logs it, leaving the labels as
                // they were.
                if (e.AddedItems.Count == 1)
                {
                    Contact item = e.AddedItems[0] as Contact;
                    // The shown name is first name, a space, then last name: "Ann" and "Lee" give
                    // "Ann Lee", a blank first name with "Lee" gives " Lee", and both empty give
                    // "Unnamed Contact " with the trailing space from the join below.
                    if (!String.IsNullOrEmpty(item.FirstName.Trim()))
                    {
                        lblFirstName.Text = item.FirstName;
                    }
                    else if (String.IsNullOrEmpty(item.LastName))
                    {
                        lblFirstName.Text = "Unnamed Contact";
                    }
                    else if (!String.IsNullOrEmpty(item.LastName))
                    {
                        lblFirstName.Text = String.Empty;
                    }
                    // Defaults for a locally created contact: edit and local markers shown, sync
                    // text hidden; the third-party block below reverses them.
                    imgEdit.Visibility = Visibility.Visible;
                    txtLocal.Visibility = Visibility.Visible;
                    txtRefresh.Visibility = Visibility.Hidden;
                    lblFirstName.Text = lblFirstName.Text + " " + item.LastName;
                    lblHome.Text = item.Home;
                    lblWork.Text = item.Work;
                    lblMobile.Text = item.Mobile;
                    lblOther.Text = item.Other;

                    // A path whose file no longer exists gets the default picture but keeps its
                    // Path; only an existing file sets the 75 by 75 size, so the default picture
                    // keeps whatever size the control already had.
                    if (item.Path != null && item.Path != "")
                    {
                        if (!File.Exists(item.Path))
                        {
                            Imagecontact.Source = new BitmapImage(new Uri(default_image));
                        }
                        else
                        {
                            Imagecontact.Source = new BitmapImage(new Uri(item.Path));
                            Imagecontact.Height = 75;
                            Imagecontact.Width = 75;
                        }
                    }
                    else
                    {
                        // An empty path is replaced in the model by the default pack URI;
                        // File.Exists returns false for that URI, so imgEdit turns it back into
                        // null before opening the editor.
                        Imagecontact.Source = new BitmapImage(new Uri(default_image));
                        item.Path = default_image;
                    }
                    lblMessage.Visibility = Visibility.Collapsed;
                    grdDetails.Visibility = Visibility.Visible;
                    // Imported contacts swap edit for sync: the source name goes into
                    // btnRefresh.Tag, which the RoutedEventArgs btnRefresh_Click reads to decide
                    // what to resync.
                    if (item.AddedFromThirdParty == 1)
                    {
                        btnRefresh.Tag = item.ThirdPartyName;
                        txtRefresh.Visibility = Visibility.Visible;
                        imgEdit.Visibility = Visibility.Hidden;
                        txtLocal.Visibility = Visibility.Hidden;
                        btnRefresh.Visibility = Visibility.Visible;
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.LogException("CONTACT SELECTION", ex);
            }
        }

        private void imgEdit_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The index is stored before the checks so setList can reselect this row once the
            // dialog closes and the list is rebuilt.
            selectedIndex = lvContacts.SelectedIndex;
            if (lvContacts == null) return;
            if (lvContacts.SelectedIndex == -1) return;
            try
            {
                if (lvContacts.SelectedItem != null)
                {
                    Contact item = lvContacts.SelectedItem as Contact;
                    // A missing file, a null path and the default pack URI all fail File.Exists,
                    // so the editor receives null instead of a path it cannot load.
                    if (!File.Exists(item.Path))
                    {
                        item.Path = null;
                    }
                    // ShowDialog blocks until the editor closes; only then is the list reloaded,
                    // through the ucContacts instance held by the main window.
                    ContactWindow wnd = new ContactWindow(item);
                    wnd.ShowInTaskbar = false;
                    wnd.Owner = App.Current.MainWindow;
                    wnd.ShowDialog();
                    (App.Current.MainWindow as MainWindow).ucContacts.setList();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("EDIT CONTACT", ex);
            }
        }

        private void ContactDetail_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TextBlock lbl = sender as TextBlock;
                // Keeps only digits and '+', so "(555) 123-4567" becomes "5551234567" and "+1 555
                // 0100" becomes "+15550100"; letters and extension text are dropped, not rejected.
                string phone = System.Text.RegularExpressions.Regex.Replace(lbl.Text, "[^0-9+]", "");

                Logger.Log(LogLevel.Debug, "..Call made to number:" + phone.Trim(), " ", nameof(ContactDetail_MouseLeftButtonUp));
                Logger.Log(LogLevel.Warning, "Enable Emergency Calling:" + App.ActiveAccount.EnableEmergencyCalling.ToString(), " ", nameof(ContactDetail_MouseLeftButtonUp));
                // Are the 911 steps enabled?
                if (App.ActiveAccount.EnableEmergencyCalling)
                {
                    Logger.Log(LogLevel.Info, "App.ActiveAccount.EmergencyCallList Call made to: " + App.ActiveAccount.EmergencyCallList, this.GetType().Name, nameof(ContactDetail_MouseLeftButtonUp));

                    // Parse the 911 number list
                    string StringEmergencyCallList = App.ActiveAccount.EmergencyCallList.TrimEnd('$');

                    // StringEmergencyCallList is the list without its final '$' (an empty list stays
                    // empty); it is only written to the log, while the lookup below receives just
                    // the dialled number.
                    Logger.Log(LogLevel.Info, "StringEmergencyCallList1 Call made to: " + StringEmergencyCallList, this.GetType().Name, nameof(ContactDetail_MouseLeftButtonUp));

                    // If the number exists in the emergency list then process 911 recommendations
                    ZENROVIK.Helpers.check911 check911_helper = new Helpers.check911();
                    // A number found in the emergency list is not dialled here; EmergencyCheck
                    // takes over instead. Any other number, or every number when emergency calling
                    // is off, goes straight to Utils.MakeCall.
                    if (check911_helper.checkNumberInEmergencyList(phone.Trim()))
                    {
                        check911_helper.EmergencyCheck();
                    }
                    else
                    {
                        Utils.MakeCall(phone.Trim());
                    }
                }
                else
                {
                    Utils.MakeCall(phone.Trim());

                }
            }
            catch (Exception ex)
            {
                Logger.LogException("DIALING FROM CONTACT", ex);
            }
        }

        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // ItemsSource is null when setList found no contacts, so there is then no view to
                // refresh.
                if (lvContacts != null && lvContacts.ItemsSource != null)
                {
                    // Refresh reruns UserFilter on every contact; lvContacts.Items then holds only
                    // the matches.
                    CollectionViewSource.GetDefaultView(lvContacts.ItemsSource).Refresh();
                    if (lvContacts.Items.Count > 0)
                    {
                        // Selecting the first match raises SelectionChanged, which fills the
                        // detail pane; when nothing matches, the message replaces the pane
                        // instead.
                        lvContacts.SelectedIndex = 0;
                    }
                    else
                    {
                        lblMessage.Visibility = Visibility.Visible;
                        grdDetails.Visibility = Visibility.Collapsed;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SEARCH TEXT CHANGED", ex);
            }
        }

        private void imgClearSearchButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clearing the text raises TextChanged, which shows every contact again and
                // selects the first.
                txtFilter.Text = string.Empty;
            }
            catch (Exception ex)
            {
                Logger.LogException("CLEAR SEARCH TEXT", ex);
            }
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender != null)
                {

                    // Tag holds the ThirdPartyName written by SelectionChanged; Convert.ToString
                    // turns a null Tag into an empty string.
                    string thirdPartyName = Convert.ToString((sender as Button).Tag);
                    if (MessageBox.Show("Are you sure you want to sync " + Utils.ToTitleCase(thirdPartyName) + " contacts?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        // Only the "OUTLOOK" source is handled, and only when Outlook is
                        // installed; any other name, or no Outlook, ends after the confirmation
                        // with no change. The stored Outlook contacts are deleted before the
                        // import, and setList then reloads the list.
                        if (thirdPartyName == "OUTLOOK" && OutlookManager.IsOutlookInstalled())
                        {
                            ContactViewModel.DeleteAllThirdyParthContacts("OUTLOOK");
                            ContactViewModel.AddContactsFromOutlookToLocalDB();
                            Logger.Log(LogLevel.Info, "Contact Synced", this.GetType().Name, nameof(btnRefresh_Click));
                            setList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("THIRPARTY REFRESH", ex);
            }
        }

        private void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            if (lvContacts == null) return;
            if (lvContacts.SelectedIndex == -1) return;
            try
            {
                if (lvContacts.SelectedItem != null)
                {
                    Contact contact = lvContacts.SelectedItem as Contact;
                    // ContactId is nullable and Value throws for a contact without an id; the
                    // catch logs it and nothing is deleted.
                    ContactViewModel.DeleteContact(contact.ContactId.Value);
                    Logger.Log(LogLevel.Info, "Single contact deleted", this.GetType().Name, nameof(MenuItemDelete_Click));
                    // selectedIndex is not changed here, so setList reselects the last edited
                    // index if it still fits the shorter list, otherwise the first row.
                    setList();
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("CONTACT CONTEXT MENU DELETE", ex);
            }
        }
        public void setList()
        {
            try
            {
                // Contacts are sorted by first name, so the row indexes used here, in
                // selectedIndex and in SelectionChanged all refer to this order.
                List<Contact> list = ContactViewModel.GetAllContacts().OrderBy(c => c.FirstName).ToList();
                if (list != null && list.Count > 0)
                {
                    lvContacts.ItemsSource = null;
                    lvContacts.ItemsSource = list;
                    // Only the first contact's picture is loaded here; a null path is replaced in
                    // the model by the default URI.
                    if (list[0].Path != null)
                    {
                        Imagecontact.Source = new BitmapImage(new Uri(list[0].Path));
                    }
                    else
                    {
                        list[0].Path = default_image;
                    }
                    // Each call builds a new list, and a default view belongs to one collection,
                    // so the filter has to be attached again every time.
                    CollectionViewSource.GetDefaultView(lvContacts.ItemsSource).Filter = UserFilter;
                    // A saved row the reloaded list no longer has falls back to the first row.
                    // Setting SelectedIndex raises SelectionChanged; the lines below then fill the
                    // labels again from list by the same index (the view's SelectedIndex counts
                    // only the rows an active search shows, and is -1 when none match).
                    int index = (selectedIndex > -1 && selectedIndex < list.Count) ? selectedIndex : 0;
                    lvContacts.SelectedIndex = index;
                    // Same name rule as SelectionChanged: a blank first name with an empty last
                    // name gives "Unnamed Contact ", and a blank first name with a last name gives
                    // a leading space.
                    if (!String.IsNullOrEmpty(list[index].FirstName.Trim()))
                    {
                        lblFirstName.Text = list[index].FirstName;
                    }
                    else if (String.IsNullOrEmpty(list[index].LastName))
                    {
                        lblFirstName.Text = "Unnamed Contact";
                    }
                    else if (!String.IsNullOrEmpty(list[index].LastName))
                    {
                        lblFirstName.Text = String.Empty;
                    }

                    lblFirstName.Text = lblFirstName.Text + " " + list[index].LastName;
                    lblHome.Text = list[index].Home;
                    lblWork.Text = list[index].Work;
                    lblMobile.Text = list[index].Mobile;
                    lblOther.Text = list[index].Other;
                }
                else
                {
                    // No contacts: the list is emptied and the message replaces the detail pane.
                    lvContacts.ItemsSource = null;
                    lblMessage.Visibility = Visibility.Visible;
                    grdDetails.Visibility = Visibility.Collapsed;
                }
                // If the box held text, clearing it raises TextChanged, which refreshes the view
                // and moves the selection to the first row, replacing the index restored above.
                txtFilter.Text = string.Empty;
            }
            catch (Exception ex)
            {
                Logger.LogException("SET CONTACT LIST", ex);
            }
        }
        bool UserFilter(object item)
        {
            try
            {

                // An empty search shows every contact. Otherwise a contact passes when the text
                // occurs, ignoring case, in first name, last name, mobile, other, work or home,
                // tested in that order; matching is on the stored text, so "555-01" finds
                // "555-0100" but "55501" does not.
                if (String.IsNullOrEmpty(txtFilter.Text))
                    return true;
                else if ((item as Contact).FirstName.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                else if ((item as Contact).LastName.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                else if ((item as Contact).Mobile.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                else if ((item as Contact).Other.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                else if ((item as Contact).Work.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;
                else if ((item as Contact).Home.IndexOf(txtFilter.Text, StringComparison.OrdinalIgnoreCase) >= 0)
                    return true;

                // None of the six fields contains the search text.
                return false;
            }
            catch (Exception ex)
            {
                // A null field reached before any match throws; that contact is then logged and
                // hidden from the list.
                Logger.LogException("SEARCH FILTER", ex);
                return false;
            }
        }

        /// <summary>
        /// Same Outlook resync as the other btnRefresh_Click, but for a mouse-button event, with a
        /// fixed Outlook prompt and no Tag check.
        /// </summary>
        private void btnRefresh_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (sender != null)
                {
                    if (MessageBox.Show("Are you sure you want to sync Outlook Contacts?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        if (OutlookManager.IsOutlookInstalled())
                        {
                            ContactViewModel.DeleteAllThirdyParthContacts("OUTLOOK");
                            ContactViewModel.AddContactsFromOutlookToLocalDB();
                            Logger.Log(LogLevel.Info, "Contact Synced", this.GetType().Name, nameof(btnRefresh_Click));
                            setList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("THIRPARTY REFRESH", ex);
            }
        }

    }




}
