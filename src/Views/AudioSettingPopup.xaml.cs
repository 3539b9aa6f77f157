/*
 * Shows and saves one account's ringing, output and input audio devices through three combo boxes.
 * The constructor seeds each box with "Default", selects the account's saved device and copies it
 * to GlobalVariables. Each box's Loaded handler later rebuilds its items from a device list held
 * in GlobalVariables and keeps the current choice. Saving is refused while App.GUILines has
 * entries. Otherwise it writes the three choices to the account, and only after a successful
 * update copies them to GlobalVariables and, for the active account, to App.currentActiveAccount.
 */
using ZENROVIK.Helpers;
using ZENROVIK.Models;
using ZENROVIK.ViewModels;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for AudioSettingPopup.xaml
    /// </summary>
    public partial class AudioSettingPopup : Window
    {
        /// <summary>
        /// Nullable id given to the constructor. Both the constructor and btnSave_Click look the
        /// account up by it, so the save works on a freshly read account rather than the instance
        /// loaded here.
        /// </summary>
        private int? accountId;

        public AudioSettingPopup(int? AccountId)
        {
            InitializeComponent();
            // Must run before the saved devices are applied, because it puts "Default" at index 0
            // of every box and the selection code below relies on that.
            setOutDeviceList();
            accountId = AccountId;
            // The properties below are read without a null check, so the id has to resolve to an
            // account.
            Account account = AccountViewModel.GetAccountById(accountId);
            // Five values count as no chosen device. "Wave mapper" is the name
            // setCurrentActiveAccount writes for "Default", so it maps back to "Default" here.
            if (account.RINGING_DEVICE == null || account.RINGING_DEVICE == "" || account.RINGING_DEVICE == "Default" || account.RINGING_DEVICE == string.Empty || account.RINGING_DEVICE == "Wave mapper")
            {
                cmbRingingDevice.SelectedItem = "Default";
                GlobalVariables.RDevice = "Default";

            }
            else
            {
                // The saved name is added even when it is not among the listed devices, so it can
                // still be shown and kept. Example: a saved "Headset" gives items ["Default",
                // "Headset"], and the loop matches at index 1 and selects it.
                cmbRingingDevice.Items.Add(account.RINGING_DEVICE);
                for (int i = 0; i < cmbRingingDevice.Items.Count; i++)
                {
                    if (account.RINGING_DEVICE == cmbRingingDevice.Items[i].ToString())
                    {
                        cmbRingingDevice.SelectedIndex = i;
                    }
                }
                // The global copy is set when the window opens, before any save, so it follows the
                // stored account value.
                GlobalVariables.RDevice = account.RINGING_DEVICE;

            }

            // The output box, and then the input box, follow the same steps as the ringing box and
            // set ODevice and IDevice instead.
            if (account.AudioDevice == null || account.AudioDevice == "" || account.AudioDevice == "Default" || account.AudioDevice == string.Empty || account.AudioDevice == "Wave mapper")
            {
                OutputAudioDevice.SelectedItem = "Default";
                GlobalVariables.ODevice = "Default";

            }
            else
            {
                OutputAudioDevice.Items.Add(account.AudioDevice);
                for (int i = 0; i < OutputAudioDevice.Items.Count; i++)
                {
                    if (account.AudioDevice == OutputAudioDevice.Items[i].ToString())
                    {
                        OutputAudioDevice.SelectedIndex = i;
                    }
                }
                GlobalVariables.ODevice = account.AudioDevice;

            }

            if (account.InputAudioDevice == null || account.InputAudioDevice == "" || account.InputAudioDevice == "Default" || account.InputAudioDevice == string.Empty || account.InputAudioDevice == "Wave mapper")
            {
                InputAudioDevice.SelectedItem = "Default";
                GlobalVariables.IDevice = "Default";

            }
            else
            {
                InputAudioDevice.Items.Add(account.InputAudioDevice);
                for (int i = 0; i < InputAudioDevice.Items.Count; i++)
                {
                    if (account.InputAudioDevice == InputAudioDevice.Items[i].ToString())
                    {
                        InputAudioDevice.SelectedIndex = i;
                    }
                }
                GlobalVariables.IDevice = account.InputAudioDevice;

            }
        }

        /// <summary>
        /// Gives each of the three boxes a single selected "Default" item; the Loaded handlers
        /// later clear and replace these items. An exception is logged and swallowed, so the
        /// constructor goes on.
        /// </summary>
        public void setOutDeviceList()
        {
            try
            {
                cmbRingingDevice.Items.Add("Default");
                cmbRingingDevice.SelectedIndex = 0;

                OutputAudioDevice.Items.Add("Default");
                OutputAudioDevice.SelectedIndex = 0;
                InputAudioDevice.Items.Add("Default");
                InputAudioDevice.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Logger.LogException("Exception", ex, "setOutDeviceList");
            }
        }

        /// <summary>
        /// Rebuilds the ringing box from GlobalVariables.Ringing_deviceList. Slot 0 of that shared
        /// array is overwritten with "Default", and later null slots are skipped, so item positions
        /// can be lower than array indexes. Example: ["x", "Speaker A", null, "Headset"] gives
        /// items ["Default", "Speaker A", "Headset"].
        /// </summary>
        private void cmbRingingDevice_Loaded(object sender, EventArgs e)
        {
            // Captured before Clear drops the selection, so the same name can be selected again
            // after the rebuild.
            string selectedDevice = cmbRingingDevice.SelectedItem as string;
            cmbRingingDevice.IsEnabled = true;
            cmbRingingDevice.Items.Clear();

            for (int i = 0; i < GlobalVariables.Ringing_deviceList.Length; i++)
            {
                if (i == 0)
                {
                    GlobalVariables.Ringing_deviceList[i] = "Default";
                    cmbRingingDevice.Items.Add(GlobalVariables.Ringing_deviceList[i]);
                    // lastListedDevices is shared by all three Loaded handlers and written at the
                    // array index, so the handler that runs last leaves its names in the slots it
                    // writes. It must be at least as long as each device list.
                    GlobalVariables.lastListedDevices[i] = GlobalVariables.Ringing_deviceList[i];
                }
                else
                {
                    if (GlobalVariables.Ringing_deviceList[i] != null)
                    {
                        cmbRingingDevice.Items.Add(GlobalVariables.Ringing_deviceList[i]);
                        GlobalVariables.lastListedDevices[i] = GlobalVariables.Ringing_deviceList[i];
                    }
                }
            }
            // The device chosen before the list is rebuilt stays chosen; one the engine does not
            // list is kept, as the constructor keeps the saved one.
            if (selectedDevice != null && !cmbRingingDevice.Items.Contains(selectedDevice))
                cmbRingingDevice.Items.Add(selectedDevice);
            cmbRingingDevice.SelectedItem = selectedDevice ?? "Default";
        }

        /// <summary>
        /// Left empty; the choices are read only when Save is clicked.
        /// </summary>
        private void cmbRingingDevice_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Sends BizRTC.AUDIO_OUTPUT_DEVICE and shows the confirmation right away. It then selects
        /// index 0, which is "Default" once setOutDeviceList or the Loaded handler has filled the
        /// box; the items themselves are not rebuilt here.
        /// </summary>
        private void refreshList_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Utils.SendEventToWrapper(BizRTC.AUDIO_OUTPUT_DEVICE);
            MessageBox.Show("Device list updated sucessfully", "Confirmation", MessageBoxButton.OK);
            cmbRingingDevice.SelectedIndex = 0;
            cmbRingingDevice.IsEnabled = true;

        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // With any entry in App.GUILines, nothing is read or written and the window stays
            // open.
            if (App.GUILines.Count > 0)
            {
                MessageBox.Show("Can not change account setting while in call", "Alert", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                Account account = AccountViewModel.GetAccountById(accountId);

                // Answering No leaves the account and the globals untouched and keeps the window
                // open.
                if (MessageBox.Show("Are you sure you want to save settings?", "Confirmation", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // An empty value or a shown item of "Default" is stored as "Default". If
                    // nothing is selected, SelectedValue is null and ToString throws, and the
                    // catch then reports the save as failed.
                    if (cmbRingingDevice.SelectedValue.ToString() == null || cmbRingingDevice.SelectedValue.ToString() == "" || cmbRingingDevice.SelectionBoxItem.ToString() == "Default")
                        account.RINGING_DEVICE = "Default";
                    else
                        account.RINGING_DEVICE = cmbRingingDevice.SelectedValue.ToString();

                    if (OutputAudioDevice.SelectedValue.ToString() == null || OutputAudioDevice.SelectedValue.ToString() == "" || OutputAudioDevice.SelectionBoxItem.ToString() == "Default")
                        account.AudioDevice = "Default";
                    else
                        account.AudioDevice = OutputAudioDevice.SelectedValue.ToString();

                    if (InputAudioDevice.SelectedValue.ToString() == null || InputAudioDevice.SelectedValue.ToString() == "" || InputAudioDevice.SelectionBoxItem.ToString() == "Default")
                        account.InputAudioDevice = "Default";
                    else
                        account.InputAudioDevice = InputAudioDevice.SelectedValue.ToString();
                    Console.WriteLine("ringing device fromt audio setting" + account.RINGING_DEVICE);
                    // The account object is changed before the update. If UpdateAccount returns
                    // false, the globals are not touched and the window stays open.
                    bool updated = AccountViewModel.UpdateAccount(account);
                    Console.WriteLine("ringing device after update account in audio setting" + account.RINGING_DEVICE);

                    if (updated)
                    {
                        Logger.Log(LogLevel.Info, "Profile Settings saved.", this.GetType().Name, MethodBase.GetCurrentMethod().Name);
                        GlobalVariables.ODevice = account.AudioDevice;
                        GlobalVariables.IDevice = account.InputAudioDevice;
                        GlobalVariables.RDevice = account.RINGING_DEVICE;
                        // Turns the box position into a position after the "Default" entry: index
                        // 0 gives -1, and any other index has one subtracted. Example: the third
                        // item, index 2, gives 1.
                        GlobalVariables.RingDeviceIndex = cmbRingingDevice.SelectedIndex == 0 ? -1 : cmbRingingDevice.SelectedIndex - 1;
                        MessageBox.Show("FENDEVEX Settings Saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Information);
                        // Only the active account has its live settings and ring index pushed
                        // further; an inactive account is only stored.
                        if (account.IsAccountActive)
                        {
                            setCurrentActiveAccount(account);
                            Logger.Log(LogLevel.Info, " AccountViewModel.UpdateRingDeviceIndex::" + GlobalVariables.RingDeviceIndex, "", MethodBase.GetCurrentMethod().Name);
                            AccountViewModel.UpdateRingDeviceIndex(GlobalVariables.RingDeviceIndex);
                        }
                        // Closes only on success, so after a failed update or an exception the
                        // user can try again.
                        Close();
                    }
                    else
                    {
                        MessageBox.Show("Configurations Can't be Saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException("SAVE AUDIO SETTINGS", ex);
                MessageBox.Show("Configurations Can't be Saved!", GlobalVariables.APPLICATION_NAME, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies the three stored names onto App.currentActiveAccount, with the ringing device
        /// going to mAudioDevice. Exactly "Default" becomes "Wave mapper" and any other name passes
        /// through unchanged; btnSave_Click stores that exact value for every default case.
        /// </summary>
        public void setCurrentActiveAccount(Account account)
        {
            Console.WriteLine("setCurrentActiveAccount ringing device" + account.RINGING_DEVICE);
            if (account.RINGING_DEVICE == "Default")
            {
                App.currentActiveAccount.mAudioDevice = "Wave mapper";
            }
            else
            {
                App.currentActiveAccount.mAudioDevice = account.RINGING_DEVICE;
            }

            if (account.AudioDevice == "Default")
            {
                App.currentActiveAccount.mOutputAudioDevice = "Wave mapper";
            }
            else
            {
                App.currentActiveAccount.mOutputAudioDevice = account.AudioDevice;
            }

            if (account.InputAudioDevice == "Default")
            {
                App.currentActiveAccount.mInputAudioDevice = "Wave mapper";
            }
            else
            {
                App.currentActiveAccount.mInputAudioDevice = account.InputAudioDevice;
            }
            Logger.Log(LogLevel.Debug, "Audio Device Name:" + App.currentActiveAccount.mAudioDevice, "", MethodBase.GetCurrentMethod().Name);

        }

        /// <summary>
        /// Same rebuild as the ringing box but from GlobalVariables.Output_deviceList. It also
        /// overwrites slot 0 of that array and writes into the shared lastListedDevices.
        /// </summary>
        private void OutputAudioDevice_Loaded(object sender, EventArgs e)
        {
            string selectedDevice = OutputAudioDevice.SelectedItem as string;
            OutputAudioDevice.IsEnabled = true;
            OutputAudioDevice.Items.Clear();

            for (int i = 0; i < GlobalVariables.Output_deviceList.Length; i++)
            {
                if (i == 0)
                {
                    GlobalVariables.Output_deviceList[i] = "Default";
                    OutputAudioDevice.Items.Add(GlobalVariables.Output_deviceList[i]);
                    GlobalVariables.lastListedDevices[i] = GlobalVariables.Output_deviceList[i];
                }
                else
                {
                    if (GlobalVariables.Output_deviceList[i] != null)
                    {
                        OutputAudioDevice.Items.Add(GlobalVariables.Output_deviceList[i]);
                        GlobalVariables.lastListedDevices[i] = GlobalVariables.Output_deviceList[i];
                    }
                }
            }
            // The device chosen before the list is rebuilt stays chosen; one the engine does not
            // list is kept, as the constructor keeps the saved one.
            if (selectedDevice != null && !OutputAudioDevice.Items.Contains(selectedDevice))
                OutputAudioDevice.Items.Add(selectedDevice);
            OutputAudioDevice.SelectedItem = selectedDevice ?? "Default";
        }

        private void OutputAudioDevice_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Sends BizRTC.AUDIO_OUTPUT_DEVICE and resets the output box to index 0 without rebuilding
        /// its items.
        /// </summary>
        private void refreshOutputAudioList_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Utils.SendEventToWrapper(BizRTC.AUDIO_OUTPUT_DEVICE);
            MessageBox.Show("Output Audio Device list updated sucessfully", "Confirmation", MessageBoxButton.OK);
            OutputAudioDevice.SelectedIndex = 0;
            OutputAudioDevice.IsEnabled = true;
        }

        /// <summary>
        /// Input counterpart: sends BizRTC.AUDIO_INPUT_DEVICE and resets the input box to index 0.
        /// </summary>
        private void refreshInputAudioList_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Utils.SendEventToWrapper(BizRTC.AUDIO_INPUT_DEVICE);
            MessageBox.Show("Input Audio Device list updated sucessfully", "Confirmation", MessageBoxButton.OK);
            InputAudioDevice.SelectedIndex = 0;
            InputAudioDevice.IsEnabled = true;
        }

        /// <summary>
        /// Rebuilds the input box from GlobalVariables.Input_deviceList by the same steps as the
        /// other two Loaded handlers.
        /// </summary>
        private void InputAudioDevice_Loaded(object sender, EventArgs e)
        {
            string selectedDevice = InputAudioDevice.SelectedItem as string;
            InputAudioDevice.IsEnabled = true;
            InputAudioDevice.Items.Clear();

            for (int i = 0; i < GlobalVariables.Input_deviceList.Length; i++)
            {
                if (i == 0)
                {
                    GlobalVariables.Input_deviceList[i] = "Default";
                    InputAudioDevice.Items.Add(GlobalVariables.Input_deviceList[i]);
                    GlobalVariables.lastListedDevices[i] = GlobalVariables.Input_deviceList[i];
                }
                else
                {
                    if (GlobalVariables.Input_deviceList[i] != null)
                    {
                        InputAudioDevice.Items.Add(GlobalVariables.Input_deviceList[i]);
                        GlobalVariables.lastListedDevices[i] = GlobalVariables.Input_deviceList[i];
                    }
                }
            }
            // The device chosen before the list is rebuilt stays chosen; one the engine does not
            // list is kept, as the constructor keeps the saved one.
            if (selectedDevice != null && !InputAudioDevice.Items.Contains(selectedDevice))
                InputAudioDevice.Items.Add(selectedDevice);
            InputAudioDevice.SelectedItem = selectedDevice ?? "Default";
        }

        private void InputAudioDevice_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
        }

        public int SelectedIndex { get; internal set; }
    }
}
