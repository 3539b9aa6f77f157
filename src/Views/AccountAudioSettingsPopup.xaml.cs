using ZENROVIK.Helpers;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for AccountAudioSettingsPopup.xaml. Picks the ringing, output and input
    /// devices for an account that AccountWindow is still building; nothing is written to the
    /// database here. Save hands the names to the owning AccountWindow, which stores them with the
    /// account when that window is saved.
    /// </summary>
    public partial class AccountAudioSettingsPopup : Window
    {
        public AccountAudioSettingsPopup()
        {
            InitializeComponent();
            // The owner is assigned after the constructor, so its current choices are read once
            // the window is loaded.
            Loaded += AccountAudioSettingsPopup_Loaded;
            // The engine answers with events 1032 (ringing and output devices) and 1033 (input
            // devices), which refill the GlobalVariables device lists. The answers arrive
            // asynchronously, so each drop-down reads the lists again when it opens.
            Utils.SendEventToWrapper(BizRTC.AUDIO_OUTPUT_DEVICE);
            Utils.SendEventToWrapper(BizRTC.AUDIO_INPUT_DEVICE);
        }

        private void AccountAudioSettingsPopup_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                AccountWindow accountWindow = Owner as AccountWindow;
                SetDeviceList(cmbRingingDevice, GlobalVariables.Ringing_deviceList, accountWindow.ringingDevice);
                SetDeviceList(OutputAudioDevice, GlobalVariables.Output_deviceList, accountWindow.Output_audioDevice);
                SetDeviceList(InputAudioDevice, GlobalVariables.Input_deviceList, accountWindow.Input_audioDevice);
            }
            catch (Exception ex)
            {
                Logger.LogException("ACCOUNT AUDIO SETTINGS LOAD", ex);
            }
        }

        /// <summary>
        /// Fills a device combo box as AudioSettingPopup does: the engine's entry 0 (the wave
        /// mapper) is shown as "Default", followed by every other named device.
        /// </summary>
        private void SetDeviceList(ComboBox comboBox, string[] deviceList, string selectedDevice)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add("Default");
            for (int i = 1; i < deviceList.Length; i++)
            {
                if (deviceList[i] != null)
                {
                    comboBox.Items.Add(deviceList[i]);
                }
            }
            if (selectedDevice == null || selectedDevice == "")
            {
                selectedDevice = "Default";
            }
            comboBox.SelectedItem = selectedDevice;
        }

        private void cmbRingingDevice_DropDownOpened(object sender, EventArgs e)
        {
            SetDeviceList(cmbRingingDevice, GlobalVariables.Ringing_deviceList, cmbRingingDevice.SelectedItem as string);
        }

        private void OutputAudioDevice_DropDownOpened(object sender, EventArgs e)
        {
            SetDeviceList(OutputAudioDevice, GlobalVariables.Output_deviceList, OutputAudioDevice.SelectedItem as string);
        }

        private void InputAudioDevice_DropDownOpened(object sender, EventArgs e)
        {
            SetDeviceList(InputAudioDevice, GlobalVariables.Input_deviceList, InputAudioDevice.SelectedItem as string);
        }

        /// <summary>
        /// Hands the chosen devices to the owning AccountWindow. "Default" stands for the wave
        /// mapper, as AccountWindow and AccountViewModel expect.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            AccountWindow accountWindow = Owner as AccountWindow;
            accountWindow.ringingDevice = (cmbRingingDevice.SelectedItem as string) ?? "Default";
            accountWindow.Output_audioDevice = (OutputAudioDevice.SelectedItem as string) ?? "Default";
            accountWindow.Input_audioDevice = (InputAudioDevice.SelectedItem as string) ?? "Default";
            Logger.Log(LogLevel.Info, "Account audio devices chosen. Ringing: " + accountWindow.ringingDevice + " Output: " + accountWindow.Output_audioDevice + " Input: " + accountWindow.Input_audioDevice, this.GetType().Name);
            Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
