// Stand-in for the part of the runtime that Mono 6.8 leaves out: its SerialPort never raises
// DataReceived. This raises it as .NET on Windows does, on a worker thread each time new bytes
// arrive in the input buffer of the open form's SerialPort, through Mono's own OnDataReceived.
using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Stubs
{
    public static class DataReceivedRaiser
    {
        const BindingFlags NonPublic = BindingFlags.NonPublic | BindingFlags.Instance;

        static readonly MethodInfo onDataReceived = typeof(SerialPort).GetMethod(
            "OnDataReceived", NonPublic, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);

        static readonly object chars = Activator.CreateInstance(
            typeof(SerialDataReceivedEventArgs), NonPublic, null, new object[] { SerialData.Chars }, null);

        public static void Start()
        {
            new Thread(Watch) { IsBackground = true }.Start();
        }

        static void Watch()
        {
            int seen = 0;
            while (true)
            {
                Thread.Sleep(10);
                try
                {
                    SerialPort port = FindPort();
                    int count = port != null && port.IsOpen ? port.BytesToRead : 0;
                    if (count > seen)
                        ThreadPool.QueueUserWorkItem(state => onDataReceived.Invoke(port, new[] { chars }));
                    seen = count;
                }
                catch (InvalidOperationException)
                {
                    // The form or its port was closing.
                }
            }
        }

        static SerialPort FindPort()
        {
            foreach (Form form in Application.OpenForms)
                foreach (FieldInfo field in form.GetType().GetFields(NonPublic))
                    if (field.FieldType == typeof(SerialPort))
                        return (SerialPort)field.GetValue(form);
            return null;
        }
    }
}
