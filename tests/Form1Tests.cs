using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalleTo.Properties;
using Stubs;
using Xunit;

namespace DalleTo.Tests
{
    // Each test drives the real Form1 against a stand-in board of its own, as Program does.
    public class Form1Tests : IDisposable
    {
        // Readings above 255, so that the 8-bit and the 12-bit values differ.
        static readonly ushort[] Readings = Enumerable.Range(1, 16).Select(n => (ushort)(250 * n + 15)).ToArray();

        /// <summary>
        /// The static constructor runs once per test class, so one watcher thread serves every test
        /// by finding whichever open form holds a SerialPort.
        /// </summary>
        static Form1Tests()
        {
            DataReceivedRaiser.Start();
        }

        /// <summary>
        /// Both stay null until Open, so Dispose uses null checks and still runs after a test that
        /// fails early.
        /// </summary>
        AdcBoard board;
        Form1 form;

        void Open(int bps = 9600)
        {
            board = new AdcBoard(120, bps, Readings);
            Settings.Default["PortName"] = board.PortPath;
            form = new Form1();
            form.Show();
        }

        public void Dispose()
        {
            form?.Close();
            board?.Dispose();
        }

        Control Find(string name)
        {
            // Only direct children of the form are searched by name.
            return form.Controls[name];
        }

        // Clicks the button and pumps messages until the pane changes or a second has passed.
        string Click(string button)
        {
            string before = Find("resultRichTextBox").Text;
            ((Button)Find(button)).PerformClick();
            return Wait(before);
        }

        /// <summary>
        /// After a timeout the unchanged text is returned, which is how the drop tests show that
        /// nothing was printed. DoEvents lets UI updates queued on this thread run while it waits.
        /// </summary>
        string Wait(string before)
        {
            var watch = Stopwatch.StartNew();
            while (Find("resultRichTextBox").Text == before && watch.ElapsedMilliseconds < 1000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return Find("resultRichTextBox").Text;
        }

        /// <summary>
        /// For example, Header(2, 2) gives "(0):255\n(1):120\n(2):2\n(3):2\n": the reply's four
        /// header bytes, each labelled with its index.
        /// </summary>
        static string Header(int length, int command)
        {
            return "(0):255\n(1):120\n(2):" + length + "\n(3):" + command + "\n";
        }

        /// <summary>
        /// Channels are numbered from 1; with value reading &gt;&gt; 4, the first reading, 265,
        /// gives "1:16\n".
        /// </summary>
        static string Lines(Func<ushort, int> value)
        {
            return string.Concat(Readings.Select((reading, i) => (i + 1) + ":" + value(reading) + "\n"));
        }

        [Fact]
        public void StartOpensThePortOnTheBoardAt9600()
        {
            Open();
            var port = (SerialPort)typeof(Form1).GetField("serialPort1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.True(port.IsOpen);
            Assert.Equal(board.PortPath, port.PortName);
            Assert.Equal(9600, port.BaudRate);
            Assert.Equal("120", Find("idTextBox").Text);
            Assert.Equal("1", Find("chSelectComboBox").Text);
        }

        [Fact]
        public void LineSpeedBoxSwitchesThePortTo115200()
        {
            Open(115200);
            // At the form's default 9600 the 115200 board ignores the request, so the pane stays
            // empty until the speed box's second entry is chosen.
            Assert.Equal("", Click("allRead8Button"));
            ((ComboBox)Find("bpsComboBox")).SelectedIndex = 1;
            Assert.Equal(Header(16, 1) + Lines(reading => reading >> 4), Click("allRead8Button"));
        }

        [Fact]
        public void AllChannels8BitListsEachChannelsTopByte()
        {
            Open();
            Assert.Equal(Header(16, 1) + Lines(reading => reading >> 4), Click("allRead8Button"));
        }

        [Fact]
        public void OneChannel8BitShowsTheChosenChannel()
        {
            Open();
            ((ComboBox)Find("chSelectComboBox")).SelectedIndex = 15;
            // Index 15 is channel 16, whose reading 4015 gives 4015 >> 4 = 250, after the echoed
            // channel byte.
            Assert.Equal(Header(2, 2) + "(4):16\n1:" + (Readings[15] >> 4) + "\n", Click("read8Button"));

            // A reply that arrives in two parts is shown whole.
            string before = Find("resultRichTextBox").Text;
            // The header and channel byte arrive first and the value byte 200 ms later; the pane
            // must show only the joined reply for channel 5 with value 9.
            board.Send(0xff, 120, 2, 2, 5);
            Thread.Sleep(200);
            board.Send(9);
            Assert.Equal(Header(2, 2) + "(4):5\n1:9\n", Wait(before));
        }

        [Fact]
        public void AllChannels12BitListsEachChannelsReading()
        {
            Open();
            // The 32 payload bytes are two per channel, high byte first, so the form must join
            // each pair back into the full reading.
            Assert.Equal(Header(32, 11) + Lines(reading => reading), Click("allRead12Button"));
        }

        [Fact]
        public void OneChannel12BitShowsTheChosenChannel()
        {
            Open();
            ((ComboBox)Find("chSelectComboBox")).SelectedIndex = 6;
            // Index 6 is channel 7, with reading 1765.
            Assert.Equal(Header(3, 12) + "(4):7\n1:" + Readings[6] + "\n", Click("read12Button"));
        }

        [Fact]
        public void SelfCheckEchoesTheHeader()
        {
            Open();
            Assert.Equal(Header(0, 254), Click("selfCheckButton"));
        }

        [Fact]
        public void ShortReplyOrReplyForAnotherIdIsDroppedAndNonNumericIdThrows()
        {
            Open();
            string selfCheck = Click("selfCheckButton");
            // This well-formed all-channel 8-bit reply carries one payload byte instead of 16, so
            // the pane must keep the self-check text.
            board.Send(0xff, 120, 1, 1, 7);
            Assert.Equal(selfCheck, Wait(selfCheck));
            ((Button)Find("allRead8Button")).PerformClick();
            Find("idTextBox").Text = "121";
            Assert.Equal(selfCheck, Wait(selfCheck));

            Find("idTextBox").Text = "abc";
            // PerformClick runs the handler on the test thread, so the failed parse surfaces here.
            Assert.Throws<FormatException>(() => ((Button)Find("read8Button")).PerformClick());
        }
    }
}
