/*
 * Tracks the machine's IPv4 address on Ethernet, Wi-Fi and mobile broadband and reports it to a
 * NetworkManagerWrapper. InitializeNetwrokListener subscribes to the system network-change events
 * and pushes all three current addresses once. After that, every address or availability change
 * runs UpdateIPAddress, which reads the interfaces in the order Ethernet, Wi-Fi, cell data and
 * moves on only while the previous one has no address. GetLocalIPv4 is where addresses are read,
 * and it also overwrites the shared subnetMask_, so each UpdateNetwork call passes the mask from
 * the lookup just before it.
 */
using bizRTCWrapper;
using System;
using System.Net.NetworkInformation;

namespace ZENROVIK.Helpers
{
    public class NetworkListener
    {
        public void InitializeNetwrokListener()
        {
            NetworkChange.NetworkAddressChanged += new NetworkAddressChangedEventHandler(NetworkAddressChangedCallBack);
            NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkAvailabilityChangedCallBack);

            string ipAddress_ = "";

            // Each GetLocalIPv4 call resets subnetMask_, so the mask sent with each UpdateNetwork
            // here belongs to the lookup on the line above it.
            ipAddress_ = GetLocalIPv4(NetworkInterfaceType.Ethernet);
            ethernetIPAddress_ = ipAddress_;
            // Only this initial Ethernet report passes true as the third argument; Wi-Fi and cell
            // data pass false.
            networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_ETHERNET, ethernetIPAddress_, true, subnetMask_);

            ipAddress_ = GetLocalIPv4(NetworkInterfaceType.Wireless80211);
            wifiIPAddress_ = ipAddress_;
            networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_WIFI, wifiIPAddress_, false, subnetMask_);

            string ipAddress_wwanpp2 = GetLocalIPv4(NetworkInterfaceType.Wwanpp2);
            string ipAddress_wwanpp = GetLocalIPv4(NetworkInterfaceType.Wwanpp);

            // Wwanpp wins when it has an address; otherwise Wwanpp2's result is used, even if that
            // is IP_ADDRESS_ZERO too. Example: Wwanpp gives IP_ADDRESS_ZERO and Wwanpp2 gives an
            // address, so Wwanpp2's address is stored and reported.
            if (String.Compare(ipAddress_wwanpp, BizRTC.IP_ADDRESS_ZERO) != 0)
            {
                //The ipaddress is valid. Use it
                ipAddress_ = ipAddress_wwanpp;
            }
            else
            {
                ipAddress_ = ipAddress_wwanpp2;
            }

            cellDataIPAddress_ = ipAddress_;
            networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_CELL_DATA, cellDataIPAddress_, false, subnetMask_);
        }

        public void DeinitializeNetworkListener()
        {
            // A new delegate for the same instance and method compares equal to the one added
            // earlier, so this removes the original subscriptions.
            NetworkChange.NetworkAddressChanged -= new NetworkAddressChangedEventHandler(NetworkAddressChangedCallBack);
            NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(NetworkAvailabilityChangedCallBack);
        }

        void NetworkAddressChangedCallBack(object sender, EventArgs eventArgs)
        {
            UpdateIPAddress();
        }

        void NetworkAvailabilityChangedCallBack(object sender, NetworkAvailabilityEventArgs networkAvailabilityEventArgs)
        {
            UpdateIPAddress();
        }

        /// <summary>
        /// Reports an interface only when its reading differs from the stored one, and moves to the
        /// next interface only while the current one reads IP_ADDRESS_ZERO. When Ethernet has an
        /// address, Wi-Fi and cell data are not read, and their stored values stay as they were.
        /// </summary>
        void UpdateIPAddress()
        {
            string ipAddress_ = String.Empty;
            // Both change events can run this at once on pool threads; the lock keeps each run's
            // addresses and subnet mask together.
            lock (updateLock_)
            try
            {
                ipAddress_ = GetLocalIPv4(NetworkInterfaceType.Ethernet);
                // Compares with the stored value so an unchanged Ethernet address is not sent
                // again.
                if (!ipAddress_.Equals(ethernetIPAddress_))
                {
                    ethernetIPAddress_ = ipAddress_;
                    // Both branches send the same call, so a drop to IP_ADDRESS_ZERO is reported
                    // just like a new address.
                    if (String.Compare(ethernetIPAddress_, BizRTC.IP_ADDRESS_ZERO) != 0)
                    {
                        networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_ETHERNET, ethernetIPAddress_, false, subnetMask_);
                    }
                    else
                    {
                        networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_ETHERNET, ethernetIPAddress_, false, subnetMask_);
                    }
                }

                // Tests the fresh reading, not whether it changed, so Wi-Fi is checked on every
                // event while Ethernet has no address.
                if (String.Compare(ipAddress_, BizRTC.IP_ADDRESS_ZERO) == 0)
                {
                    //The Ethernet interface does not repond. Check the Wifi Interface
                    ipAddress_ = GetLocalIPv4(NetworkInterfaceType.Wireless80211);
                    if (!ipAddress_.Equals(wifiIPAddress_))
                    {
                        wifiIPAddress_ = ipAddress_;
                        if (String.Compare(wifiIPAddress_, BizRTC.IP_ADDRESS_ZERO) != 0)
                        {
                            networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_WIFI, wifiIPAddress_, false, subnetMask_);
                        }
                        else
                        {
                            networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_WIFI, wifiIPAddress_, false, subnetMask_);
                        }
                    }

                    if (String.Compare(ipAddress_, BizRTC.IP_ADDRESS_ZERO) == 0)
                    {
                        //Check the Cell Data
                        string ipAddress_wwanpp2 = GetLocalIPv4(NetworkInterfaceType.Wwanpp2);
                        string ipAddress_wwanpp = GetLocalIPv4(NetworkInterfaceType.Wwanpp);

                        if (String.Compare(ipAddress_wwanpp, BizRTC.IP_ADDRESS_ZERO) != 0)
                        {
                            //The ipaddress is valid. Use it
                            ipAddress_ = ipAddress_wwanpp;
                        }
                        else
                        {
                            ipAddress_ = ipAddress_wwanpp2;
                        }

                        // Unlike Ethernet and Wi-Fi, an unchanged cell address is still acted on:
                        // the else branch below resends it with the flag true when it is not zero.
                        if (!ipAddress_.Equals(cellDataIPAddress_))
                        {
                            cellDataIPAddress_ = ipAddress_;
                            if (String.Compare(cellDataIPAddress_, BizRTC.IP_ADDRESS_ZERO) != 0)
                            {
                                networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_CELL_DATA, cellDataIPAddress_, false, subnetMask_);
                            }
                            else
                            {
                                networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_CELL_DATA, cellDataIPAddress_, false, subnetMask_);
                            }
                        }
                        else
                        {
                            cellDataIPAddress_ = ipAddress_;
                            if (String.Compare(cellDataIPAddress_, BizRTC.IP_ADDRESS_ZERO) != 0)
                            {
                                networkManager.UpdateNetwork(BizRTC.NETWORK_TYPE_CELL_DATA, cellDataIPAddress_, true, subnetMask_);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged; clearing ipAddress_ affects this local alone, and
                // stored fields keep whatever was assigned before the exception.
                Logger.LogException("UPDATE IP ADDRESS", ex);
                ipAddress_ = String.Empty;
            }
        }
        /// <summary>
        /// Scans every adapter of the given type that supports IPv4 and is Up, and returns the last
        /// unicast address that has no '%' scope suffix, is outside 169.254.x.x, and is in the
        /// Preferred duplicate-detection state. There is no address-family test, so an unscoped
        /// Preferred IPv6 address also qualifies. Returns IP_ADDRESS_ZERO when nothing matches.
        /// </summary>
        string GetLocalIPv4(NetworkInterfaceType networkInterfaceType)
        {
            string localIP = BizRTC.IP_ADDRESS_ZERO;
            // Reset at the start so that, after the call, subnetMask_ describes this call's result
            // and not an earlier interface's.
            subnetMask_ = BizRTC.IP_ADDRESS_ZERO;

            try
            {
                foreach (NetworkInterface netAdapter in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (netAdapter.NetworkInterfaceType == networkInterfaceType
                        && netAdapter.Supports(NetworkInterfaceComponent.IPv4) == true)
                    {
                        if (netAdapter.OperationalStatus == OperationalStatus.Up)
                        {
                            UnicastIPAddressInformationCollection collection = netAdapter.GetIPProperties().UnicastAddresses;
                            if (null != collection)
                            {
                                foreach (UnicastIPAddressInformation ipAddress in collection)
                                {
                                    string subnetMask = ipAddress.IPv4Mask.ToString();
                                    string ipAddressString_ = ipAddress.Address.ToString();
                                    if ((ipAddressString_.Contains("%") == false)
                                        && (ipAddressString_.StartsWith("169.254.") == false)
                                        && DuplicateAddressDetectionState.Preferred == ipAddress.DuplicateAddressDetectionState)
                                    {
                                        //Got the IPv4 address. Save it off.
                                        localIP = ipAddressString_;
                                        // A later match overwrites an earlier one, across adapters
                                        // too, so the last qualifying address and its mask win.
                                        subnetMask_ = subnetMask;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helpers.Logger.LogException("GET LOCAL IPV4", ex);
                // On any failure, both the address and the mask fall back to IP_ADDRESS_ZERO, the
                // same as finding nothing.
                localIP = BizRTC.IP_ADDRESS_ZERO;
                subnetMask_ = BizRTC.IP_ADDRESS_ZERO;
            }
            return localIP;
        }

        string wifiIPAddress_ = BizRTC.IP_ADDRESS_ZERO;
        string cellDataIPAddress_ = BizRTC.IP_ADDRESS_ZERO;
        string lteIPAddress_ = BizRTC.IP_ADDRESS_ZERO;
        string ethernetIPAddress_ = BizRTC.IP_ADDRESS_ZERO;
        string vpnIPAddress_ = BizRTC.IP_ADDRESS_ZERO;
        /// <summary>
        /// Starts at DEFAULT_SUBNET, but the first GetLocalIPv4 call replaces it.
        /// </summary>
        string subnetMask_ = BizRTC.DEFAULT_SUBNET;
        /// <summary>
        /// Guards UpdateIPAddress only; InitializeNetwrokListener and GetLocalIPv4 run without it.
        /// </summary>
        object updateLock_ = new object();

        NetworkManagerWrapper networkManager = new NetworkManagerWrapper();
    }
}
