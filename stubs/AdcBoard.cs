// Stand-in for the 16-channel ADC board on its serial line. It owns a pseudo-terminal and answers
// on the master side as the board does; PortPath, the slave side, is what the program opens.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Stubs
{
    public class AdcBoard : IDisposable
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100;
        const uint B9600 = 13, B115200 = 4098;

        struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int poll(ref PollFd fds, uint count, int timeout);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern uint cfgetospeed(byte[] termios);

        readonly byte id;
        readonly uint speed;
        readonly ushort[] readings;
        readonly int master;
        readonly Thread thread;
        volatile bool stopped;

        public string PortPath { get; private set; }

        /// <summary>A board with this ID and line speed (9600 or 115200) and one 12-bit reading per channel.</summary>
        public AdcBoard(byte id, int bps, ushort[] readings)
        {
            this.id = id;
            speed = bps == 115200 ? B115200 : B9600;
            this.readings = readings;
            master = posix_openpt(O_RDWR | O_NOCTTY);
            grantpt(master);
            unlockpt(master);
            PortPath = Marshal.PtrToStringAnsi(ptsname(master));
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        void Serve()
        {
            var received = new List<byte>();
            var buffer = new byte[256];
            var termios = new byte[256];
            var pollFd = new PollFd { fd = master, events = 1 };
            while (!stopped)
            {
                if (poll(ref pollFd, 1, 100) <= 0)
                    continue;
                int count = (int)read(master, buffer, (IntPtr)buffer.Length);
                if (count <= 0)
                {
                    // No program has the terminal open.
                    Thread.Sleep(50);
                    continue;
                }
                // The master side sees the termios that the program set on its side; at another
                // speed than its own the board hears only noise.
                tcgetattr(master, termios);
                if (cfgetospeed(termios) != speed)
                    continue;
                for (int i = 0; i < count; i++)
                    received.Add(buffer[i]);
                while (true)
                {
                    int header = received.IndexOf(0xff);
                    received.RemoveRange(0, header < 0 ? received.Count : header);
                    if (received.Count < 3 || received.Count < 3 + received[2])
                        break;
                    byte[] frame = received.GetRange(0, 3 + received[2]).ToArray();
                    received.RemoveRange(0, frame.Length);
                    if (frame[1] == id && frame.Length > 3)
                        Reply(frame);
                }
            }
        }

        // Request: 0xFF, ID, length, command, [1-based channel]. Reply: 0xFF, ID, payload length,
        // command echo, payload. An 8-bit value is the top 8 bits of the 12-bit reading.
        void Reply(byte[] frame)
        {
            byte command = frame[3];
            // A channel outside 1-16 gets no reply, as an unknown command gets none.
            if ((command == 2 || command == 12) && (frame[4] < 1 || frame[4] > readings.Length))
                return;
            var payload = new List<byte>();
            switch (command)
            {
                case 1:
                    foreach (ushort reading in readings)
                        payload.Add((byte)(reading >> 4));
                    break;
                case 2:
                    payload.Add(frame[4]);
                    payload.Add((byte)(readings[frame[4] - 1] >> 4));
                    break;
                case 11:
                    foreach (ushort reading in readings)
                        payload.AddRange(new[] { (byte)(reading >> 8), (byte)reading });
                    break;
                case 12:
                    payload.AddRange(new[] { frame[4], (byte)(readings[frame[4] - 1] >> 8), (byte)readings[frame[4] - 1] });
                    break;
                case 254:
                    break;
                default:
                    return;
            }
            var reply = new List<byte> { 0xff, id, (byte)payload.Count, command };
            reply.AddRange(payload);
            write(master, reply.ToArray(), (IntPtr)reply.Count);
        }

        /// <summary>Writes these bytes on the line as they are, as a board whose reply comes in parts or out of form does.</summary>
        public void Send(params byte[] bytes)
        {
            write(master, bytes, (IntPtr)bytes.Length);
        }

        public void Dispose()
        {
            stopped = true;
            thread.Join();
            close(master);
        }
    }
}
