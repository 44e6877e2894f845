/*
 * Reads firmware text in Intel HEX record format into address blocks, flattens them into one image
 * and uploads it page by page over a serial port, waiting for a one-character acknowledgement
 * after each step. Go must run the steps in order: ProcessHex creates Prog, DumpBlocks logs it,
 * CreateImage builds Prog.Image, and SendViaSerial sends that image. Most outcomes are reported
 * through TheMessage and IsError rather than as exceptions, and progress goes to the parent
 * through UpdatePercent. The public Stop flag is polled by the parsing loop, the acknowledgement
 * loop and the page loop. GetVersionFrom is a separate static query that opens its own port.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace lanleRa.Firmware
{
    class Updater
    {
        /// <summary>
        /// Stays null until ProcessHex runs, so DumpBlocks, CreateImage and DoSerialSend all depend
        /// on Go calling ProcessHex first.
        /// </summary>
        private HEXProgram Prog = null;
        private SerialPort SerialPort;

        private string COMPort;
        private byte[] Data;
        private UInt32 Signature;
        private Update Parent; // For messaging back
        /// <summary>
        /// Checked at each pass of the parse, wait and page loops, so setting it ends the run at
        /// the next check rather than at once.
        /// </summary>
        public bool Stop;
        /// <summary>
        /// Only the last Message call is kept, so an earlier diagnostic is replaced by whatever
        /// outcome is recorded after it.
        /// </summary>
        public string TheMessage;
        public bool IsError;
        void Message(string m, bool isError)
        {
            TheMessage = m;
            IsError = isError;
        }

        #region Logic
        /// <summary>
        /// The port is set up as 115200 baud, 8 data bits, no parity and one stop bit, but it is
        /// not opened here; the port name is applied only in SendViaSerial.
        /// </summary>
        public Updater(Update parent, string comPort, byte[] data, UInt32 signature)
        {
            Parent = parent;
            SerialPort = new SerialPort() { BaudRate = 115200, Parity = Parity.None, DataBits = 8, StopBits = StopBits.One };
            COMPort = comPort;
            Data = data;
            Signature = signature;
            Parent.Invoke(Parent.UpdatePercent, 0);

        }
        /// <summary>
        /// Message state is cleared first so that stale text from an earlier run is not shown.
        /// Parse errors such as a malformed hex digit are thrown as exceptions out of Go, because
        /// ProcessHex does not catch them.
        /// </summary>
        public void Go()
        {
            TheMessage = "";
            IsError = false;
            ProcessHex(Signature, Data);
            DumpBlocks();

            Prog.CreateImage();
            SendViaSerial(COMPort);
        }
        private void SendViaSerial(string port)
        {
            // PortName cannot be changed while the port is open, so an open port is closed before
            // the new name is assigned.
            if(SerialPort.IsOpen)
            {
                Helper.SerialPortCloser(SerialPort);
            }
            SerialPort.PortName = port;
            try
            {

                Logger.Log("Open serial port", false);
                SerialPort.Open();
            }
            catch (Exception e)
            {
                // An open failure is reported through Message and nothing is sent.
                Message( "Failed: Opening serial port\n" + e.Message + "\n" + e.StackTrace, true);
                return;
            }
            try
            {
                DoSerialSend();
            }
            finally
            {
                // The port is closed even if DoSerialSend throws, for example on a read timeout
                // while it reads the page size.
                Helper.SerialPortCloser(SerialPort);
            }
        }
        /// <summary>
        /// Reads bytes until the wanted character arrives. '!' ends the wait with the rest of the
        /// line as the device error, and '*' logs a diagnostic line and keeps waiting. The 5 second
        /// deadline only matters while bytes keep arriving: a single ReadByte that gets nothing for
        /// 2 seconds throws a TimeoutException, which the catch below turns into an immediate
        /// failure.
        /// </summary>
        private bool WaitFor(char c)
        {
            DateTime startTime = DateTime.Now;
            SerialPort.ReadTimeout = 2000;
            while (DateTime.Now.Subtract(startTime).TotalSeconds < 5 && !Stop)
            {
                try
                {
                    int i = SerialPort.ReadByte();
                    Logger.Log(((char)i).ToString());
                    if (i == -1)
                    {
                        Message("Failed: Stream ended", true); return false;
                    }
                    if (i == '!')
                    {
                        // Device returned an error
                        String msg = SerialPort.ReadLine();
                        Message("Failed: Device error: " + msg, true);
                        return false;
                    }
                    // The diagnostic sets IsError, but the loop goes on, so a later
                    // acknowledgement or failure overwrites this message.
                    if (i == '*')
                    {
                        // Debug: Device returned a message
                        String msg = SerialPort.ReadLine();
                        Message("Diagnostic: " + msg, true);
                    }

                    // This check comes after the '!' and '*' checks, so neither character can
                    // serve as an acknowledgement.
                    if (i == c)
                    {
                        return true;
                    }
 
                }
                catch (Exception e)
                {
                    Message("Failed: Waiting for ack\n" + e.Message + "\n" + e.StackTrace, true);
                    return false;
                }
            }
            Message("Failed: Timed out", true);
            return false;
        }
        /// <summary>
        /// Upload protocol: a text command, then '^' followed by a two-byte page size. Each page is
        /// a 3-byte header of 1 and the length, then the '%' ack, then the page bytes, then the '@'
        /// ack. At the end the byte 2 is sent and '$' is awaited. Any failed wait returns early,
        /// leaving the message set by WaitFor.
        /// </summary>
        private void DoSerialSend()
        {
            string sendLine = "_firmware32";
            SendLine(sendLine);
            if (!WaitFor('^'))
            {
                return;
            }
            // The high byte arrives first, so the bytes 0x02 then 0x00 give 512. These reads are
            // outside WaitFor's catch, so a timeout here is thrown as an exception.
            int pageSize = (SerialPort.ReadByte() << 8) | SerialPort.ReadByte();

            // Send pages until complete
            int remainder = Prog.Image.Length;
            int imgBase = 0;
            Logger.Log("Uploading new firmware...", false);
            while (remainder > 0 && !Stop)
            {
                // With an image of 0x1300 bytes and a page size of 0x800, the pages sent are
                // 0x800, 0x800 and 0x300. A reported page size of 0x2000 is cut to 0x1000.
                int thisPageSize = Math.Min(pageSize, remainder);
                if (thisPageSize > 0x1000)
                {
                    // Allows at most a 4k page.
                    thisPageSize = 0x1000;
                }
                // The page length is sent high byte first, in the same order as the page-size
                // reply.
                byte[] envelope = new byte[] { 1, (byte)(thisPageSize >> 8), (byte)(thisPageSize & 0xFF) };
                SerialPort.Write(envelope, 0, 3);
                if (!WaitFor('%'))
                {
                    return;
                }
                Logger.Log("Send data @ 0x" + imgBase.ToString("X") + " * 0x" + thisPageSize.ToString("X"), false);
                SerialPort.Write(Prog.Image, imgBase, thisPageSize);
                if (!WaitFor('@'))
                {
                    return;
                }
                imgBase += thisPageSize;
                remainder -= thisPageSize;

                // After the first 0x800 page of a 0x1300 image: 100 * 2048 / 4864 = 42 by integer
                // division.
                int pct = 100 * imgBase / Prog.Image.Length;
                if (pct > 100) { pct = 100; }
                Parent.Invoke(Parent.UpdatePercent, pct);
            }
            // A stopped upload is not executed: the image on the device is incomplete.
            if (Stop)
            {
                Message("Failed: Stopped", true);
                return;
            }
            Parent.Invoke(Parent.UpdatePercent, 100);

            // The command byte 2 carries no payload and is sent only after every page has been
            // acknowledged.
            byte[] cmd = new byte[] { 2 };
            Logger.Log("Send sExecute");
            SerialPort.Write(cmd, 0, 1);
            if (!WaitFor('$'))
            {
                return;
            }
            // Success is recorded only after the '$' acknowledgement.
            Message( "Update data sent.  Please wait 10 seconds for the evverenPod to reprogram and restart itself.", false);
        }
        private void SendLine(string text)
        {
            Logger.Log("SendLine: " + text);
            SerialPort.WriteLine(text);
        }
        #endregion

        #region File IO
        /// <summary>
        /// Each record is ':' followed by a two-hex-digit count, a four-digit address, a two-digit
        /// type, the data and a two-character checksum. Lines that do not start with ':' are
        /// skipped. The data length comes from the line length, not from the count field.
        /// </summary>
        private void ProcessHex(UInt32 sig, Byte[] rawdata)
        {
            Prog = new HEXProgram(sig);
            StreamReader stream = new StreamReader(new MemoryStream(rawdata));
            string line;
            Logger.Log("Processing firmware HEX data");
            UInt16 upperAddress = 0;
            bool done = false;
            while (!done && (line = stream.ReadLine()) != null && !Stop)
            {
                if (line[0] == ':')
                {
                    int byteCount = int.Parse(line.Substring(1, 2), NumberStyles.AllowHexSpecifier);
                    UInt32 offset = UInt32.Parse(line.Substring(3, 4), NumberStyles.AllowHexSpecifier);
                    int type = int.Parse(line.Substring(7, 2), NumberStyles.AllowHexSpecifier);
                    // For ":04001000" + "01020304" + two checksum characters (19 characters), the
                    // data is Substring(9, 8) = "01020304" at offset 0x0010.
                    string data = line.Substring(9, line.Length - 9 - 2);
                    switch (type)
                    {
                        // Parsing stops at this record, and any lines after it are ignored.
                        case 1:
                            // EOF
                            done = true;
                            break;
                        // Type 2 records leave upperAddress unchanged, so only type 4 records
                        // change where data is placed.
                        case 2:
                            // Extended address
                            continue;
                        case 3:
                            // CS.  ignore
                            break;
                        case 4:
                            // The 16-bit value applies to every later data record until the next
                            // type 4 record, e.g. "0800" makes upperAddress 0x0800.
                            upperAddress = UInt16.Parse(data, NumberStyles.AllowHexSpecifier);
                            break;
                        case 5:
                            // Start ptr.  Ignore
                            break;
                        // The 16-bit record offset is combined with upperAddress << 16, so 0x0800
                        // with offset 0x0010 gives the absolute address 0x08000010, before the hex
                        // pairs are turned into bytes.
                        case 0:
                            // Data
                            offset += ((UInt32)upperAddress << 16);
                            byte[] chunk = new byte[data.Length / 2];
                            UInt32 chunkOffset = 0;
                            for (int idx = 0; idx < data.Length; idx += 2)
                            {
                                chunk[chunkOffset++] = byte.Parse(data.Substring(idx, 2), NumberStyles.AllowHexSpecifier);
                            }
                            Prog.AddBlock(offset, chunk);
                            break;
                    }
                }
            }
            stream.Close();
            Logger.Log("HEX processing complete, " + Prog.TotalBytes + " bytes read in");
        }
        /// <summary>
        /// Sums the block lengths itself, so the total it logs can be checked against the
        /// TotalBytes figure logged by ProcessHex.
        /// </summary>
        private void DumpBlocks()
        {
            Logger.Log(Prog.Blocks.Count + " Blocks:");
            int total = 0;
            foreach (HEXProgram.MemoryBlock b in Prog.Blocks)
            {
                Logger.Log("  0x" + b.Address.ToString("X08") + " length 0x" + b.Data.Length.ToString("X"));
                total += b.Data.Length;
            }
            Logger.Log("Total " + total + " (0x" + total.ToString("X") + ") bytes");
        }
        /// <summary>
        /// Returns null only if the port cannot be opened. Otherwise it sends an escape line and
        /// then "version", and reads up to 10 lines looking for one that contains "Version ". In
        /// that line the third space-separated word is parsed as the firmware number and the fourth
        /// word becomes the hardware. Read timeouts are skipped, and any other exception ends the
        /// search, so the defaults of -1 and "?" are returned when nothing matches.
        /// </summary>
        public static VersionInfo GetVersionFrom(string port)
        {
            SerialPort sp = new SerialPort() { BaudRate = 115200, Parity = Parity.None, DataBits = 8, StopBits = StopBits.One, PortName = port, ReadTimeout=1000 };
            try
            {
                sp.Open();
            }
            catch
            {
                return null;
            }
            sp.WriteLine("\x1B");
            sp.WriteLine("version");
            int firmware = -1;
            string hardware = "?";
            try
            {
                // Each attempt sleeps 50 ms and may wait up to the 1000 ms read timeout, so the
                // search is bounded at roughly 10.5 seconds.
                for (int i = 0; i < 10; i++)
                {
                    System.Threading.Thread.Sleep(50);
                    string line;
                    try {
                        line = sp.ReadLine().Trim();
                        Logger.Log("Rx:" + line);
                        if (line.Contains("Version "))
                        {
                            string[] parts = line.Split(new char[] { ' ' });
                            if (parts.Length > 2)
                            {
                                if (!int.TryParse(parts[2], out firmware))
                                {
                                    firmware = -1;
                                }
                            }
                            if (parts.Length > 3)
                            {
                                hardware = parts[3];
                            }
                            else
                            {
                                // With only three words, e.g. "A Version 5", the firmware is 5 and
                                // the hardware falls back to "2.0". Any other firmware number
                                // keeps "?".
                                if (firmware == 5)
                                {
                                    hardware = "2.0";
                                }
                            }
                            break;
                        }
                       
                    }
                    catch (TimeoutException) { }
                }
            }
            catch { }
            Helper.SerialPortCloser(sp);
            return new VersionInfo() { Firmware = firmware, Hardware = hardware };
        }
        /// <summary>
        /// Holds -1 and "?" when the device gave no parsable version line.
        /// </summary>
        public class VersionInfo
        {
            public int Firmware;
            public string Hardware;
        }

        #endregion
    }
}
