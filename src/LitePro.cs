/*
 * Reads and writes a modem's settings over a serial port using AT commands that carry the
 * password, and keeps each parsed value in a string property. Small private builders format the
 * command text. LitePro_AT sends one command, polls the port for the reply and succeeds when the
 * line before the last one holds OK. LitePro_read_params stores the port that all later commands
 * use, so it has to run first. It then queries the settings in a fixed order and returns false at
 * the first failed read, except for the identity and port-setting queries. Every command raises
 * LitePro_ProgressChanged before it is sent.
 */
using RJCP.IO.Ports;

namespace DravoTro
{
    public class LitePro
    {
        /// <summary>
        /// Raised at the start of every LitePro_AT call, even when the port is closed or execute is
        /// false, so a listener can count the commands issued.
        /// </summary>
        public event EventHandler LitePro_ProgressChanged;

        /// <summary>
        /// Becomes the second field of the CFG, CONNECT and RESTORE commands, so it has to be set
        /// before any of them is built.
        /// </summary>
        public string LPPass { get; set; } = string.Empty;

        public string LPModel { get; set; } = string.Empty;
        public string LPSerial { get; set; } = string.Empty;
        public string LPVers { get; set; } = string.Empty;
        public string LPCurrTime { get; set; } = string.Empty;
        public string LPWdt { get; set; } = string.Empty;
        public string LPAPNMode { get; set; } = string.Empty;
        public string LPApn { get; set; } = string.Empty;
        public string LPStaticApn { get; set; } = string.Empty;
        public string LPTimeZone { get; set; } = string.Empty;
        public string LPTimeMode { get; set; } = string.Empty;
        public string LPCurrPortSet { get; set; } = string.Empty;
        public string LPServPort { get; set; } = string.Empty;
        public string LPUserset30 { get; set; } = string.Empty;
        public string LPUserset31 { get; set; } = string.Empty;
        /// <summary>
        /// Holds 16 slots; LitePro_read_params fills slot i from the device's RULE(i+1) setting.
        /// </summary>
        public string[] LPRules { get; set; } = new string[16];
        public string LPServMode { get; set; } = string.Empty;
        public string LPServer1 { get; set; } = string.Empty;
        public string LPServer2 { get; set; } = string.Empty;
        public string LPGPRSServ1 { get; set; } = string.Empty;
        public string LPGPRSServ2 { get; set; } = string.Empty;
        public string LPPing { get; set; } = string.Empty;
        public string LPConstConn { get; set; } = string.Empty;
        public string LPCGI { get; set; } = string.Empty;
        public string LPCSDIN { get; set; } = string.Empty;
        public string LPCSDPref { get; set; } = string.Empty;
        public string LPWhiteSMS { get; set; } = string.Empty;


        /// <summary>
        /// Set only by LitePro_GPRSCheck, together with LitePro_CurrIP.
        /// </summary>
        public string LitePro_APN { get; set; } = string.Empty;
        public string LitePro_CurrIP { get; set; } = string.Empty;

        /// <summary>
        /// Its port is replaced by the one passed to LitePro_read_params; every other command
        /// writes to that port.
        /// </summary>
        private COMPortLogic connector = new COMPortLogic();

        /// <summary>
        /// With LPPass "pw" and parameter "WDT" this yields AT@CFG=0,pw,WDT followed by a newline;
        /// the 0 selects a read.
        /// </summary>
        private string LitePro_read_parameter(string parameter)
        {
            return "AT@CFG=0," + LPPass + "," + parameter + "\n";
        }

        /// <summary>
        /// The 1 selects a write, and the value is wrapped in double quotes: parameter APN1 and
        /// value x give AT@CFG=1,pw,APN1,"x".
        /// </summary>
        private string LitePro_write_parameter(string parameter, string value)
        {
            return "AT@CFG=1," + LPPass + "," + parameter + ",\"" + value + "\"\n";
        }

        private string LitePro_connect_to_server(string parameter)
        {
            return "AT@CONNECT=" + LPPass + "," + parameter + "\n";
        }

        private string LitePro_restore_defaults(string parameter)
        {
            return "AT@RESTORE=" + LPPass + "," + parameter + "\n";
        }

        private string LitePro_servconn()
        {
            return "AT@SERVCONN\n";
        }

        private string LitePro_servshut()
        {
            return "AT@SERVSHUT\n";
        }

        /// <summary>
        /// With execute false, nothing is sent; the result only says whether the port is open.
        /// Otherwise the result is true only when the device answers OK.
        /// </summary>
        public bool LitePro_write_single(string parameter, string value, ref string[] response, bool execute)
        {
            if (!LitePro_AT(LitePro_write_parameter(parameter, value), ref response, execute)) return false;
            return true;
        }

        /// <summary>
        /// Sends AT@PORT=1 followed by the given value; unlike the CFG commands, no password is
        /// included.
        /// </summary>
        public bool LitePro_change_port_set(string value, ref string[] response, bool execute)
        {
            if (!LitePro_AT("AT@PORT=1," + value + "\n", ref response, execute)) return false;
            return true;
        }

        /// <summary>
        /// The reply's first line carries the current port setting after a colon, which
        /// LitePro_read_params parses.
        /// </summary>
        public bool LitePro_read_port_set(ref string[] response, bool execute=true)
        {
            if (!LitePro_AT("AT@PORT?\n", ref response, execute)) return false;
            return true;
        }

        /// <summary>
        /// Sends one command and collects the reply into response, split on CRLF with empty pieces
        /// dropped. A closed port gives false and leaves response untouched, and execute false
        /// gives true without sending. For a reply "\r\nV\r\n\r\nOK\r\n", the split yields V, OK
        /// and the zero-filled tail, so response[^2] is OK and the result is true.
        /// </summary>
        private bool LitePro_AT(string at, ref string[] response, bool execute = true)
        {
            OnProgressChanged();
            if (connector.port.IsOpen)
            {
                if (execute)
                {
                    // The buffer starts at 1024 chars and each read goes in at offset received; it
                    // grows when a longer reply comes, keeping room for the terminator.
                    var buff = new char[1024];
                    int read;
                    int received = 0;
                    connector.port.Write(at);
                    // Up to 50 polls of 4 s each, so every command takes at least 4 s and at most
                    // about 200 s; the loop exits early once OK or ERROR shows up.
                    for (int i = 0; i < 50; i++)
                    {
                        Thread.Sleep(4000);
                        read = connector.port.BytesToRead;
                        if (read > 0)
                        {
                            // Example: received 1000 with 30 more bytes waiting gives 1030 >=
                            // 1024, so the buffer grows to 1031 and index 1030 can still take the
                            // terminator.
                            if (received + read >= buff.Length) Array.Resize(ref buff, received + read + 1);
                            read = connector.port.Read(buff, received, read);
                            received += read;
                            // The terminator marks where the data ends, but new string(buff) still
                            // takes the whole buffer. The zero-filled tail ends up as part of the
                            // last split element.
                            buff[received] = '\0';
                            var buff_string = new string(buff);
                            // The length checks keep a reply too short to hold the word from
                            // ending the wait.
                            if ((received > 4 && buff_string.IndexOf("OK") > -1) || (received > 7 && buff_string.IndexOf("ERROR") > -1))
                                break;
                        }
                    }
                    // Runs on a timeout as well; with no reply at all the buffer is only zeros,
                    // the split gives a single piece, and the method returns false.
                    string str_buff = new(buff);
                    response = str_buff.Split(("\r\n"), StringSplitOptions.RemoveEmptyEntries);
                    // More than two pieces are needed because the last piece is always the
                    // buffer's zero tail, so the status line sits second from the end.
                    if (response.Length > 2)
                    {
                        if (response[^2].IndexOf("OK") > -1)
                            return true;
                        else
                            return false;
                    }
                    else return false;
                }
                else
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Binds the given port, then reads every setting into the LP properties. Each CFG read
        /// takes the first reply line as the value line. If the reply to a read is not OK, the
        /// method shows a warning box when that first line contains ACCESS DENIED and then returns
        /// false, leaving the later properties as they were.
        /// </summary>
        public bool LitePro_read_params(SerialPortStream port)
        {
            connector.port = port;
            string[] response = [];
            // ATE0 turns off command echo, so the first reply line of each later command is data
            // rather than the echoed command.
            if (!LitePro_AT("ATE0\n", ref response)) return false;

            Thread.Sleep(500);

            if (LitePro_AT("ATI\n", ref response))
            {
                LPModel = response[0].Remove(0, 8);
                LPSerial = response[1].Remove(0, 5);
                string buff = response[4].Remove(0, 5);
                LPVers = buff[0..^8];
                // A sixth line that is not the OK status is taken as the device time; after its
                // 5-character prefix is dropped, positions 4 and 7 become '/' and positions 13 and
                // 16 become ':'.
                if (response[5].IndexOf("OK") == -1)
                {
                    buff = response[5].Remove(0, 5);
                    char[] buff_ = buff.ToCharArray();
                    buff_[4] = '/';
                    buff_[7] = '/';
                    buff_[13] = ':';
                    buff_[16] = ':';
                    LPCurrTime = new string(buff_);
                }
            }

            // The value is the third comma-separated field of the first reply line, so a line with
            // fields a,b,c gives c.
            if (LitePro_AT(LitePro_read_parameter("WDT"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                LPWdt = response[2];
            }
            else
            {
                if(response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _=MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("APNMODE1"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                LPAPNMode = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("APN1"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                // Fewer than three fields means the reply carries no value, and the property is
                // set to empty instead of indexing past the end.
                if (response.Length < 3)
                    LPApn = string.Empty;
                else
                    LPApn = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }    
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("STATICAPN"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPStaticApn = string.Empty;
                else
                    LPStaticApn = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                return false;
            }

            
            // A failed port-setting read is not fatal: LPCurrPortSet keeps its old value and
            // reading goes on.
            if(LitePro_read_port_set(ref response))
            {
                string buff = response[0];
                response = buff.Split(':');
                // Drops the space after the colon; a reply without ':' falls back to empty.
                if (response.Length > 1) response[1] = response[1].Remove(0, 1);
                if (response.Length < 2)
                    LPCurrPortSet = string.Empty;
                else
                    LPCurrPortSet = response[1];
            }

            if (LitePro_AT(LitePro_read_parameter("TIMEMODE"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                LPTimeMode = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("TIMEZONE"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                LPTimeZone = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("SERVPORT"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                LPServPort = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }


            // The value is everything from character 24 of the first line. A shorter line throws,
            // and the catch sets the property to empty. A non-OK reply still returns false from
            // inside the try.
            try
            {
                if (LitePro_AT(LitePro_read_parameter("USERSET30"), ref response))
                {
                    string buff = response[0];
                    LPUserset30 = buff[24..];
                }
                else
                {
                    if (response[0].IndexOf("ACCESS DENIED") != -1)
                    {
                        _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                LPUserset30 = string.Empty;
            }

            try
            {
                if (LitePro_AT(LitePro_read_parameter("USERSET31"), ref response))
                {
                    string buff = response[0];
                    LPUserset31 = buff[24..];
                }
                else
                {
                    if (response[0].IndexOf("ACCESS DENIED") != -1)
                    {
                        _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
            }
            catch (Exception)
            {
                LPUserset31 = string.Empty;
            }

            // Reads RULE1 through RULE16 into LPRules[0] through LPRules[15]. A failure empties
            // that slot and returns false, so later slots keep their old values.
            for (int i = 0; i < 16; i++)
            {
                if (LitePro_AT(LitePro_read_parameter("RULE" + (i + 1).ToString()), ref response))
                {
                    string buff = response[0];
                    int index = buff.IndexOf(":");
                    // The slice starts at the first ':'; from there the value begins three
                    // characters past the next comma. For ":a,bcREST" the comma is at 2, so the
                    // slice starts at 5 and gives REST.
                    buff = buff[index..];
                    index = buff.IndexOf(",");
                    LPRules[i] = buff[(index + 3)..];
                }
                else
                {
                    LPRules[i] = string.Empty;
                    if (response[0].IndexOf("ACCESS DENIED") != -1)
                    {
                        _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return false;
                }
            }

            if (LitePro_AT(LitePro_read_parameter("SERVERDEBUG"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                LPServMode = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("SERVER1"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPServer1 = string.Empty;
                else
                    LPServer1 = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("SERVER2"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPServer2 = string.Empty;
                else
                    LPServer2 = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            // The fields from the third onward are joined again with commas, so a value that
            // itself contains commas stays whole: fields a,b,c,d give c,d.
            if (LitePro_AT(LitePro_read_parameter("GPRSCALLSERVER1"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPGPRSServ1 = string.Empty;
                else
                {
                    LPGPRSServ1 = string.Empty;
                    for (int i = 2; i < response.Length - 1; i++)
                    {
                        LPGPRSServ1 += response[i];
                        LPGPRSServ1 += ",";
                    }
                    LPGPRSServ1 += response[^1];
                }
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("GPRSCALLSERVER2"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPGPRSServ2 = string.Empty;
                else
                {
                    LPGPRSServ2 = string.Empty;
                    for (int i = 2; i < response.Length - 1; i++)
                    {
                        LPGPRSServ2 += response[i];
                        LPGPRSServ2 += ",";
                    }
                    LPGPRSServ2 += response[^1];
                }
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("PING"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPPing = string.Empty;
                else
                    LPPing = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }


            if (LitePro_AT(LitePro_read_parameter("CONSTCONN"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                LPConstConn = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("CGI"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPCGI = string.Empty;
                else
                    LPCGI = response[2];
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("CSDIN"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPCSDIN = string.Empty;
                else
                {
                    LPCSDIN = string.Empty;
                    for (int i = 2; i < response.Length - 1; i++)
                    {
                        LPCSDIN += response[i];
                        LPCSDIN += ",";
                    }
                    LPCSDIN += response[^1];
                }
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("CSDPREFIX"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPCSDPref = string.Empty;
                else
                {
                    LPCSDPref = string.Empty;
                    for (int i = 2; i < response.Length - 1; i++)
                    {
                        LPCSDPref += response[i];
                        LPCSDPref += ",";
                    }
                    LPCSDPref += response[^1];
                }
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            if (LitePro_AT(LitePro_read_parameter("WHITESMS"), ref response))
            {
                string buff = response[0];
                response = buff.Split(',');
                if (response.Length < 3)
                    LPWhiteSMS = string.Empty;
                else
                {
                    LPWhiteSMS = string.Empty;
                    for (int i = 2; i < response.Length - 1; i++)
                    {
                        LPWhiteSMS += response[i];
                        LPWhiteSMS += ",";
                    }
                    LPWhiteSMS += response[^1];
                }
            }
            else
            {
                if (response[0].IndexOf("ACCESS DENIED") != -1)
                {
                    _ = MessageBox.Show("Неверный пароль", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }

            // Reached only when every read that can abort has succeeded.
            return true;
        }

        public bool LitePro_GPRSCheck()
        {
            string[] response = [];
            if (LitePro_AT("AT@GPRSINFO\n", ref response))
            {
                LitePro_APN = response[0][(response[0].IndexOf(':') + 2)..response[0].LastIndexOf(' ')] + ":" + response[1][6..^1] + ":" + response[2][6..^1];
                LitePro_CurrIP = response[4][4..];
                return true;
            }
            return false;
        }

        /// <summary>
        /// The reply is handled like any other command: true only when the status line is OK.
        /// </summary>
        public bool LitePro_restore_defaults()
        {
            string[] response = [];
            if (!LitePro_AT(LitePro_restore_defaults("DEFAULT"), ref response)) return false;
            return true;
        }

        /// <summary>
        /// The server text goes after the password exactly as given.
        /// </summary>
        public bool LitePro_connectToServ(string server)
        {
            string[] response = [];
            if (!LitePro_AT(LitePro_connect_to_server(server), ref response)) return false;
            return true;
        }

        /// <summary>
        /// The result of LitePro_AT is discarded, so the caller cannot tell whether the device
        /// accepted SERVCONN.
        /// </summary>
        public void LitePro_toTCPServ()
        {
            string[] response = [];
            LitePro_AT(LitePro_servconn(), ref response);
        }

        /// <summary>
        /// As with SERVCONN, SERVSHUT carries no password and its result is discarded.
        /// </summary>
        public void LitePro_toTCPClnt()
        {
            string[] response = [];
            LitePro_AT(LitePro_servshut(), ref response); 
        }

        /// <summary>
        /// Virtual so a derived class can change how progress is reported; it runs before every
        /// command.
        /// </summary>
        protected virtual void OnProgressChanged()
        {
            LitePro_ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
