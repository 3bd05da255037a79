using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Receives messages in the viewer: listens on a TCP port (this machine only, or every
    /// interface) for senders that first give the communication key and then send serialized
    /// messages; every received or queued message is handed to OnMessage on one worker thread,
    /// in order.
    /// </summary>
    public class MessageReceptionService
    {
        /// <summary>Port the viewer listens on unless configured otherwise.</summary>
        public const int DefaultPort = 9000;

        public delegate void MessageEventHandler(object sender, MessageEventArgs e);

        public class MessageEventArgs : EventArgs
        {
            public MessageEventArgs(MessageBase messageObj)
            {
                MessageObj = messageObj;
            }

            public MessageBase MessageObj { get; private set; }
        }

        public event MessageEventHandler OnMessage;

        private readonly BlockingCollection<MessageBase> m_queue = new BlockingCollection<MessageBase>();
        private readonly TcpListener m_listener;
        private readonly string m_key;

        private MessageReceptionService(bool localOnly, int port, string key)
        {
            m_key = key;
            m_listener = new TcpListener(localOnly ? IPAddress.Loopback : IPAddress.Any, port);
            m_listener.Start();
            int boundPort = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            Uri_Local = "tcp://localhost:" + boundPort + "/";
            Uri_Remote = localOnly ? null : "tcp://" + Environment.MachineName + ":" + boundPort + "/";
            StartThread(Dispatch);
            StartThread(Listen);
        }

        public string Uri_Local { get; private set; }

        public string Uri_Remote { get; private set; }

        /// <summary>Starts listening; null, with the error in ex, when the port can't be had.</summary>
        public static MessageReceptionService CreateService(bool localOnly, int port, string key, out Exception ex)
        {
            ex = null;
            try
            {
                return new MessageReceptionService(localOnly, port, key);
            }
            catch (Exception e)
            {
                ex = e;
                return null;
            }
        }

        /// <summary>Hands a message to OnMessage as if it had been received.</summary>
        public void QueueMessage(MessageBase message)
        {
            m_queue.Add(message);
        }

        private static void StartThread(ThreadStart start)
        {
            new Thread(start) { IsBackground = true }.Start();
        }

        private void Dispatch()
        {
            foreach (MessageBase message in m_queue.GetConsumingEnumerable())
            {
                MessageEventHandler handler = OnMessage;
                if (handler != null)
                    handler(this, new MessageEventArgs(message));
            }
        }

        private void Listen()
        {
            while (true)
            {
                TcpClient client = m_listener.AcceptTcpClient();
                StartThread(() => Receive(client));
            }
        }

        /// <summary>Reads the key, then messages until the sender closes; a wrong key closes the connection.</summary>
        private void Receive(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                try
                {
                    if (!string.Equals(formatter.Deserialize(stream) as string, m_key, StringComparison.Ordinal))
                        return;
                    while (true)
                    {
                        MessageBase message = formatter.Deserialize(stream) as MessageBase;
                        if (message != null)
                            QueueMessage(message);
                    }
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    // the sender closed the connection
                }
                catch (System.IO.IOException)
                {
                }
            }
        }
    }
}
