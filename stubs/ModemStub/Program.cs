// Stand-in for the modems DravoTro configures: a device can't be had here, so this program
// plays one on its standard input and output. Its command line names the kind: plus3, litepro
// or mini. Settings live in memory, start from the kind's data file beside this program
// (plus3.json, litepro.json, mini.json), change on writes and go back to the defaults on restore.
// Put it behind a pseudo-terminal, for example:
//   socat pty,link=/tmp/ttyMODEM,raw,echo=0 EXEC:"mono ModemStub.exe plus3"
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DravoTro.ModemStub
{
    internal static class Program
    {
        // A command is complete at a newline, or after this long with no new byte.
        private const int QuietGapMs = 200;

        private static readonly Encoding Bytes = Encoding.GetEncoding("ISO-8859-1");

        private static int Main(string[] args)
        {
            Modem modem = args.Length > 0 ? Modem.Create(args[0]) : null;
            if (modem == null)
            {
                Console.Error.WriteLine("usage: ModemStub plus3|litepro|mini");
                return 2;
            }

            var received = new StringBuilder();
            var last = DateTime.UtcNow;
            bool ended = false;
            var reader = new Thread(() =>
            {
                var stdin = Console.OpenStandardInput();
                var buffer = new byte[4096];
                int count;
                while ((count = stdin.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (received)
                    {
                        received.Append(Bytes.GetString(buffer, 0, count));
                        last = DateTime.UtcNow;
                    }
                }
                ended = true;
            }) { IsBackground = true };
            reader.Start();

            var stdout = Console.OpenStandardOutput();
            while (true)
            {
                Thread.Sleep(20);
                string command = null;
                lock (received)
                {
                    string text = received.ToString();
                    int newline = text.IndexOf('\n');
                    if (newline > -1 && !text.StartsWith("AT@OTA="))
                    {
                        command = text[..(newline + 1)];
                        received.Remove(0, newline + 1);
                    }
                    else if (text.Length > 0 && (DateTime.UtcNow - last).TotalMilliseconds > QuietGapMs)
                    {
                        command = text;
                        received.Clear();
                    }
                    else if (text.Length == 0 && ended)
                        return 0;
                }
                if (command == null)
                    continue;
                string reply = modem.Answer(command);
                byte[] bytes = Bytes.GetBytes(reply);
                stdout.Write(bytes, 0, bytes.Length);
                stdout.Flush();
            }
        }
    }

    internal abstract class Modem
    {
        protected JObject defaults;

        public static Modem Create(string kind)
        {
            Modem modem = kind switch
            {
                "plus3" => new Plus3Modem(),
                "litepro" => new LiteProModem(),
                "mini" => new MiniModem(),
                _ => null
            };
            if (modem != null)
            {
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, kind + ".json");
                modem.defaults = JObject.Parse(File.ReadAllText(file));
                modem.Restore();
            }
            return modem;
        }

        /// <summary>Goes back to the factory settings.</summary>
        public abstract void Restore();

        /// <summary>The whole reply to one command as it arrived, line end included.</summary>
        public abstract string Answer(string command);
    }

    /// <summary>
    /// Plus3: the whole configuration as one JSON object; every reply ends with an OK or ERROR line.
    /// </summary>
    internal class Plus3Modem : Modem
    {
        private JObject config;

        public override void Restore()
        {
            config = (JObject)defaults.DeepClone();
        }

        public override string Answer(string command)
        {
            command = command.TrimEnd('\r', '\n');
            try
            {
                if (command == "AT")
                    return "OK\r\n";
                if (command == "AT@CONFIG?")
                    return config.ToString(Formatting.Indented) + "\r\nOK\r\n";
                if (command.StartsWith("AT@CONFIG="))
                {
                    config = JObject.Parse(command["AT@CONFIG=".Length..]);
                    return "OK\r\n";
                }
                if (command.StartsWith("AT@DEFCONFIG="))
                {
                    defaults = JObject.Parse(command["AT@DEFCONFIG=".Length..]);
                    return "OK\r\n";
                }
                if (command == "AT@RESTORE")
                {
                    Restore();
                    return "OK\r\n";
                }
            }
            catch (JsonException)
            {
            }
            return "ERROR\r\n";
        }
    }

    /// <summary>
    /// LitePro: AT@CFG reads and writes one named setting at a time behind a password; replies are
    /// lines that end with "OK" or "ERROR", with at least one line before it.
    /// </summary>
    internal class LiteProModem : Modem
    {
        private JObject settings;
        private string portSet;

        public override void Restore()
        {
            settings = (JObject)defaults["settings"].DeepClone();
            portSet = (string)defaults["info"]["port-set"];
        }

        private static string Reply(params string[] lines)
        {
            return "\r\n" + string.Join("\r\n", lines) + "\r\n";
        }

        private bool Allowed(string password)
        {
            return password == (string)settings["MPWD"] || password == (string)settings["UPWD"];
        }

        public override string Answer(string command)
        {
            command = command.TrimEnd('\r', '\n');
            JToken info = defaults["info"];
            // Echo off: answered with the echo of the command itself, so that a line stands before OK.
            if (command == "ATE0")
                return Reply("ATE0", "OK");
            if (command == "ATI")
                return Reply("Product:" + info["model"], "S/N: " + info["sn"], "IMEI: " + info["imei"], "IMSI: " + info["imsi"],
                    "Ver: " + info["version"] + " (" + info["build"] + ")", "Time:" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "OK");
            if (command == "AT@PORT?")
                return Reply("@PORT: " + portSet, "OK");
            if (command.StartsWith("AT@PORT=1,"))
            {
                portSet = command["AT@PORT=1,".Length..];
                return Reply("@PORT: " + portSet, "OK");
            }
            if (command == "AT@GPRSINFO")
                return Reply("@GPRSINFO: " + settings["APN1"] + " 1", "USER=\"" + info["gprs-user"] + "\"", "PASS=\"" + info["gprs-password"] + "\"",
                    "STATE: CONNECTED", "IP: " + info["ip"], "OK");
            if (command == "AT@SERVCONN" || command == "AT@SERVSHUT")
            {
                settings["SERVERDEBUG"] = command == "AT@SERVCONN" ? "1" : "0";
                return Reply(command[2..], "OK");
            }

            // The commands below carry the password: AT@CFG=<0|1>,<password>,<name>[,"<value>"],
            // AT@CONNECT=<password>,<server>, AT@RESTORE=<password>,DEFAULT.
            int equals = command.IndexOf('=');
            if (equals < 0)
                return Reply("UNKNOWN COMMAND", "ERROR");
            string name = command[..equals];
            string[] parts = command[(equals + 1)..].Split(new[] { ',' }, name == "AT@CFG" ? 4 : 2);
            int passwordAt = name == "AT@CFG" ? 1 : 0;
            if (parts.Length <= passwordAt + 1)
                return Reply("UNKNOWN COMMAND", "ERROR");
            if (!Allowed(parts[passwordAt]))
                return Reply("ACCESS DENIED", "ERROR");
            if (name == "AT@CONNECT" && (parts[1] == "1" || parts[1] == "2"))
                return Reply("@CONNECT: " + settings["SERVER" + parts[1]], "OK");
            if (name == "AT@RESTORE" && parts[1] == "DEFAULT")
            {
                Restore();
                return Reply("@RESTORE: DEFAULT", "OK");
            }
            if (name != "AT@CFG" || settings[parts[2]] == null)
                return Reply("UNKNOWN PARAMETER", "ERROR");
            if (parts[0] == "0")
                return Reply("@CFG: " + parts[2] + ",0," + settings[parts[2]], "OK");
            if (parts[0] == "1" && parts.Length == 4)
            {
                settings[parts[2]] = parts[3].Trim('"');
                return Reply("@CFG: " + parts[2] + ",1", "OK");
            }
            return Reply("UNKNOWN COMMAND", "ERROR");
        }
    }

    /// <summary>
    /// Mini: AT@&lt;password&gt;;&lt;command&gt; with the whole configuration as JSON, and AT@OTA=
    /// followed by a firmware zip.
    /// </summary>
    internal class MiniModem : Modem
    {
        private JObject settings;
        private string password;

        public override void Restore()
        {
            settings = (JObject)defaults["settings"].DeepClone();
            password = (string)defaults["password"];
        }

        public override string Answer(string command)
        {
            if (command.StartsWith("AT@OTA="))
            {
                string image = command["AT@OTA=".Length..];
                return image.StartsWith("PK\u0003\u0004") ? "OK\r\n" : "ERROR\r\n";
            }
            command = command.TrimEnd('\r', '\n');
            int semicolon = command.IndexOf(';');
            if (!command.StartsWith("AT@") || semicolon < 0)
                return "ERROR\r\n";
            if (command[3..semicolon] != password)
                return "ERROR: Incorrect password.\r\n";
            string order = command[(semicolon + 1)..];
            JToken info = defaults["info"];
            JToken product = settings["product"];
            switch (order)
            {
                case "J":
                    return settings.ToString(Formatting.None) + "\r\nOK\r\n";
                case "I":
                    return "Model: " + product["model"] + "\r\nFirmware: " + product["firmware"] + "\r\nSN: " + product["sn"]
                        + "\r\nSignal: " + info["signal"] + "\r\nTime: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "\r\nOK\r\n";
                case "G":
                    return "GSM: " + info["gsm"] + "\r\nOperator: " + info["operator"] + "\r\nAPN: " + settings["apn"]["manual-apn"] + "\r\nOK\r\n";
                case "C0":
                case "C1":
                    return "Connecting to " + settings["servers"][order[1] - '0']["IP"] + "\r\nOK\r\n";
                case "RESTORE":
                    Restore();
                    return "OK\r\n";
            }
            try
            {
                if (order.StartsWith("J="))
                {
                    settings = JObject.Parse(order[2..]);
                    return "OK\r\n";
                }
            }
            catch (JsonException)
            {
                return "ERROR\r\n";
            }
            if (order.StartsWith("PS=") && order.Length > 3)
            {
                password = order[3..];
                return "OK\r\n";
            }
            return "ERROR\r\n";
        }
    }
}
