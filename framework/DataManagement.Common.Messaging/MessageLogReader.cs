using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace DataManagement.Common.Messaging
{
    /// <summary>
    /// Reads a messages file (".msgs": the serialized messages one after another); every message
    /// read is marked as coming from that file.
    /// </summary>
    public class MessageLogReader
    {
        private readonly string m_file;

        public MessageLogReader(string file)
        {
            m_file = file;
        }

        /// <summary>Whatever the caller wants to reach from the per-message callback.</summary>
        public object Context { get; set; }

        /// <summary>The messages read so far.</summary>
        public int ProcessedMessagesCnt { get; private set; }

        /// <summary>Reads the messages in order, handing each to the callback, until the file ends or the callback returns false.</summary>
        public void ReadMessages(Func<MessageLogReader, MessageBase, bool> perMessage)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (FileStream stream = new FileStream(m_file, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                while (stream.Position < stream.Length)
                {
                    MessageBase message = formatter.Deserialize(stream) as MessageBase;
                    if (message == null)
                        throw new SerializationException("Not a messages file: " + m_file);
                    if (message.Process != null)
                        message.Process.ViewContext.FromFileName = m_file;
                    ProcessedMessagesCnt++;
                    if (!perMessage(this, message))
                        return;
                }
            }
        }
    }
}
