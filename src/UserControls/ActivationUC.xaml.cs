/*
 * Drives the activation screen: it shows the client UID, site key, management portal and expiry
 * dates of App.ActiveAccount, and it locks or unlocks the entry fields depending on whether a site
 * key is already stored. The constructor fills both tabs before creating the LicenseManager, which
 * the submit handler then uses to send the key the user typed. The add-ons tab is rebuilt as a
 * menu with one entry per name in AddOn_List, and each entry's icon is chosen from a matching flag
 * on the active account. UpdateActivationLayout and UpdateAddOnsLayout are public and can be
 * called again to refresh the view after the account changes.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Properties;
using ZENROVIK.Views;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZENROVIK.UserControls
{
    public partial class ActivationUC : UserControl
    {
        /// <summary>
        /// Created at the end of the constructor and used only by BtnSubmit_Click to send
        /// activation requests.
        /// </summary>
        LicenseManager licenseManager;

        /// <summary>
        /// Order matters: UpdateAddOnsLayout maps position 0 to IsSecuredRemoteAccess, 1 to
        /// IsRecordingFeature, 2 to MLC_DSS_Enable, 3 to IsZeroTouch, 4 to IsSurvivabilityMode and
        /// 5 to IsRemoteAccess, so reordering or inserting names here shifts which flag drives
        /// which icon.
        /// </summary>
        public List<string> AddOn_List = new List<string>{"Secured Remote Access", "Call Recording", "DSS" , "Zero Touch", "Survivability", "Remote Access", "Notification"};

        public ActivationUC()
        {
            InitializeComponent();

            //Show activation tab data
            UpdateActivationLayout();

            //Show addon tab data
            UpdateAddOnsLayout();

            // The two layout calls above do not touch this field, so it can be created after them.
            licenseManager = new LicenseManager(false);
        }

        /// <summary>
        /// On Click event of submit BUTTON, Send an activation request using web API
        /// void type
        /// Exceptions are logged
        /// </summary>
        
        private void BtnSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsChecked is a nullable bool, so comparing with true treats both unchecked and
                // indeterminate as not agreed.
                if (chkAgree.IsChecked == true)
                {
                    Logger.Log(LogLevel.Info, "Activation request sent", this.GetType().Name, "BtnSubmit_Click", 52);
                    // The flag is raised only for a non-blank key, but the request below is sent
                    // either way, with the trimmed text even when it is empty.
                    if (txtKey.Text.Trim() != string.Empty)
                    {
                        Helpers.GlobalVariables.userManuallySendRequest = true;
                    }
                    licenseManager.SendActivationRequest(txtKey.Text.Trim(), "BtnSubmit_Click", "E:\\VB\\quamedor\\quamedor\\x.2.0.2\\ZENROVIK\\ZENROVIK\\UserControls\\ActivationUC.xaml.cs");
                }
                else
                {
                    MessageBox.Show("Please indicate that you have read and agree to the Terms.");
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while sending the request is logged here and is not shown
                // to the user.
                Logger.LogException("SUBMIT SITEKEY", ex, "BtnSubmit_Click", 64);
            }
        }

        /// <summary>
        /// Update the activation tab based upon the active account
        /// Exceptions are logged
        /// </summary>

        public void UpdateActivationLayout()
        {
            try
            {
                Logger.Log(LogLevel.Warning, "=>");

                // The UID label is written only when both the label and App.ClientUniqueId exist;
                // otherwise its existing text stays.
                if (lblUID != null && App.ClientUniqueId != null)
                {
                    lblUID.Text = "UID : " + App.ClientUniqueId;
                }

                if (App.ActiveAccount != null)
                {
                    // The message label is shown only while the saved setting says the client is
                    // not activated.
                    if (Settings.Default.IsClientActivated)
                    {
                        lblMessage.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        lblMessage.Visibility = Visibility.Visible;
                    }

                 // A null portal on the account shows as an empty box rather than leaving old text
                 // in place.
                 if(txtManagementPortal != null)
                   txtManagementPortal.Text = App.ActiveAccount.ManagementPortal??string.Empty;

                    Logger.Log(LogLevel.Warning, "ManagementPortal: " + (App.ActiveAccount.ManagementPortal ?? "null"));
                    Logger.Log(LogLevel.Warning, "siteKey: " + (App.ActiveAccount.SiteKey ?? "null"));

                    // When a site key is stored, the key is displayed, the key box, portal box and
                    // submit button are disabled, the agreement is pre-ticked and locked, and the
                    // edit icon is hidden so the portal dialog cannot be opened.
                    if (!string.IsNullOrEmpty(App.ActiveAccount.SiteKey)) //Update Activation Layout IF site Key exist
                    {
                        txtKey.Text = App.ActiveAccount.SiteKey;
                        txtKey.IsEnabled = false;
                        txtManagementPortal.IsEnabled = false;
                        imgEdit.Visibility = Visibility.Hidden;
                        BtnSubmit.IsEnabled = false;
                        chkAgree.IsChecked = true;
                        chkAgree.IsEnabled = false;

                        Logger.Log(LogLevel.Warning, "expiry" + App.ActiveAccount.ActivationExpiryDate);
                        Logger.Log(LogLevel.Warning, "GraceExpiry" + App.ActiveAccount.GraceExpiryDate);

                        string graceExpiryDate = App.ActiveAccount.GraceExpiryDate;
                        string activationExpiryDate = App.ActiveAccount.ActivationExpiryDate;
                        string addOnExpiryDate = App.ActiveAccount.AddOnExpiryDate;

                        Logger.Log(LogLevel.Warning, "Activation expiry" + activationExpiryDate);
                        Logger.Log(LogLevel.Warning, "AddOn expiry" + addOnExpiryDate);

                        if(!string.IsNullOrEmpty(activationExpiryDate))
                        {
                            try
                            {

                                // Expiry values must match yyyyMMdd-HHmmss exactly: eight date
                                // digits, a dash, then six time digits. Any other shape throws,
                                // and the catch below replaces the label with an invalid-date
                                // message instead of aborting the rest of the layout. With a null
                                // provider the current culture is used, and ToShortDateString
                                // prints only the date part in that culture's short form.
                                DateTime activationExpiryDateObj = DateTime.ParseExact(activationExpiryDate, "yyyyMMdd-HHmmss", null);
                                lblExpiryDate.Text = " Activation Expiry: " + activationExpiryDateObj.ToShortDateString();
                            }
                            catch (Exception ex)
                            {
                                Logger.LogException("Date Time exception in Activation Expiry Date",ex);
                                lblExpiryDate.Text = " Invalid Activation Expiry Date";
                            }
                        }

                        // Parsed the same way as the activation expiry but in its own try, so a
                        // bad add-on date does not hide a valid activation date.
                        if (!string.IsNullOrEmpty(addOnExpiryDate))
                        {
                            try
                            {

                                DateTime addOnExpiryDateObj = DateTime.ParseExact(addOnExpiryDate, "yyyyMMdd-HHmmss", null);
                                lblAddOnExpiryDate.Text = " AddOn Expiry: " + addOnExpiryDateObj.ToShortDateString();
                            }
                            catch (Exception ex)
                            {
                                Logger.LogException("Date Time exception in AddOn Expiry Date", ex);
                                lblAddOnExpiryDate.Text = " Invalid AddOn Expiry Date";
                            }
                        }


                    }
                    else
                    {
                        Logger.Log(LogLevel.Warning, "siteKey seems null ");
                        // Without a site key, the key box is cleared only when no grace expiry
                        // date is set; while a grace date exists, whatever text is already in the
                        // box is kept.
                        if (App.ActiveAccount.GraceExpiryDate == null || App.ActiveAccount.GraceExpiryDate == string.Empty)//user should not be allowed to edit site Key while grace period is going
                        {
                            txtKey.Text = string.Empty;
                        }

                        // All inputs are re-enabled and the agreement is unticked, so the user
                        // must tick it again before BtnSubmit_Click will send anything; the expiry
                        // labels are emptied.
                        txtKey.IsEnabled = true;
                        txtManagementPortal.IsEnabled = true;
                        imgEdit.Visibility = Visibility.Visible;
                        chkAgree.IsChecked = false;
                        chkAgree.IsEnabled = true;
                        BtnSubmit.IsEnabled = true;
                        lblExpiryDate.Text = "";
                        lblAddOnExpiryDate.Text = "";
                    }
                }
                else
                {
                    Logger.Log(LogLevel.Warning, "Active account is null");
                    // With no active account only the portal box is touched: it gets a default
                    // value when empty, and any text already typed is preserved.
                    if (txtManagementPortal.Text == string.Empty || txtManagementPortal.Text == "")
                    {
                        txtManagementPortal.Text = "license.example";
                    }
                }
                Logger.Log(LogLevel.Warning, "<=");
            }
            catch (Exception ex)
            {
                // Any exception ends the update early and is logged, so the controls may be left
                // partly updated.
                Logger.LogException("An error occurred in UpdateActivationLayout", ex);
            }

        }

        /// <summary>
        /// Update the Addons on addons tab based upon the active account's features
        /// </summary>
        public void UpdateAddOnsLayout()
        {
            Logger.Log(LogLevel.Warning, "In update Layout");

            // Clearing first lets the method be called repeatedly without duplicating entries;
            // each pass adds an item plus a separator per add-on, so seven names yield fourteen
            // menu children.
            AddOn_Menu.Items.Clear();
            int i = 0;
            foreach (string addOnName in AddOn_List)
            {
                // Default icon; the name at position 6 has no branch below, so it keeps this one.
                string image = "ic_na.png";

                MenuItem item = new MenuItem();

                // Names run AddOn0, AddOn1 and so on, following the list position.
                item.Name = "AddOn" + i;
                item.Header = addOnName;

                Image myImage = new Image();

                // Each position from 0 to 5 picks the tick icon when its account flag is true and
                // the cross icon when it is false.
                if (i == 0)
                {
                    if (App.ActiveAccount.IsSecuredRemoteAccess)
                    {
                        image = "ic_correct_new.png";
                    }
                    else
                    {
                        image = "ic_cross_new.png";
                    }
                }

                else if (i == 1)
                {
                    if (App.ActiveAccount.IsRecordingFeature)
                    {
                        image = "ic_correct_new.png";
                    }
                    else
                    {
                        image = "ic_cross_new.png";
                    }
                }
                else if (i == 2)
                {
                    if (App.ActiveAccount.MLC_DSS_Enable)
                    {
                        image = "ic_correct_new.png";
                    }
                    else
                    {
                        image = "ic_cross_new.png";
                    }
                }
                else if (i == 3)
                {
                    if (App.ActiveAccount.IsZeroTouch)
                    {
                        image = "ic_correct_new.png";
                    }
                    else
                    {
                        image = "ic_cross_new.png";
                    }
                }
                else if (i == 4)
                {
                    if (App.ActiveAccount.IsSurvivabilityMode)
                    {
                        image = "ic_correct_new.png";
                    }
                    else
                    {
                        image = "ic_cross_new.png";
                    }
                }
                else if (i == 5)
                {
                    if (App.ActiveAccount.IsRemoteAccess)
                    {
                        image = "ic_correct_new.png";
                    }
                    else
                    {
                        image = "ic_cross_new.png";
                    }
                }
                

                // The relative URI resolves against the application's Images folder; HighQuality
                // scaling keeps the small icon smooth when the menu resizes it.
                myImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/Images/" + image, UriKind.Relative));
                System.Windows.Media.RenderOptions.SetBitmapScalingMode(myImage, System.Windows.Media.BitmapScalingMode.HighQuality);

                item.Icon = myImage;

                AddOn_Menu.Items.Add(item);
                AddOn_Menu.Items.Add(new Separator());
                // i tracks the list position because foreach gives no index.
                i = i + 1;
            }
        }

        /// <summary>
        /// Empty event handler
        /// </summary>
        private void TextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Empty event handler
        /// </summary>

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// On click of edit image on activation tab, it opens the change management portal dialog
        /// void type
        /// </summary>
        private void imgEdit_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Shown modally with the main window as owner and kept off the taskbar, so this call
            // blocks until the dialog closes; nothing here refreshes the activation tab
            // afterwards.
            CMP cmp = new CMP();
            cmp.ShowInTaskbar = false;
            cmp.Owner = Application.Current.MainWindow;
            cmp.ShowDialog();
        }

       
    }
}
