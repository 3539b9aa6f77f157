using System.Linq;
using System.Net;
using System.Net.Sockets;
using bizRTCWrapper;
using Xunit;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// J21: on start the listener reports Ethernet (flagged as the current network), Wi-Fi and
        /// cell data to the engine, each with an IPv4 address or 0.0.0.0 when that interface has
        /// none. (Under Mono every address is 0.0.0.0: Mono does not implement
        /// DuplicateAddressDetectionState, and GetLocalIPv4 catches that.)
        /// </summary>
        [Fact]
        public void InitializeNetwrokListener_ReportsEachNetworkToEngine()
        {
            EngineLog.Entries.Clear();
            var listener = new NetworkListener();

            listener.InitializeNetwrokListener();
            listener.DeinitializeNetworkListener();

            var updates = EngineLog.Entries.Where(e => e.Member == "UpdateNetwork").ToList();
            Assert.Equal(new[] { BizRTC.NETWORK_TYPE_ETHERNET, BizRTC.NETWORK_TYPE_WIFI, BizRTC.NETWORK_TYPE_CELL_DATA }, updates.Select(u => u.NetworkType));
            Assert.Equal(new[] { true, false, false }, updates.Select(u => u.Flag));
            Assert.All(updates, u => Assert.Equal(AddressFamily.InterNetwork, IPAddress.Parse(u.IpAddress).AddressFamily));
        }
    }
}
