/*
 * Drives an ADC board over a serial port. Each button sends a short frame that starts with 0xFF
 * and the board ID typed in the text box. The DataReceived handler parses the reply on a
 * background thread and shows the decoded values in a rich text box that is added at run time.
 * Requests and replies are not paired: the handler decodes whatever command echo comes back. The
 * constructor opens the port, so the buttons can write as soon as the form is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace DalleTo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Created in the constructor rather than by the designer; the receive handler writes
        /// replies to it through Invoke, because that handler runs off the UI thread.
        /// </summary>
        MyRichTextBox resultRichTextBox;

        /// <summary>
        /// Holds the last request frame built by a button handler; each click replaces it before
        /// writing.
        /// </summary>
        byte[] sendData;

        private delegate void ImageSet(Image image);
        private delegate void Invali();
        /// <summary>
        /// Matches MyRichTextBox.SetText, so the receive thread can pass it to Invoke along with
        /// the text to show.
        /// </summary>
        private delegate void TextSet(string text);

        public Form1()
        {
            InitializeComponent();
            // Selecting index 0 raises SelectedIndexChanged, which sets the baud rate from the
            // item "9600"; the next line sets the same value again.
            bpsComboBox.SelectedIndex = 0;
            serialPort1.BaudRate = 9600;
            // The port opens after the combo box selection, so selecting index 0
            // above sets the baud rate on a closed port. Open throws if the port is unavailable,
            // and the form is then never shown.
            serialPort1.Open();

            resultRichTextBox = new MyRichTextBox();
            resultRichTextBox.Location = new System.Drawing.Point(317, 12);
            resultRichTextBox.Name = "resultRichTextBox";
            resultRichTextBox.Size = new System.Drawing.Size(104, 331);
            resultRichTextBox.TabIndex = 2;
            resultRichTextBox.Text = "";
            this.Controls.Add(resultRichTextBox);

            // Defaults the channel to 1, so the single-channel buttons send channel byte 1 until
            // another channel is chosen.
            chSelectComboBox.SelectedIndex = 0;
        }

        private void allRead8Button_Click(object sender, EventArgs e)
        {
            // Frame layout is 0xFF, the board ID, a byte of 1 for four-byte frames (2 for the
            // five-byte ones), then the command code, here 0x01 for all channels at 8 bits. A
            // non-numeric ID, or one above 255, makes Convert.ToByte throw before anything is
            // written.
            sendData = new byte[4];
            sendData[0] = 0xff;
            sendData[1] = Convert.ToByte(idTextBox.Text);
            sendData[2] = 0x01;
            sendData[3] = 0x01;
            serialPort1.Write(sendData, 0, sendData.Length);
        }

        private void read8Button_Click(object sender, EventArgs e)
        {
            sendData = new byte[5];
            sendData[0] = 0xff;
            sendData[1] = Convert.ToByte(idTextBox.Text);
            sendData[2] = 0x02;
            sendData[3] = 0x02;
            // The channel byte runs from 1 to 16: list index 0 ("1") sends 1, and index 15 sends
            // 16.
            sendData[4] = (byte)(chSelectComboBox.SelectedIndex + 1);
            serialPort1.Write(sendData, 0, sendData.Length);
        }

        private void allRead12Button_Click(object sender, EventArgs e)
        {
            sendData = new byte[4];
            sendData[0] = 0xff;
            sendData[1] = Convert.ToByte(idTextBox.Text);
            sendData[2] = 0x01;
            // Command 11 asks for all channels at 12 bits; the reply handler decodes 16 two-byte
            // values for it.
            sendData[3] = 11;
            serialPort1.Write(sendData, 0, sendData.Length);
        }

        private void read12Button_Click(object sender, EventArgs e)
        {
            sendData = new byte[5];
            sendData[0] = 0xff;
            sendData[1] = Convert.ToByte(idTextBox.Text);
            sendData[2] = 0x02;
            // Command 12 is the single-channel 12-bit read; its reply carries one two-byte value.
            sendData[3] = 12;
            sendData[4] = (byte)(chSelectComboBox.SelectedIndex + 1);
            serialPort1.Write(sendData, 0, sendData.Length);
        }

        private void selfCheckButton_Click(object sender, EventArgs e)
        {
            sendData = new byte[4];
            sendData[0] = 0xff;
            sendData[1] = Convert.ToByte(idTextBox.Text);
            sendData[2] = 0x01;
            // Command 0xFE (254) is the self-check; its reply is shown only as the header trace.
            sendData[3] = 0xfe;
            serialPort1.Write(sendData, 0, sendData.Length);
        }

        private void bpsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the selected item text, "9600" or "115200", as the rate; the port stays open
            // across the change.
            serialPort1.BaudRate = Convert.ToInt32(bpsComboBox.SelectedItem);
        }

        /// <summary>
        /// Expected reply: 0xFF header, board ID, length, then the command echo and payload.
        /// Anything that fails a check drops the rest of the input and ends the handler.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)  //シリアルポートからの受信処理
        {
            
            // Gives the rest of the reply time to arrive before the byte-by-byte reads below,
            // since the event can fire when only the first bytes are in.
            System.Threading.Thread.Sleep(50);

            try
            {
                // data[0] is reused for the header, ID and length bytes, and then holds the
                // command echo after the bulk read.
                byte[] data = new byte[40];
                int read_size;

                // Collects a trace of each header field, such as "(0):255" and "(1):120", followed
                // by the decoded values; the whole string replaces the text box contents.
                String dbgStr = "";
                data[0] = (byte)serialPort1.ReadByte();
                if (data[0] == 0xff)
                {
                    //header find.
                    dbgStr += "(0):" + data[0].ToString() + "\n";

                    data[0] = (byte)serialPort1.ReadByte();
                    // Replies whose ID byte differs from the current text box value are dropped
                    // without a message; non-numeric or out-of-range text throws here and lands in
                    // the catch below. The text box is read on the UI thread through Invoke.
                    if (data[0] == Convert.ToByte((string)this.Invoke(new Func<string>(() => idTextBox.Text))))
                    {
                        dbgStr += "(1):" + data[0].ToString() + "\n";

                        data[0] = (byte)serialPort1.ReadByte();
                        if (data[0] < 34)
                        {
                            dbgStr += "(2):" + data[0].ToString() + "\n";
                            read_size = data[0];

                            // Reads the length byte's value plus one bytes into the start of the
                            // buffer: a command echo in data[0], then the payload. The cap of 34
                            // keeps the read inside the 40-byte buffer; Read may return fewer
                            // bytes than asked, so it is repeated until all have come.
                            for (int got = 0; got < read_size + 1; )
                                got += serialPort1.Read(data, got, read_size + 1 - got);
                            dbgStr += "(3):" + data[0].ToString() + "\n";

                            switch (data[0])
                            {
                                case 1:                                   
                                    // Each case checks that the length byte covers the highest
                                    // index it reads, e.g. 16 here for data[16]; a short reply is
                                    // skipped with no message.
                                    if (read_size < 16) break;
                                    // Command 1 carries 16 one-byte readings in data[1] to
                                    // data[16], listed as channels 1 to 16.
                                    for (int i = 1; i < 17; i++)
                                    {
                                        dbgStr += i.ToString()+":"+data[i].ToString();
                                        dbgStr += "\n";
                                    }
                                    this.Invoke(new TextSet(resultRichTextBox.SetText), dbgStr);
                                    break;

                                case 2:
                                    if (read_size < 2) break;
                                    // data[1] is traced as "(4)", and data[2] is the 8-bit
                                    // reading, shown under label 1.
                                    dbgStr += "(4):" + data[1].ToString() + "\n";
                                    dbgStr += "1:" + data[2].ToString();
                                    dbgStr += "\n";
                                    this.Invoke(new TextSet(resultRichTextBox.SetText), dbgStr);
                                    break;

                                case 11:
                                    if (read_size < 32) break;
                                    for (int i = 0; i < 16; i++)
                                    {
                                        // Each channel is a big-endian pair: data[1]=0x0F and
                                        // data[2]=0xFF give 15*256+255 = 4095 for channel 1, and
                                        // data[31] and data[32] give channel 16.
                                        dbgStr += (i+1).ToString() + ":" + ((data[1+i*2]<<8) +data[2+i*2]).ToString();
                                        dbgStr += "\n";
                                    }                                   
                                    this.Invoke(new TextSet(resultRichTextBox.SetText), dbgStr);
                                    break;

                                case 12:
                                    if (read_size < 3) break;
                                    dbgStr += "(4):" + data[1].ToString() + "\n";
                                    // Uses the same big-endian pair as command 11, taken from
                                    // data[2] and data[3].
                                    dbgStr += "1:" + ((data[2] <<8)+ data[3]).ToString();
                                    dbgStr += "\n";
                                    this.Invoke(new TextSet(resultRichTextBox.SetText), dbgStr);
                                    break;

                                // The self-check reply shows only the header trace; command codes
                                // with no case display nothing and leave the buffer as it is.
                                case 254:
                                    this.Invoke(new TextSet(resultRichTextBox.SetText), dbgStr);
                                    break;
                            }
                        }
                        else
                            serialPort1.DiscardInBuffer();
                    }
                    else
                        serialPort1.DiscardInBuffer();
                }
                else
                    serialPort1.DiscardInBuffer();
            }
            catch (System.IO.IOException ex)
            {
                // The message box is shown from the receive thread, not the UI thread.
                MessageBox.Show(ex.ToString(), "ERROR:IOException");
            }
            catch (Exception ex)
            {
                // Also catches the FormatException or OverflowException from converting the ID
                // text, which Invoke passes back to this thread.
                MessageBox.Show(ex.ToString(), "ERROR:OTHER ERROR");
            }
        }
    }
    /// <summary>
    /// RichTextBox with a public SetText method whose signature fits the TextSet delegate, so that
    /// Invoke can replace the whole text in one call.
    /// </summary>
    public class MyRichTextBox:RichTextBox
    {
        public MyRichTextBox()
            : base()
        {

        }

        public void SetText(string text){
            // Replaces the text rather than appending it, so each reply overwrites the previous
            // one.
            this.Text = text;
        }
    }
}
