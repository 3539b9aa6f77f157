/*
 * Shows and edits up to four fallback server rows for one account, where each row holds a server,
 * proxy, USN domain and SIP transport. The constructor loads the account, and setList fills the
 * rows from the account's comma-joined lists, or from its single-server fields. setList then marks
 * the row that matches the global current server, and lockCurrentServerRow disables that row's
 * inputs. The save handler checks the four server names, joins each column back into one
 * comma-separated string, and writes the account through AccountViewModel. On success it refreshes
 * the main window's settings list and closes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using System.Web;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for SurvivabilityWindow.xaml
    /// </summary>
    public partial class SurvivabilityWindow : Window
    {
        /// <summary>
        /// Only the id is kept, so the save handler fetches the account again and changes that
        /// fresh copy rather than the object used to fill the form.
        /// </summary>
        private int? currentAccountId;

        /// <summary>
        /// Builds the window for one account. InitializeComponent must run before setList, which
        /// writes into the named controls. lockCurrentServerRow must run after setList, because it reads
        /// the Active markers that setList sets through updateCurrentServre.
        /// </summary>
        public SurvivabilityWindow(int? AccountId)
        {

            currentAccountId = AccountId;
            // The account is fetched before the controls exist, but it is only used after
            // InitializeComponent, when setList copies it into them.
            var account = AccountViewModel.GetAccountById(currentAccountId);
            InitializeComponent();
            setList(account);
            lockCurrentServerRow();
        }

        /// <summary>
        /// Runs the check first and then the save. Only Servers, Proxies, USNDomains and Transports
        /// are written onto the account. All other account fields go back to UpdateAccount exactly
        /// as GetAccountById returned them.
        /// </summary>
        private void btnSave_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            var account = AccountViewModel.GetAccountById(currentAccountId);

            // Each array has one slot per row, so a row's position survives the join even when it
            // is blank.
            string[] Servers = new string[4];
            string[] Proxies = new string[4];
            string[] USNDomains = new string[4];
            string[] Transports = new string[4];


            

            #region validation

            // Each server box is checked on its trimmed text, in row order, and the first failure
            // stops the save and focuses that box. Whether a blank box passes depends on
            // IsValidServername.
            if (txtServer1.Text != null && !Helpers.Utils.IsValidServername(txtServer1.Text.Trim()))
            {
                MessageBox.Show("Invalid Server.");
                txtServer1.Focus();
                return;
            }
            if (txtServer2.Text != null && !Helpers.Utils.IsValidServername(txtServer2.Text.Trim()))
            {
                MessageBox.Show("Invalid Server.");
                txtServer2.Focus();
                return;
            }
            if (txtServer3.Text != null && !Helpers.Utils.IsValidServername(txtServer3.Text.Trim()))
            {
                MessageBox.Show("Invalid Server.");
                txtServer3.Focus();
                return;
            }
            if (txtServer4.Text != null && !Helpers.Utils.IsValidServername(txtServer4.Text.Trim()))
            {
                MessageBox.Show("Invalid Server.");
                txtServer4.Focus();
                return;
            }
            #endregion

            // When the account is not in survivability mode, nothing below runs: nothing is saved,
            // no message is shown, and the window stays open.
            if (account.IsSurvivabilityMode)
            {
                if (txtServer1.Text != null && txtServer1.Text != string.Empty)
                {
                    // The text is stored as typed, without the trim used in the check. Disabled
                    // rows are still read here, so the locked current row is saved again
                    // unchanged.
                    Servers[0] = txtServer1.Text;
                }
                if (txtServer2.Text != null && txtServer2.Text != string.Empty)
                {
                    Servers[1] = txtServer2.Text;
                }
                if (txtServer3.Text != null && txtServer3.Text != string.Empty)
                {
                    Servers[2] = txtServer3.Text;
                }
                if (txtServer4.Text != null && txtServer4.Text != string.Empty)
                {
                    Servers[3] = txtServer4.Text;
                }

                // string.Join writes a null slot as an empty string, so the result always has four
                // fields. For example, servers in rows 1 and 3 only give "a,,c,", and setList
                // splits that back to "a", "", "c", "" and the rows keep their positions.
                account.Servers = string.Join(",", Servers);

                // Proxy text is saved whether or not the row's proxy checkbox is ticked. The
                // checkbox is only set on load.
                if (txtProxy1.Text != null && txtProxy1.Text != string.Empty)
                {
                    Proxies[0] = txtProxy1.Text;
                }
                if (txtProxy2.Text != null && txtProxy2.Text != string.Empty)
                {
                    Proxies[1] = txtProxy2.Text;
                }
                if (txtProxy3.Text != null && txtProxy3.Text != string.Empty)
                {
                    Proxies[2] = txtProxy3.Text;
                }
                if (txtProxy4.Text != null && txtProxy4.Text != string.Empty)
                {
                    Proxies[3] = txtProxy4.Text;
                }
                account.Proxies = string.Join(",", Proxies);

                if (txtUSNDomain1.Text != null && txtUSNDomain1.Text != string.Empty)
                {
                    USNDomains[0] = txtUSNDomain1.Text;
                }
                if (txtUSNDomain2.Text != null && txtUSNDomain2.Text != string.Empty)
                {
                    USNDomains[1] = txtUSNDomain2.Text;
                }
                if (txtUSNDomain3.Text != null && txtUSNDomain3.Text != string.Empty)
                {
                    USNDomains[2] = txtUSNDomain3.Text;
                }
                if (txtUSNDomain4.Text != null && txtUSNDomain4.Text != string.Empty)
                {
                    USNDomains[3] = txtUSNDomain4.Text;
                }

                account.USNDomains = string.Join(",", USNDomains);

                // Transports are saved as the selected index, only for a box with a selection.
                if (cmbSipTransport1.SelectedValue != null)
                {
                    Transports[0] = cmbSipTransport1.SelectedIndex.ToString();
                }

                if (cmbSipTransport2.SelectedValue != null)
                {
                    Transports[1] = cmbSipTransport2.SelectedIndex.ToString();
                }

                if (cmbSipTransport3.SelectedValue != null)
                {
                    Transports[2] = cmbSipTransport3.SelectedIndex.ToString();
                }

                if (cmbSipTransport4.SelectedValue != null)
                {
                    Transports[3] = cmbSipTransport4.SelectedIndex.ToString();
                }

                account.Transports = string.Join(",", Transports);




                // A false result keeps the window open with everything the user typed, so they can
                // correct it and save again.
                if (AccountViewModel.UpdateAccount(account))
                {
                    Logger.Log(LogLevel.Info, "Profile Settings saved.", this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, 139);
                    // After the user dismisses the message, the main window's settings control
                    // reloads its list so that it shows the new values. Then this window closes.
                    MessageBox.Show("FENDEVEX Settings Saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    ((MainWindow)Application.Current.MainWindow).ucSettings.setList();
                    this.Close();
                }
                else
                {
                    // The account object already holds the new joined strings, but it is
                    // re-fetched on the next save, so nothing here carries over.
                    MessageBox.Show("Invalid configurations!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }


        }

        /// <summary>
        /// Disables every input in each row whose Active marker is visible, so the server now in
        /// use can't be edited here. It only reads the markers. If updateCurrentServre left them
        /// untouched, their starting visibility from the XAML decides which rows, if any, are
        /// locked.
        /// </summary>
        private void lockCurrentServerRow()
        {
            if (tbActive1.Visibility == Visibility.Visible)
            {
                txtServer1.IsEnabled = false;
                txtProxy1.IsEnabled = false;
                chkProxy1.IsEnabled = false;
                txtUSNDomain1.IsEnabled = false;
                cmbSipTransport1.IsEnabled = false;
            }

            if (tbActive2.Visibility == Visibility.Visible)
            {
                txtServer2.IsEnabled = false;
                txtProxy2.IsEnabled = false;
                chkProxy2.IsEnabled = false;
                txtUSNDomain2.IsEnabled = false;
                cmbSipTransport2.IsEnabled = false;
            }

            if (tbActive3.Visibility == Visibility.Visible)
            {
                txtServer3.IsEnabled = false;
                txtProxy3.IsEnabled = false;
                chkProxy3.IsEnabled = false;
                txtUSNDomain3.IsEnabled = false;
                cmbSipTransport3.IsEnabled = false;
            }

            if (tbActive4.Visibility == Visibility.Visible)
            {
                txtServer4.IsEnabled = false;
                txtProxy4.IsEnabled = false;
                chkProxy4.IsEnabled = false;
                txtUSNDomain4.IsEnabled = false;
                cmbSipTransport4.IsEnabled = false;
            }

        }

        /// <summary>
        /// Fills the four rows from the account in three passes. First it binds the transport
        /// lists. Then, in survivability mode, it splits the joined columns into the rows. Finally,
        /// if row 1 is still blank, it falls back to the single-server fields. It ends by marking
        /// the current server. It is public and sets only the fields it has a value for, so text
        /// already in a box stays when the stored slot is empty.
        /// </summary>
        public void setList(Account account)
        {
            // Each combo gets the list from its own call. The Key and Value paths mean each item
            // must expose a Key, which is matched by SelectedValue, and a Value, which is shown.
            this.cmbSipTransport1.ItemsSource = AccountViewModel.GetSIPTransports();
            this.cmbSipTransport1.SelectedValuePath = "Key";
            this.cmbSipTransport1.DisplayMemberPath = "Value";

            this.cmbSipTransport2.ItemsSource = AccountViewModel.GetSIPTransports();
            this.cmbSipTransport2.SelectedValuePath = "Key";
            this.cmbSipTransport2.DisplayMemberPath = "Value";

            this.cmbSipTransport3.ItemsSource = AccountViewModel.GetSIPTransports();
            this.cmbSipTransport3.SelectedValuePath = "Key";
            this.cmbSipTransport3.DisplayMemberPath = "Value";

            this.cmbSipTransport4.ItemsSource = AccountViewModel.GetSIPTransports();
            this.cmbSipTransport4.SelectedValuePath = "Key";
            this.cmbSipTransport4.DisplayMemberPath = "Value";

            Logger.Log(LogLevel.Debug, "Set Server List", "", System.Reflection.MethodBase.GetCurrentMethod().Name, 219);

            Logger.Log(LogLevel.Debug, "Set Server List IsSurvivabilityMode" + account.IsSurvivabilityMode, "", System.Reflection.MethodBase.GetCurrentMethod().Name, 221);




            // In survivability mode the joined lists are the source of truth for rows 1 to 4.
            // Outside it, only the single-server fallback below can fill the form.
            if (account.IsSurvivabilityMode)
            {
                try
                {
                    // This null check guards only the proxy and server strings. If either one is
                    // null, none of the four columns is loaded and every row stays blank.
                    if (account.Proxies != null && account.Servers != null)
                    {

                        // Split keeps empty fields, so index i is row i+1. A field after the
                        // fourth goes to the default case and is ignored.
                        string[] strArrayProxies = account.Proxies.Split(',');
                        string[] strArrayServers = account.Servers.Split(',');
                        string[] strArrayUSNDomains = account.USNDomains.Split(',');
                        string[] strArrayTransports = account.Transports.Split(',');


                        for (int i = 0; i < strArrayProxies.Count(); i++)
                        {
                            if (strArrayProxies[i] != null && strArrayProxies[i] != string.Empty)
                            {
                                // A non-empty proxy also ticks that row's checkbox, so a row with
                                // a proxy always shows as proxy-enabled when it loads.
                                switch (i)
                                {
                                    case 0:

                                        txtProxy1.Text = strArrayProxies[i];
                                        chkProxy1.IsChecked = true;
                                        break;
                                    case 1:
                                        txtProxy2.Text = strArrayProxies[i];
                                        chkProxy2.IsChecked = true;
                                        break;
                                    case 2:
                                        txtProxy3.Text = strArrayProxies[i];
                                        chkProxy3.IsChecked = true;
                                        break;
                                    case 3:
                                        txtProxy4.Text = strArrayProxies[i];
                                        chkProxy4.IsChecked = true;
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                        // Servers are loaded after proxies, but the order does not matter because
                        // each pass writes only its own column.
                        for (int i = 0; i < strArrayServers.Count(); i++)
                        {
                            if (strArrayServers[i] != null && strArrayServers[i] != string.Empty)
                            {
                                switch (i)
                                {
                                    case 0:
                                        txtServer1.Text = strArrayServers[i];
                                        break;
                                    case 1:
                                        txtServer2.Text = strArrayServers[i];
                                        break;
                                    case 2:
                                        txtServer3.Text = strArrayServers[i];
                                        break;
                                    case 3:
                                        txtServer4.Text = strArrayServers[i];
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        for (int i = 0; i < strArrayUSNDomains.Count(); i++)
                        {
                            if (strArrayUSNDomains[i] != null && strArrayUSNDomains[i] != string.Empty)
                            {
                                switch (i)
                                {
                                    case 0:
                                        txtUSNDomain1.Text = strArrayUSNDomains[i];
                                        break;
                                    case 1:
                                        txtUSNDomain2.Text = strArrayUSNDomains[i];
                                        break;
                                    case 2:
                                        txtUSNDomain3.Text = strArrayUSNDomains[i];
                                        break;
                                    case 3:
                                        txtUSNDomain4.Text = strArrayUSNDomains[i];
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                        // Transport fields are applied as SelectedValue, so each must equal some
                        // item's Key. If it doesn't, that combo is left without a matching
                        // selection.
                        for (int i = 0; i < strArrayTransports.Count(); i++)
                        {
                            if (strArrayTransports[i] != null && strArrayTransports[i] != string.Empty)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // The save handler writes the combo's SelectedIndex as
                                        // text, and that same text is fed back here as the
                                        // selected value.
                                        cmbSipTransport1.SelectedValue = strArrayTransports[i];

                                        break;
                                    case 1:
                                        cmbSipTransport2.SelectedValue = strArrayTransports[i];

                                        break;
                                    case 2:
                                        cmbSipTransport3.SelectedValue = strArrayTransports[i];

                                        break;
                                    case 3:
                                        cmbSipTransport4.SelectedValue = strArrayTransports[i];

                                        break;
                                    default:
                                        break;
                                }
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Any exception during parsing shows a message and is not rethrown. Rows
                    // filled before the failure keep their text, and the fallback and
                    // current-server marking below still run.
                    MessageBox.Show(string.Concat("error", ex));
                }
            }

            // The fallback runs only when row 1's server, proxy and USN domain are all empty. This
            // covers an account outside survivability mode, and also a survivability account whose
            // first slot is blank. Row 1 transport is not part of this test.
            if (txtServer1.Text == string.Empty && txtProxy1.Text == string.Empty && txtUSNDomain1.Text == string.Empty)
            {
                if (account.Server != null && account.Server != string.Empty)
                {
                    txtServer1.Text = account.Server;
                    if (account.Proxy != null && account.Proxy != string.Empty)
                    {
                        txtProxy1.Text = account.Proxy;
                        chkProxy1.IsChecked = true;
                    }
                    if (account.USNDomain != null && account.USNDomain != string.Empty)
                    {
                        txtUSNDomain1.Text = account.USNDomain;
                    }

                    Logger.Log(LogLevel.Debug, "Set Server List siptransport" + account.SIPTransport, "", System.Reflection.MethodBase.GetCurrentMethod().Name, 343);

                    // A SIPTransport of zero or below selects the first item. For example, a value
                    // of 2 selects the third item, and a value of -1 selects the first.
                    if (account.SIPTransport > 0)
                        cmbSipTransport1.SelectedIndex = account.SIPTransport;
                    else
                        cmbSipTransport1.SelectedIndex = 0;

                    Logger.Log(LogLevel.Debug, "Set Server List cmbSipTransport1" + cmbSipTransport1.SelectedIndex, "", System.Reflection.MethodBase.GetCurrentMethod().Name, 349);

                }
            }

            // This runs last, after every path that fills the server boxes, because it compares
            // their text. lockCurrentServerRow depends on the markers it sets.
            updateCurrentServre(account.AccountId);


        }

        /// <summary>
        /// Shows the Active marker on at most one row: the first of rows 1 to 4 whose trimmed
        /// server text equals the global current server. If two rows hold the same server, only the
        /// lower one is marked.
        /// </summary>
        private void updateCurrentServre(int? accountid)
        {
            Logger.Log(LogLevel.Debug, "Current Server:: " + GlobalVariables.currentServer, "", System.Reflection.MethodBase.GetCurrentMethod().Name, 360);

            // If no current server is recorded, or if this window is for an account other than
            // App.ActiveAccount, the markers are not touched and keep their XAML visibility.
            if (GlobalVariables.currentServer != null && GlobalVariables.currentServer != string.Empty)
            {
                if (accountid == App.ActiveAccount.AccountId)
                {
                    // The comparison uses the == operator, so it is exact and case-sensitive. The
                    // global value itself is not trimmed, only the box text.
                    if (txtServer1.Text.Trim() == GlobalVariables.currentServer)
                    {
                        tbActive1.Visibility = Visibility.Visible;
                        tbActive2.Visibility = Visibility.Hidden;
                        tbActive3.Visibility = Visibility.Hidden;
                        tbActive4.Visibility = Visibility.Hidden;

                    }
                    else if (txtServer2.Text.Trim() == GlobalVariables.currentServer)
                    {
                        tbActive1.Visibility = Visibility.Hidden;
                        tbActive2.Visibility = Visibility.Visible;
                        tbActive3.Visibility = Visibility.Hidden;
                        tbActive4.Visibility = Visibility.Hidden;

                    }
                    else if (txtServer3.Text.Trim() == GlobalVariables.currentServer)
                    {
                        tbActive1.Visibility = Visibility.Hidden;
                        tbActive2.Visibility = Visibility.Hidden;
                        tbActive3.Visibility = Visibility.Visible;
                        tbActive4.Visibility = Visibility.Hidden;

                    }
                    else if (txtServer4.Text.Trim() == GlobalVariables.currentServer)
                    {
                        tbActive1.Visibility = Visibility.Hidden;
                        tbActive2.Visibility = Visibility.Hidden;
                        tbActive3.Visibility = Visibility.Hidden;
                        tbActive4.Visibility = Visibility.Visible;

                    }
                    else
                    {
                        // The active account's current server is not in any row, so every marker
                        // is hidden and lockCurrentServerRow leaves every row editable.
                        tbActive1.Visibility = Visibility.Hidden;
                        tbActive2.Visibility = Visibility.Hidden;
                        tbActive3.Visibility = Visibility.Hidden;
                        tbActive4.Visibility = Visibility.Hidden;
                    }
                }
            }
        }
    }
}
