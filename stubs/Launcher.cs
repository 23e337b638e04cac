// Starts the program against the stand-in board, as stubs/start does:
// Stubs.exe PROGRAM.exe [ID [BPS [READING ...]]] (16 readings of 0-4095, one per channel).
using System;
using System.IO;
using System.Xml;

namespace Stubs
{
    static class Launcher
    {
        static void Main(string[] args)
        {
            string program = Path.GetFullPath(args[0]);
            byte id = args.Length > 1 ? byte.Parse(args[1]) : (byte)120;
            int bps = args.Length > 2 ? int.Parse(args[2]) : 9600;
            var readings = new ushort[16];
            for (int i = 0; i < 16; i++)
                readings[i] = args.Length > 3 + i ? ushort.Parse(args[3 + i]) : (ushort)(176 * (i + 1) - 1);

            using (var board = new AdcBoard(id, bps, readings))
            {
                Console.WriteLine("board " + id + " at " + bps + " bps on " + board.PortPath);
                var config = new XmlDocument();
                config.Load(program + ".config");
                config.SelectSingleNode("//setting[@name='PortName']/value").InnerText = board.PortPath;
                config.Save(program + ".config");

                var setup = new AppDomainSetup { ConfigurationFile = program + ".config" };
                AppDomain domain = AppDomain.CreateDomain("DalleTo", null, setup);
                domain.DoCallBack(DataReceivedRaiser.Start);
                domain.ExecuteAssembly(program);
            }
        }
    }
}
