/*
 * Reads and writes a Plus3 modem's configuration over a serial port that the form has already
 * opened. Plus_3_open takes that port and checks it with a bare AT. Plus3_config_parse fetches the
 * JSON with AT@CONFIG?, keeps the object and copies its values into the public properties the form
 * edits. Plus3_save_server_to_config and Plus_writeCurrConf copy the properties back into that
 * same object, and Plus_writeCurrConf then sends the whole object with AT@CONFIG=. Every exchange
 * passes through Plus3_AT, so open must come first and a successful parse must come before any
 * save or write.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;

namespace DravoTro
{
    /// <summary>
    /// Handles the Plus3 modem, which exchanges its whole configuration as a single JSON object.
    /// Each command ends with "\n" and each reply ends with an "OK" or "ERROR" line.
    /// </summary>
    public class Plus3
    {
        /// <summary>
        /// Plus_3_open replaces this connector's port, and every later command uses that port.
        /// </summary>
        private COMPortLogic connector = new COMPortLogic();

        public string Plus_model { get; set; } = string.Empty;
        public string Plus_SN { get; set; } = string.Empty;
        public string Plus_Vers { get; set; } = string.Empty;
        public string Plus_APN_APN { get; set; } = string.Empty;
        public string Plus_APN_USR { get; set; } = string.Empty;
        public string Plus_APN_PSW { get; set; } = string.Empty;

        /// <summary>
        /// Index i of each port array matches entry i of the JSON "ports" array. Parity and flow
        /// control are held as ints, and the other port fields as the strings the JSON gives.
        /// </summary>
        public string[] Plus_port_speed { get; set; } = new string[3];
        public string[] Plus_port_databit { get; set; } = new string[3];
        public string[] Plus_port_stopbit { get; set; } = new string[3];
        public string[] Plus_port_volt { get; set; } = new string[3];
        public int[] Plus_port_parity { get; set; } = new int[3];
        public int[] Plus_port_flowctrl { get; set; } = new int[3];

        /// <summary>
        /// Only each entry's "phone" value is kept; other keys in those entries stay untouched in
        /// the held JSON.
        /// </summary>
        public string[] Plus_whitelist { get; set; } = new string[10];
        public string Plus_csdTime { get; set; } = string.Empty;

        /// <summary>
        /// 0 client, 1 server, set by the mode buttons; while it is -1 a write keeps the held mode.
        /// </summary>
        public int Plus_servMode { get; set; } = -1;
        public string Plus_servIP { get; set; } = string.Empty;
        public string Plus_servMask { get; set; } = string.Empty;
        public int Plus_servPort { get; set; }

        public int[] Plus_servEnbl { get; set; } = new int[10];
        public string[] Plus_servAddr { get; set; } = new string[10];
        public int[] Plus_servCOMPort { get; set; } = new int[10];
        /// <summary>
        /// Indexed [server, entry]. Each server's gprs-list and schedule arrays are mirrored by the
        /// same ten slots.
        /// </summary>
        public string[,] Plus_servWhitelist { get; set; } = new string[10, 10];
        public string[,] Plus_servRules { get; set; } = new string[10, 10];

        public int[] Plus_DIMode { get; set; } = new int[2];
        public string[] Plus_DIChatter { get; set; } = new string[2];
        public string[] Plus_DISMS { get; set; } = new string[2];
        public string[] Plus_DIIP { get; set; } = new string[2];
        /// <summary>
        /// Indexed [input, entry], for the two digital inputs.
        /// </summary>
        public string[,] Plus_DIWhitelist { get; set; } = new string[2, 10];

        public Plus3()
        {
            // The inputs page shows these whitelists even before a read.
            for (int n = 0; n < 2; n++)
                for (int j = 0; j < 10; j++)
                    Plus_DIWhitelist[n, j] = string.Empty;
        }

        /// <summary>
        /// Holds the last JSON read from the device. The writes edit this object in place, so a
        /// successful read must come first.
        /// </summary>
        private JObject config = new JObject();

        /// <summary>
        /// Writes one command and polls for the reply every 100 ms, for at most 5 s, until its
        /// "OK" or "ERROR" line arrives. True only for "OK".
        /// </summary>
        private bool Plus3_AT(string command, out string reply)
        {
            // The reply starts empty on every call, so the out value only holds what this command
            // received.
            reply = string.Empty;
            if (!connector.port.IsOpen)
                return false;
            // The command itself carries no terminator; the single "\n" is appended here.
            connector.port.Write(command + "\n");
            // The limit is 50 polls of 100 ms each, so about 5 s. If no status line has appeared
            // by then, the call gives false even when data did arrive.
            for (int i = 0; i < 50; i++)
            {
                Thread.Sleep(100);
                // The reply is accumulated because a long reply, such as the configuration JSON,
                // can arrive across several polls.
                reply += connector.port.ReadExisting();
                // Multiline mode makes ^ and $ match at each line, so only a line that is exactly
                // OK or ERROR counts, with an optional \r. A line like "ERROR: x" does not match.
                // For example, "{...}\r\nOK\r\n" matches "OK\r", which TrimEnd turns into "OK".
                Match status = Regex.Match(reply, @"^(OK|ERROR)\r?$", RegexOptions.Multiline);
                if (status.Success)
                    return status.Value.TrimEnd() == "OK";
            }
            return false;
        }

        /// <summary>
        /// Takes the port that the form opened and checks that a Plus3 answers on it.
        /// </summary>
        public bool Plus_3_open(RJCP.IO.Ports.SerialPortStream port)
        {
            // The port is not opened here, only adopted; Plus3_AT gives false while it is closed.
            connector.port = port;
            return Plus3_AT("AT", out _);
        }

        /// <summary>
        /// A failed AT@CONFIG? or any exception gives false. Properties assigned before a throw
        /// keep their new values, and config may already hold the new object.
        /// </summary>
        public bool Plus3_config_parse()
        {
            try
            {
                if (!Plus3_AT("AT@CONFIG?", out string reply))
                    return false;
                // This keeps the text from the first '{' to the last '}' inclusive, dropping any
                // echo or status lines around it. For example, "AT@CONFIG?\r\n{\"a\":1}\r\nOK\r\n"
                // yields {"a":1}. A reply without braces makes the slice throw, which the catch
                // turns into false.
                config = JObject.Parse(reply[reply.IndexOf('{')..(reply.LastIndexOf('}') + 1)]);

                // A missing key makes the indexer give null, so the next index or the int cast
                // throws and the method returns false.
                Plus_model = (string)config["product"]["model"];
                Plus_Vers = (string)config["product"]["firmware"];
                Plus_SN = (string)config["product"]["sn"];
                Plus_APN_APN = (string)config["apn"]["manual-apn"];
                Plus_APN_USR = (string)config["apn"]["user"];
                Plus_APN_PSW = (string)config["apn"]["password"];
                // The JSON arrays must have at least 3 ports, 10 white-list and server entries,
                // and 2 inputs. A shorter JArray throws on indexing.
                for (int i = 0; i < 3; i++)
                {
                    JToken port = config["ports"][i];
                    Plus_port_speed[i] = (string)port["baudrate"];
                    Plus_port_databit[i] = (string)port["databits"];
                    Plus_port_parity[i] = (int)port["parity"];
                    Plus_port_stopbit[i] = (string)port["stopbits"];
                    Plus_port_flowctrl[i] = (int)port["flowctrl"];
                    Plus_port_volt[i] = (string)port["volt"];
                }
                Plus_csdTime = (string)config["timers"]["csd-disconn"];
                Plus_servIP = (string)config["tcp-server"]["IP"];
                Plus_servMask = (string)config["tcp-server"]["mask"];
                Plus_servPort = (int)config["tcp-server"]["port"];
                for (int i = 0; i < 10; i++)
                {
                    Plus_whitelist[i] = (string)config["white-list"][i]["phone"];

                    JToken server = config["servers"][i];
                    Plus_servAddr[i] = (string)server["IP"];
                    Plus_servEnbl[i] = (int)server["enable"];
                    Plus_servCOMPort[i] = (int)server["port"];
                    for (int j = 0; j < 10; j++)
                    {
                        Plus_servWhitelist[i, j] = (string)server["gprs-list"][j]["phone"];
                        Plus_servRules[i, j] = (string)server["schedule"][j]["rule"];
                    }
                }
                for (int n = 0; n < 2; n++)
                {
                    JToken input = config["inputs"][n];
                    Plus_DIMode[n] = (int)input["mode"];
                    Plus_DIChatter[n] = (string)input["chatter"];
                    Plus_DISMS[n] = (string)input["sms"];
                    Plus_DIIP[n] = (string)input["IP"];
                    for (int j = 0; j < 10; j++)
                        Plus_DIWhitelist[n, j] = (string)input["white-list"][j]["phone"];
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Puts the server editor's fields of server i into the held configuration.
        /// </summary>
        public bool Plus3_save_server_to_config(int i)
        {
            try
            {
                // If i is outside the servers array or the 10-slot property arrays, the first
                // access throws before anything is assigned, and the method returns false.
                JToken server = config["servers"][i];
                // This only edits the held JSON. Nothing reaches the device until
                // Plus_writeCurrConf sends the whole object, and that method does not copy the
                // server properties itself.
                server["IP"] = Plus_servAddr[i];
                server["enable"] = Plus_servEnbl[i];
                server["port"] = Plus_servCOMPort[i];
                for (int j = 0; j < 10; j++)
                {
                    server["gprs-list"][j]["phone"] = Plus_servWhitelist[i, j];
                    server["schedule"][j]["rule"] = Plus_servRules[i, j];
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the held configuration is in TCP server mode; throws when none has been read.
        /// </summary>
        public bool modemTCPMode()
        {
            return (int)config["tcp-server"]["mode"] == 1;
        }

        /// <summary>
        /// Copies the editable properties into the held JSON and sends it. The result is true only
        /// when the device answers OK. A throw part way through leaves the edits made so far in
        /// config, and nothing is sent.
        /// </summary>
        public bool Plus_writeCurrConf()
        {
            try
            {
                config["apn"]["manual-apn"] = Plus_APN_APN;
                config["apn"]["user"] = Plus_APN_USR;
                config["apn"]["password"] = Plus_APN_PSW;
                for (int i = 0; i < 3; i++)
                {
                    JToken port = config["ports"][i];
                    port["baudrate"] = Plus_port_speed[i];
                    port["databits"] = Plus_port_databit[i];
                    port["parity"] = Plus_port_parity[i];
                    port["stopbits"] = Plus_port_stopbit[i];
                    port["flowctrl"] = Plus_port_flowctrl[i];
                    port["volt"] = Plus_port_volt[i];
                }
                config["timers"]["csd-disconn"] = Plus_csdTime;
                if (Plus_servMode > -1)
                    config["tcp-server"]["mode"] = Plus_servMode;
                config["tcp-server"]["IP"] = Plus_servIP;
                config["tcp-server"]["mask"] = Plus_servMask;
                config["tcp-server"]["port"] = Plus_servPort;
                for (int i = 0; i < 10; i++)
                    config["white-list"][i]["phone"] = Plus_whitelist[i];
                for (int n = 0; n < 2; n++)
                {
                    JToken input = config["inputs"][n];
                    input["mode"] = Plus_DIMode[n];
                    input["chatter"] = Plus_DIChatter[n];
                    input["sms"] = Plus_DISMS[n];
                    input["IP"] = Plus_DIIP[n];
                    for (int j = 0; j < 10; j++)
                        input["white-list"][j]["phone"] = Plus_DIWhitelist[n, j];
                }
                // Formatting.None keeps the JSON on one line, so the only newline sent is the
                // terminator that Plus3_AT appends.
                return Plus3_AT("AT@CONFIG=" + config.ToString(Formatting.None), out _);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the JSON file as the device's factory configuration. False when the file is not
        /// JSON or the device refuses it.
        /// </summary>
        public bool Plus3_writeDefConf(string path)
        {
            try
            {
                // A missing or unreadable file also throws here and gives false. Parsing and then
                // reserializing compacts the file's JSON onto one line.
                JObject defaults = JObject.Parse(File.ReadAllText(path));
                return Plus3_AT("AT@DEFCONFIG=" + defaults.ToString(Formatting.None), out _);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only the command is sent. The held config and the properties keep their old values until
        /// Plus3_config_parse is run again.
        /// </summary>
        public bool Plus3_restore_defaults()
        {
            return Plus3_AT("AT@RESTORE", out _);
        }
    }
}
