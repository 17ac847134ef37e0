using RJCP.IO.Ports;

namespace DravoTro
{
    /// <summary>
    /// Holds the serial port shared by the form and the modem classes. The port is never null: a
    /// closed one stands until openPort succeeds.
    /// </summary>
    public class COMPortLogic
    {
        public SerialPortStream port { get; set; } = new SerialPortStream();

        /// <summary>
        /// Opens the named port at 115200 8N1. Returns false instead of throwing when it cannot.
        /// </summary>
        public bool openPort(string name)
        {
            try
            {
                port = new SerialPortStream(name, 115200, 8, Parity.None, StopBits.One);
                port.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool isPortOpened()
        {
            return port.IsOpen;
        }

        public void closePort()
        {
            port.Close();
        }
    }
}
