/*
 * Provides the window for adding, editing and deleting one contact. The constructors fill the form
 * and set id, which is 0 for a new contact and the stored id when editing. The save handler
 * validates the number fields, builds a Contact from the trimmed text, and calls add or update
 * depending on id. The picture handler copies a chosen image into the application's image folder
 * and puts the copy's path in txtpath, which save then stores as Contact.Path. After a successful
 * change the main window's lists are reloaded and this window closes.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.IO;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for ContactWindow.xaml
    /// </summary>
    public partial class ContactWindow : Window
    {
        /// <summary>
        /// Zero means a new contact and a positive value means an existing one; save and delete
        /// both branch on it.
        /// </summary>
        private int id;
        /// <summary>
        /// Pack URI of an image built into the application, used as the contact's Path whenever no
        /// picture has been chosen.
        /// </summary>
        private string default_image = "pack://application:,,,/Images/ic_contact_pic.png";
        /// <summary>
        /// Blank form for a new contact; delete is hidden because nothing is stored yet.
        /// </summary>
        public ContactWindow()
        {
            InitializeComponent();
            id = 0;
            btnDelete.Visibility = Visibility.Hidden;
            txtFirstName.Focus();
        }

        /// <summary>
        /// Prefills Home with the given number. NumberToSave must not be null, since Trim is called
        /// on it directly.
        /// </summary>
        public ContactWindow(string NumberToSave)
        {
            InitializeComponent();
            id = 0;  //***** Default Value
            txtHome.Text = NumberToSave.Trim();
            btnDelete.Visibility = Visibility.Hidden;
            Title = "Add Contact";
        }

        public ContactWindow(Contact contact)
        {
            InitializeComponent();

            // Convert.ToInt32 turns the stored id into the int field, so a positive id later sends
            // save down the update branch.
            id = Convert.ToInt32(contact.ContactId);
            txtFirstName.Text = contact.FirstName;
            txtLastName.Text = contact.LastName;
            txtHome.Text = contact.Home;
            txtOther.Text = contact.Other;
            txtMobile.Text = contact.Mobile;
            txtWork.Text = contact.Work;
            txtpath.Text = contact.Path;

            // Only a non-empty path is loaded; new Uri(string) needs an absolute URI, such as the
            // full file path the picture handler stores.
            if (!string.IsNullOrEmpty(txtpath.Text))
            {
                Imagecontact.Source = new BitmapImage(new Uri(txtpath.Text));
            }
            else
            {
                // The default is written into the passed object only, while txtpath stays empty,
                // so a later save also falls back to the default image.
                contact.Path = default_image;

            }
            btnDelete.Visibility = Visibility.Visible;
            Title = "Edit Contact";
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // At least one number is required. A contact with only names, or with only
                // spaces in the number fields, is rejected.
                if (txtHome.Text.Trim() == "" && txtOther.Text.Trim() == "" && txtWork.Text.Trim() == "" && txtMobile.Text.Trim() == "")
                {
                    MessageBox.Show("Please enter Contact number", GlobalVariables.APPLICATION_NAME);
                    txtHome.Focus();
                    return;
                }
                // Fields are checked in the order Home, Other, Work, Mobile, and only the first
                // invalid non-empty one is reported and focused. With a bad Work and a bad Mobile,
                // only Work is reported. Empty fields skip IsPhoneNumber.
                if (txtHome.Text.Trim() != string.Empty && !Utils.IsPhoneNumber(txtHome.Text.Trim()))
                {
                    MessageBox.Show("Please enter valid number", GlobalVariables.APPLICATION_NAME);
                    txtHome.Focus();
                    return;
                }
                else if (txtOther.Text.Trim() != string.Empty && !Utils.IsPhoneNumber(txtOther.Text.Trim()))
                {
                    MessageBox.Show("Please enter valid number", GlobalVariables.APPLICATION_NAME);
                    txtOther.Focus();
                    return;
                }
                else if (txtWork.Text.Trim() != string.Empty && !Utils.IsPhoneNumber(txtWork.Text.Trim()))
                {
                    MessageBox.Show("Please enter valid number", GlobalVariables.APPLICATION_NAME);
                    txtWork.Focus();
                    return;
                }
                else if (txtMobile.Text.Trim() != string.Empty && !Utils.IsPhoneNumber(txtMobile.Text.Trim()))
                {
                    MessageBox.Show("Please enter valid number", GlobalVariables.APPLICATION_NAME);
                    txtMobile.Focus();
                    return;
                }

                if (txtFirstName.Text.Trim() != string.Empty || txtLastName.Text.Trim() != string.Empty || txtHome.Text.Trim() != string.Empty
                     || txtOther.Text.Trim() != string.Empty || txtWork.Text.Trim() != string.Empty || txtMobile.Text.Trim() != string.Empty)
                {

                    CallHistory ch = new CallHistory();
                    Contact c = new Contact();
                    // ContactId is set only for an existing contact; a new one keeps the model's
                    // default for the add call.
                    if (id > 0)
                    {
                        c.ContactId = id;
                    }
                    c.FirstName = txtFirstName.Text.Trim();
                    c.LastName = txtLastName.Text.Trim();
                    c.Home = txtHome.Text.Trim();
                    c.Other = txtOther.Text.Trim();
                    c.Mobile = txtMobile.Text.Trim();
                    c.Work = txtWork.Text.Trim();
                    c.Path = txtpath.Text.Trim();
                    // An empty path is replaced by default_image, so every saved contact carries a
                    // non-empty Path.
                    if (!string.IsNullOrEmpty(c.Path))
                    {
                        c.Path = txtpath.Text.Trim();
                    }
                    else
                    {
                        c.Path = default_image;
                    }
                    Logger.Log(LogLevel.Info, "Contact saved : " + c.FirstName, this.GetType().Name, MethodBase.GetCurrentMethod().Name,  147);
                    // The id picks add or update. If the view model returns false, the window
                    // stays open with the entries intact and an error message is shown. On
                    // success, both main-window lists are reloaded before closing.
                    if (id == 0 && ContactViewModel.AddContact(c))
                    {
                        (Application.Current.MainWindow as MainWindow).ucCallLogs.SetCallLogList();
                        (Application.Current.MainWindow as MainWindow).ucContacts.setList();
                        Close();
                    }
                    else if (id > 0 && ContactViewModel.UpdateContact(c))
                    {
                        (Application.Current.MainWindow as MainWindow).ucCallLogs.SetCallLogList();
                        (Application.Current.MainWindow as MainWindow).ucContacts.setList();
                        Close();
                    }
                    else
                    {
                        // Reached when AddContact or UpdateContact returns false; the window stays
                        // open with the entries intact.
                        MessageBox.Show("Contact can't be saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during validation, building or saving ends here with the same
                // message as a failed save, and the window stays open.
                Logger.LogException("SAVE CONTACT", ex);
                MessageBox.Show("Contact can't be saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // && short-circuits, so DeleteContact runs only after Yes. If it returns false, the
            // window stays open with no message. Unlike save, only the contacts list is reloaded
            // here.
            if (MessageBox.Show("Are you sure you want to delete this contact?", "Delete Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes && ContactViewModel.DeleteContact(id))
            {
                Logger.Log(LogLevel.Info, "Contact deleted.", this.GetType().Name, MethodBase.GetCurrentMethod().Name, 179);
                (Application.Current.MainWindow as MainWindow).ucContacts.setList();
                Close();
            }
        }

        /// <summary>
        /// Copies the picked image into BizRTC.IMAGE_FILE_PATH, so the contact points at its own
        /// copy rather than the user's original file.
        /// </summary>
        private void Image_contact_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                var dlg1 = new OpenFileDialog();
                // Only jpg and png are offered, and single selection keeps FileName to one file.
                dlg1.Filter = "All File(*.jpg;*.png)|*.jpg;*.png";
                dlg1.Multiselect = false;
                Logger.Log(LogLevel.Debug, "Contact Path1 :", "", MethodBase.GetCurrentMethod().Name, 198);
                Nullable<bool> result = dlg1.ShowDialog();
                if (result == true)
                {

                    string filename = null;
                    Logger.Log(LogLevel.Debug, "Contact Path2 :", "", MethodBase.GetCurrentMethod().Name, 203);
                    string IMAGE_FILE_PATH = BizRTC.IMAGE_FILE_PATH;
                     // The folder is created on first use so File.Copy has a target directory.
                     if (!Directory.Exists(IMAGE_FILE_PATH))
                            {
                                Directory.CreateDirectory(IMAGE_FILE_PATH);
                            }
                    string nameWithoutExtension = Path.GetFileNameWithoutExtension(dlg1.FileName);
                    // Plain string concatenation; no separator is inserted between the folder
                    // string and the file name.
                    string path = (IMAGE_FILE_PATH + dlg1.SafeFileName);
                    string sfilename = dlg1.SafeFileName;
                    string directory = Path.GetDirectoryName(path);
                    string extension = Path.GetExtension(dlg1.FileName);
                    // A file with the same name already exists, so a random number goes before the
                    // extension. For example, photo.jpg with 1234567 becomes photo1234567.jpg in
                    // the same directory, and File.Copy, which does not overwrite, avoids the
                    // existing file.
                    if (File.Exists(IMAGE_FILE_PATH + sfilename))
                    {
                        var random = new Random();
                        filename = Path.Combine(directory, nameWithoutExtension + random.Next() + extension);
                        // txtpath is set before the copy, so it already holds the new name if
                        // File.Copy then throws.
                        txtpath.Text = filename;
                        File.Copy(dlg1.FileName, filename);
                        Imagecontact.Source = new BitmapImage(new Uri(filename));
                    }
                    else
                    {
                        // Folder + name + extension is the same string as path, so txtpath matches
                        // the copied file that save will store.
                        txtpath.Text = path;
                        File.Copy(dlg1.FileName,IMAGE_FILE_PATH+ nameWithoutExtension + extension);

                        Imagecontact.Source = new BitmapImage(new Uri(IMAGE_FILE_PATH + nameWithoutExtension + extension));
                    }

                }
                dlg1.RestoreDirectory = true;
            }
            catch (Exception ex)
            {
                // Dialog, folder and copy failures are only logged; the user sees no message.
                Logger.LogException("CONTACT Image", ex, MethodInfo.GetCurrentMethod().Name, 245);
            }

        }
    }

}
