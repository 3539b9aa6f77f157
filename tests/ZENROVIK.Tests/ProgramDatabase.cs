using System.IO;
using ZENROVIK.Helpers;

namespace ZENROVIK.Tests
{
    /// <summary>
    /// The program's database, made once by the program's own start-up code (J4).
    /// </summary>
    public static class ProgramDatabase
    {
        private static bool ready;

        public static void Ensure()
        {
            if (!ready)
            {
                ready = Utils.InitilizeBasicCofiguration();
            }
        }
    }
}
