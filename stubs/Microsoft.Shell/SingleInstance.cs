// Stand-in for Microsoft.Shell.SingleInstance (the single-instance helper for WPF applications); own small
// code written from App.xaml.cs, not the original. A named mutex per user marks the first instance; a later
// instance hands its command line to the first one through a named pipe and ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Windows;

namespace Microsoft.Shell
{
    public interface ISingleInstanceApp
    {
        bool SignalExternalCommandLineArgs(IList<string> args);
    }

    public static class SingleInstance<TApplication>
        where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;
        private static string pipeName;
        private static NamedPipeServerStream pipeServer;
        private static volatile bool listening;

        /// <summary>
        /// Returns true to the first instance of the user and starts listening for later ones. A later
        /// instance sends its whole command line to the first one and gets false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            string name = (uniqueName + "_" + Environment.UserDomainName + "_" + Environment.UserName).Replace('\\', '_');
            pipeName = name;

            bool firstInstance;
            singleInstanceMutex = new Mutex(true, name, out firstInstance);
            if (firstInstance)
            {
                listening = true;
                Thread listener = new Thread(Listen);
                listener.IsBackground = true;
                listener.Start();
            }
            else
            {
                SendToFirstInstance(Environment.GetCommandLineArgs());
            }
            return firstInstance;
        }

        /// <summary>
        /// Stops listening and releases the mutex.
        /// </summary>
        public static void Cleanup()
        {
            listening = false;
            NamedPipeServerStream server = pipeServer;
            if (server != null)
            {
                server.Dispose();
            }
            if (singleInstanceMutex != null)
            {
                singleInstanceMutex.ReleaseMutex();
                singleInstanceMutex.Close();
                singleInstanceMutex = null;
            }
        }

        private static void SendToFirstInstance(string[] args)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                {
                    client.Connect(5000);
                    BinaryWriter writer = new BinaryWriter(client, Encoding.UTF8);
                    writer.Write(args.Length);
                    foreach (string arg in args)
                    {
                        writer.Write(arg);
                    }
                    writer.Flush();
                }
            }
            catch (Exception)
            {
                // The first instance did not answer; this instance ends all the same.
            }
        }

        private static void Listen()
        {
            while (listening)
            {
                NamedPipeServerStream server;
                try
                {
                    server = new NamedPipeServerStream(pipeName, PipeDirection.In, 1);
                }
                catch (Exception)
                {
                    // The pipe cannot be had; later instances then end unheard.
                    return;
                }
                pipeServer = server;
                List<string> args = null;
                try
                {
                    server.WaitForConnection();
                    BinaryReader reader = new BinaryReader(server, Encoding.UTF8);
                    int count = reader.ReadInt32();
                    args = new List<string>(count);
                    for (int i = 0; i < count; i++)
                    {
                        args.Add(reader.ReadString());
                    }
                }
                catch (Exception)
                {
                    // A broken connection is dropped; after Cleanup the loop ends.
                    args = null;
                }
                finally
                {
                    server.Dispose();
                }
                if (args != null)
                {
                    Deliver(args);
                }
            }
        }

        private static void Deliver(IList<string> args)
        {
            Application application = Application.Current;
            if (application == null)
            {
                return;
            }
            application.Dispatcher.BeginInvoke(new Action(() => ((TApplication)application).SignalExternalCommandLineArgs(args)));
        }
    }
}
