using Newtonsoft.Json.Linq;
using RJCP.IO.Ports;
using System.Text.RegularExpressions;

namespace DravoTro
{
    /// <summary>
    /// Handles the Mini modem, which exchanges its whole configuration as a single JSON
    /// object. Each command starts with "AT@&lt;password&gt;;".
    /// </summary>
    internal class Mini
    {
        /// <summary>
        /// Its port is set only by Mini_read_params; the other commands write to whatever port it
        /// holds.
        /// </summary>
        private COMPortLogic connector = new COMPortLogic();
        public string Mini_Pass { get; set; } = string.Empty;
        /// <summary>
        /// If not empty after a write that the device accepted, this is sent as a PS command.
        /// Mini_Pass is not changed afterwards.
        /// </summary>
        public string Mini_NewPass { get; set; } = string.Empty;

        public string Mini_model { get; set; } = string.Empty;
        public string Mini_SN { get; set; } = string.Empty;
        public string Mini_Vers { get; set; } = string.Empty;
        public string Mini_Curr_time { get; set; } = string.Empty;
        public string Mini_signal { get; set; } = string.Empty;
        public string Mini_MO { get; set; } = string.Empty;
        public string Mini_Curr_APN { get; set; } = string.Empty;
        /// <summary>
        /// The int settings stay -1 until a read fills them.
        /// </summary>
        public int Mini_WDT { get; set; } = -1;
        public string Mini_APN { get; set; } = string.Empty;

        public int Mini_port_speed { get; set; } = -1;
        public int Mini_port_databit { get; set; } = -1;
        public string Mini_port_parity { get; set; } = string.Empty;
        public int Mini_port_stopbit { get; set; } = -1;

        public string Mini_Server1Addr { get; set; } = string.Empty;
        public string Mini_Server2Addr { get; set; } = string.Empty;
        public int Mini_Server1En { get; set; } = -1;
        public int Mini_Server2En { get; set; } = -1;

        /// <summary>
        /// Each of these arrays has 10 slots, matching the 10 entries that the read and write loops
        /// index in the JSON lists.
        /// </summary>
        public string[] Mini_Server1Rules { get; set; } = new string[10];
        public string[] Mini_Server2Rules { get; set; } = new string[10];

        public string[] Mini_Server1Whitelist { get; set; } = new string[10];
        public string[] Mini_Server2Whitelist { get; set; } = new string[10];

        public string[] Mini_whitelist { get; set; } = new string[10];
        public int Mini_csdTime { get; set; } = -1;

        /// <summary>
        /// Holds the raw J reply first and then only the JSON text cut out of it.
        /// </summary>
        private string config_read = string.Empty;
        private string config_write = string.Empty;

        /// <summary>
        /// The parsed tree is kept, so fields without a property travel back unchanged on the next
        /// write. Before any read it is empty, the lookups in Mini_write_params hit null, and that
        /// method returns false.
        /// </summary>
        private JObject config = new JObject();

        public bool Mini_read_params(SerialPortStream port)
        {
            connector.port = port;

            var buff = new char[2048];

            if (connector.port.IsOpen)
            {
                config_read = string.Empty;
                string message = "AT@" + Mini_Pass + ";J\n";
                connector.port.Write(message);
                // Waits 500 ms, then drains the bytes buffered, and waits another 500 ms each time
                // they run out, until no more of the reply arrives.
                Thread.Sleep(500);
                int received = connector.port.BytesToRead;
                int read_length;
                while (received > 0)
                {
                    // Chunks are capped at the buffer's 2048 characters, and each chunk is
                    // appended to config_read.
                    if (received > 2048)
                        read_length = 2048;
                    else read_length = received;
                    read_length = connector.port.Read(buff, 0, read_length);
                    config_read += new string(buff, 0, read_length);
                    received = connector.port.BytesToRead;
                    if (received == 0)
                    {
                        Thread.Sleep(500);
                        received = connector.port.BytesToRead;
                    }
                }

                if (config_read == string.Empty)
                    return false;

                if (config_read.IndexOf("ERROR: Incorrect password.") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // The slice runs from the first '{' to the last '}' inclusive, which drops the
                // echo and status text around the JSON. If either brace is missing, the range is
                // invalid and the catch returns false.
                int json_begin = config_read.IndexOf('{');
                int json_end = config_read.LastIndexOf('}') + 1;

                try
                {
                    config_read = config_read[json_begin..json_end];
                }
                catch (Exception)
                {
                    return false;
                }

                try
                {
                    // A missing key or a value of the wrong type throws, and the catch returns
                    // false; properties assigned before that point keep their new values.
                    config = JObject.Parse(config_read);


                    Mini_model = (string)config["product"]["model"];
                    Mini_Vers = (string)config["product"]["firmware"];
                    Mini_SN = (string)config["product"]["sn"];
                    Mini_WDT = (int)config["timers"]["watchdog"];
                    Mini_APN = (string)config["apn"]["manual-apn"];
                    Mini_port_speed = (int)config["port"]["baudrate"];
                    Mini_port_databit = (int)config["port"]["databits"];
                    Mini_port_parity = (string)config["port"]["parity"];
                    Mini_port_stopbit = (int)config["port"]["stopbits"];
                    Mini_Server1Addr = (string)config["servers"][0]["IP"];
                    Mini_Server2Addr = (string)config["servers"][1]["IP"];
                    Mini_Server1En = (int)config["servers"][0]["enable"];
                    Mini_Server2En = (int)config["servers"][1]["enable"];
                    // Each schedule, gprs-list and white-list array in the JSON has to hold at
                    // least 10 entries; a shorter one throws inside the loop.
                    for (int i = 0; i < 10; i++)
                    {
                        Mini_Server1Rules[i] = (string)config["servers"][0]["schedule"][i]["rule"];
                        Mini_Server2Rules[i] = (string)config["servers"][1]["schedule"][i]["rule"];

                        Mini_Server1Whitelist[i] = (string)config["servers"][0]["gprs-list"][i]["phone"];
                        Mini_Server2Whitelist[i] = (string)config["servers"][1]["gprs-list"][i]["phone"];

                        Mini_whitelist[i] = (string)config["white-list"][i]["phone"];
                    }
                    Mini_csdTime = (int)config["timers"]["csd-disconn"];


                    message = "AT@" + Mini_Pass + ";I\n";
                    connector.port.Write(message);
                    Thread.Sleep(500);
                    var info = connector.port.ReadExisting();
                    if (info.IndexOf("OK") == -1)
                        return false;

                    var words = info.Split(("\r\n"), StringSplitOptions.RemoveEmptyEntries);
                    Mini_signal = words[3][(words[3].IndexOf(":") + 2)..];
                    Mini_Curr_time = words[4][(words[4].IndexOf(":") + 2)..];


                    message = "AT@" + Mini_Pass + ";G\n";
                    connector.port.Write(message);
                    Thread.Sleep(500);
                    var gsminfo = connector.port.ReadExisting();
                    if (gsminfo.IndexOf("OK") == -1)
                        return false;

                    words = gsminfo.Split(("\r\n"), StringSplitOptions.RemoveEmptyEntries);
                    Mini_MO = words[1][(words[1].IndexOf(":") + 2)..];
                    // A value containing control characters is replaced with N/A, so it is never
                    // shown as raw data.
                    if (Mini_MO.Any(char.IsControl))
                        Mini_MO = "N/A";

                    Mini_Curr_APN = words[2][(words[2].IndexOf(":") + 2)..];
                    if (Mini_Curr_APN.Any(char.IsControl))
                        Mini_Curr_APN = "N/A";
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies every property back into the tree kept from the last read, sends it after the J=
        /// prefix, then checks the reply. It returns false on a closed port, a missing key, a
        /// password error or a reply without OK.
        /// </summary>
        public bool Mini_write_params()
        {
            int i;
            try
            {
                config["timers"]["watchdog"] = Mini_WDT;
                config["apn"]["manual-apn"] = Mini_APN;
                config["port"]["baudrate"] = Mini_port_speed;
                config["port"]["databits"] = Mini_port_databit;
                config["port"]["parity"] = Mini_port_parity;
                config["port"]["stopbits"] = Mini_port_stopbit;
                config["servers"][0]["IP"] = Mini_Server1Addr;
                config["servers"][1]["IP"] = Mini_Server2Addr;
                config["servers"][0]["enable"] = Mini_Server1En;
                config["servers"][1]["enable"] = Mini_Server2En;
                for (i = 0; i < 10; i++)
                {

                    config["servers"][0]["schedule"][i]["rule"] = Mini_Server1Rules[i];
                    config["servers"][1]["schedule"][i]["rule"] = Mini_Server2Rules[i];

                    config["servers"][0]["gprs-list"][i]["phone"] = Mini_Server1Whitelist[i];
                    config["servers"][1]["gprs-list"][i]["phone"] = Mini_Server2Whitelist[i];

                    config["white-list"][i]["phone"] = Mini_whitelist[i];
                }
                config["timers"]["csd-disconn"] = Mini_csdTime;

                string str_buff = config.ToString();
                // Splitting on every kind of line break and joining with nothing puts the indented
                // JSON on a single line; the indentation spaces stay. No newline is appended to
                // the command.
                config_write = string.Join("", Regex.Split(str_buff, @"(?:\r\n|\n|\r)"));
                if (connector.port.IsOpen)
                    connector.port.Write("AT@" + Mini_Pass + ";J=" + config_write);
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

            Thread.Sleep(500);
            var config_status = connector.port.ReadExisting();
            if (config_status.IndexOf("ERROR: Incorrect password.") != -1)
            {
                _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (config_status.IndexOf("OK") == -1)
                return false;

            // The new password is sent without waiting for the reply, so its outcome does not
            // affect the return value.
            if(Mini_NewPass != string.Empty)
                connector.port.Write("AT@" + Mini_Pass + ";PS=" + Mini_NewPass);

            return true;
        }

        /// <summary>
        /// Writes without checking that the port is open and without reading any reply.
        /// </summary>
        public void Mini_ConnectServ(string server)
        {
            connector.port.Write("AT@" + Mini_Pass + ";C" + server + "\n");
        }

        /// <summary>
        /// True means only that the command was written; the device's answer is not read.
        /// </summary>
        public bool Mini_RestoreDef()
        {
            if(connector.port.IsOpen)
            {
                connector.port.Write("AT@" + Mini_Pass + ";RESTORE\n");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sends AT@OTA= and then the raw bytes of the file, waits 6 s and looks for OK in whatever
        /// has arrived. A file or port exception returns false.
        /// </summary>
        public bool Mini_Update(string filename)
        {
            try
            {
                byte[] binary = File.ReadAllBytes(filename);
                connector.port.Write("AT@OTA=");
                connector.port.Write(binary);
                Thread.Sleep(6000);
                if (connector.port.ReadExisting().IndexOf("OK") == -1)
                    return false;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
