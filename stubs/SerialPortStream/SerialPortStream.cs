// Stand-in for the RJCP.SerialPortStream package, which NuGet does not serve here.
// Only the members DravoTro calls; each one is handed on to System.IO.Ports.SerialPort.
namespace RJCP.IO.Ports
{
    // Values as in System.IO.Ports, so that they are handed on by a cast.
    public enum Parity
    {
        None = 0
    }

    public enum StopBits
    {
        One = 1
    }

    public class SerialPortStream
    {
        private readonly System.IO.Ports.SerialPort port;

        public SerialPortStream()
        {
            port = new System.IO.Ports.SerialPort();
        }

        public SerialPortStream(string port, int baud, int data, Parity parity, StopBits stopbits)
        {
            this.port = new System.IO.Ports.SerialPort(port, baud, (System.IO.Ports.Parity)parity, data, (System.IO.Ports.StopBits)stopbits);
        }

        public bool IsOpen => port.IsOpen;

        public int BytesToRead => port.BytesToRead;

        public void Open() => port.Open();

        public void Close() => port.Close();

        public void Write(string text) => port.Write(text);

        public void Write(byte[] buffer) => port.Write(buffer, 0, buffer.Length);

        public int Read(char[] buffer, int offset, int count) => port.Read(buffer, offset, count);

        // What has arrived so far; Mono's SerialPort.ReadExisting waits for a byte when none has.
        public string ReadExisting() => port.BytesToRead > 0 ? port.ReadExisting() : string.Empty;
    }
}
