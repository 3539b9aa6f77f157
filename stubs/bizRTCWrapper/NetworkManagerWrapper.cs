// Stand-in for the vendor's native SIP and media engine (bizRTCWrapper); not the real engine.
// Network updates go to the one process-wide core (EngineLog).
using System;
using System.Linq;

namespace bizRTCWrapper
{
    public class NetworkManagerWrapper
    {
        public NetworkManagerWrapper()
        {
        }

        public void UpdateNetwork(int networkType, string ipAddress, bool flag, string subnetMask)
        {
            EngineLog.Add(new EngineLogEntry
            {
                Member = "UpdateNetwork",
                NetworkType = networkType,
                IpAddress = ipAddress,
                Flag = flag
            });
        }

        /// <summary>
        /// A random locally administered unicast address, e.g. "0A:1B:2C:3D:4E:5F".
        /// </summary>
        public string generateMacAddress()
        {
            byte[] bytes = Guid.NewGuid().ToByteArray().Take(6).ToArray();
            bytes[0] = (byte)((bytes[0] & 0xFC) | 0x02);
            return string.Join(":", bytes.Select(b => b.ToString("X2")));
        }
    }
}
