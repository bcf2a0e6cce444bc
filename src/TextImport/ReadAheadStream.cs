using System;
using System.IO;

namespace CBMSIT.TextImport
{
    /// <summary>
    /// Reads a text stream one character at a time, with a look at the next character before it
    /// is read, and counts the characters read.
    /// </summary>
    public class ReadAheadStream : IDisposable
    {
        private StreamReader reader;

        /// <summary>
        /// The path of the file behind the stream, or "" for another kind of stream.
        /// </summary>
        public string Name = "";

        /// <summary>
        /// The offset of the next character to be read.
        /// </summary>
        public int Position = 0;

        public ReadAheadStream(Stream stream)
        {
            reader = new StreamReader(stream);
            FileStream file = stream as FileStream;
            if (file != null)
            {
                Name = file.Name;
            }
        }

        /// <summary>
        /// The next character, or -1 at the end, without reading it.
        /// </summary>
        public int Peek()
        {
            if (reader == null)
            {
                return -1;
            }
            return reader.Peek();
        }

        /// <summary>
        /// Reads the next character; -1 at the end, where the stream is closed.
        /// </summary>
        public int Read()
        {
            if (reader == null)
            {
                return -1;
            }
            int c = reader.Read();
            if (c == -1)
            {
                Dispose();
            }
            else
            {
                Position++;
            }
            return c;
        }

        /// <summary>
        /// Closes the stream; later reads give -1.
        /// </summary>
        public void Dispose()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }
        }
    }
}
