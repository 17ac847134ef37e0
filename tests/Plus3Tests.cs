/*
 * Drives the Plus3 settings window through the UI helpers, one scenario per test. Each test
 * creates a Modem, opens a Window inside UI.Run and connects it with Open, which must come before
 * Read. Read must come before any parameter value is checked. The tests then set or click named
 * controls and assert on their texts, visibility and selection, or on the Plus3 object fetched
 * with Get. The modems and windows are disposed by using at the end of each test; the last test
 * also creates and deletes two temporary files.
 */
using System.Drawing;
using Xunit;

namespace DravoTro.Tests
{
    public class Plus3Tests
    {
        /// <summary>
        /// Passes the "plus3" kind and the modem's port to the window; the clicks and reads below
        /// need this connection first.
        /// </summary>
        private static void Open(Window w, Modem modem)
        {
            w.Open("plus3", modem.Port);
        }

        /// <summary>
        /// Asserts on the status label right after readSet, so a failed read stops the test here
        /// rather than at some later value check.
        /// </summary>
        private static void Read(Window w)
        {
            w.Click("readSet");
            Assert.Equal("Plus3 параметры успешно прочитаны", w.Text("toolStripStatusLabel1"));
        }

        [Fact]
        public void OpenHandshakesAndClosesAgainWithNoDevice()
        {
            using var modem = new Modem("plus3");
            using var silent = new Modem(null);
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                Assert.Equal("Закрыть порт", w.Text("connect"));
                Assert.True(w.Get<COMPortLogic>("connector").isPortOpened());
                // Clicking connect while the port is open closes it, so the second Open below
                // starts from a closed port.
                w.Click("connect");

                // Against the modem built with null, the window reports a connection error, sets
                // the button text back and leaves the port closed.
                Open(w, silent);
                Assert.Equal("Plus3 ошибка подключения к устройству", w.Text("toolStripStatusLabel1"));
                Assert.Equal("Открыть порт", w.Text("connect"));
                Assert.False(w.Get<COMPortLogic>("connector").isPortOpened());
            });
        }

        [Fact]
        public void ReadFillsEveryPage()
        {
            using var modem = new Modem("plus3");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                Read(w);
                // Assert.Equal compares the two sequences element by element, so each expected
                // value must sit in the same position as its control name.
                Assert.Equal(new[] { "GSM Plus3", "P3-000417", "3.2.4", "internet", "gdata", "gdata" },
                    new[] { "model", "SN", "version", "textAPN", "textUS", "textPSW" }.Select(w.Text));
                Assert.True(w.Control<Button>("diinputs").Enabled);
                Assert.Equal(new[] { "9600", "19200", "2400", "8", "8", "7", "1", "1", "2", "5V", "12V", "3.3V" },
                    new[] { "speed1", "speed2", "speed3", "databit1", "databit2", "databit3", "stopbit1", "stopbit2", "stopbit3", "volt1", "volt2", "volt3" }.Select(w.Text));
                // The parity and control combos are checked by SelectedIndex, not by their text.
                Assert.Equal(new[] { 0, 1, 2, 0, 0, 1 },
                    new[] { "parity1", "parity2", "parity3", "control1", "control2", "control3" }.Select(n => w.Control<ComboBox>(n).SelectedIndex));
                // The third whitelist slot reads back as an empty string, not a missing value.
                Assert.Equal(new[] { "9001112233", "9004445566", "" }, new[] { "textWhlstCSD1", "textWhlstCSD2", "textWhlstCSD3" }.Select(w.Text));
                Assert.Equal("120", w.Text("csdTime"));
                Assert.Equal("192.168.0.10", w.Text("textServIP"));
                Assert.Equal("255.255.255.0", w.Text("textServMask"));
                Assert.Equal(4001, w.Control<NumericUpDown>("textTCPport").Value);
                Assert.Equal("lers.example.org:5000", w.Text("addr0"));
                Assert.Equal("backup.example.org:5001", w.Text("addr1"));
                // Colours are compared through ToArgb because Color equality also looks at whether
                // the colour is named, so Color.LightGray would not equal FromArgb of the same
                // value.
                Assert.Equal(Color.FromArgb(192, 255, 192).ToArgb(), w.Control<TextBox>("addr0").BackColor.ToArgb());
                Assert.Equal(Color.LightGray.ToArgb(), w.Control<TextBox>("addr1").BackColor.ToArgb());
            });
        }

        [Fact]
        public void ServersPageFollowsTheModeAndItsButtons()
        {
            using var modem = new Modem("plus3");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                // Before a read there is no mode: neither mode's groups are shown.
                w.Control<Button>("servers").PerformClick();
                Assert.False(w.Control<GroupBox>("groupBox8").Visible);
                Assert.False(w.Control<GroupBox>("groupBox12").Visible);

                Read(w);
                w.Control<Button>("servers").PerformClick();
                // After a read, the server page shows groupBox6 and addr9 and hides groupBox9.
                Assert.True(w.Control<GroupBox>("groupBox6").Visible);
                Assert.True(w.Control<TextBox>("addr9").Visible);
                Assert.False(w.Control<GroupBox>("groupBox9").Visible);

                // Switching to tcpServer hides the client address controls, shows the three server
                // groups and sets Plus_servMode to 1. The tcpClient click sets it back to 0.
                w.Click("tcpServer");
                Assert.False(w.Control<GroupBox>("groupBox6").Visible);
                Assert.False(w.Control<TextBox>("addr0").Visible);
                Assert.True(w.Control<GroupBox>("groupBox8").Visible && w.Control<GroupBox>("groupBox9").Visible && w.Control<GroupBox>("groupBox12").Visible);
                Assert.Equal(1, w.Get<Plus3>("modemPlus3").Plus_servMode);
                w.Click("tcpClient");
                Assert.Equal(0, w.Get<Plus3>("modemPlus3").Plus_servMode);
            });
        }

        [Fact]
        public void ServerEditorShowsAndSavesEachServer()
        {
            using var modem = new Modem("plus3");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                Read(w);
                // Selecting server 0 loads its stored settings into the shared editor, with
                // label27 as the heading.
                w.Click("serv0");
                Assert.Equal("Сервер 0", w.Text("label27"));
                Assert.True(w.Control<CheckBox>("servEnable").Checked);
                Assert.Equal("9101234567", w.Text("servWhlst1"));
                Assert.Equal(new[] { "08:00", "20:00", "30", "21:00", "23:00", "" },
                    new[] { "servRuleStart1", "servRuleEnd1", "servRulePer1", "servRuleStart2", "servRuleEnd2", "servRulePer2" }.Select(w.Text));

                // Server 3 starts empty, and the edits below fill every kind of editor field
                // before servSave stores them.
                w.Click("serv3");
                Assert.Equal("", w.Text("textServer"));
                w.Control<CheckBox>("servEnable").Checked = true;
                w.Set("textServer", "third.example.org:7000");
                w.Control<ComboBox>("comDef").SelectedIndex = 2;
                w.Set("servWhlst1", "9031112233");
                w.Set("servWhlst2", "9032223344");
                w.Set("servRuleStart1", "06:30");
                w.Set("servRuleEnd1", "07:45");
                w.Set("servRulePer1", "10");
                w.Click("servSave");

                // Selecting another server and then server 3 again forces the editor to reload, so
                // the asserts below show what was saved, not what was left in the controls.
                w.Click("serv0");
                w.Click("serv3");
                Assert.True(w.Control<CheckBox>("servEnable").Checked);
                Assert.Equal("third.example.org:7000", w.Text("textServer"));
                Assert.Equal(2, w.Control<ComboBox>("comDef").SelectedIndex);
                Assert.Equal(new[] { "9031112233", "9032223344", "" }, new[] { "servWhlst1", "servWhlst2", "servWhlst3" }.Select(w.Text));
                Assert.Equal(new[] { "06:30", "07:45", "10" }, new[] { "servRuleStart1", "servRuleEnd1", "servRulePer1" }.Select(w.Text));
            });
        }

        [Fact]
        public void EachInputKeepsItsOwnSettings()
        {
            using var modem = new Modem("plus3");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                Read(w);
                // The input page opens on input 1; groupBox14 carries its heading.
                w.Control<Button>("diinputs").PerformClick();
                Assert.Equal("Настройки входа 1", w.Text("groupBox14"));
                Assert.Equal(new[] { "SMS", "50", "Door open", "9201112233" }, new[] { "diMode", "diFltr", "diText", "diWhlst1" }.Select(w.Text));
                w.Set("diText", "Alarm");
                w.Set("diWhlst2", "9202223344");

                // Switching to input 2 shows its own values. The input 1 edits above were never
                // saved by a button, yet the later check of input 1 finds them kept.
                w.Click("di2btn");
                Assert.Equal(new[] { "Отключен", "100", "", "" }, new[] { "diMode", "diFltr", "diText", "diWhlst1" }.Select(w.Text));
                w.Set("diFltr", "200");
                w.Set("diWhlst1", "9205556677");

                w.Click("di1btn");
                Assert.Equal(new[] { "Alarm", "9201112233", "9202223344" }, new[] { "diText", "diWhlst1", "diWhlst2" }.Select(w.Text));
                // Input 2 keeps its filter and first whitelist entry, and its second whitelist
                // slot stays empty despite the value set for input 1.
                w.Click("di2btn");
                Assert.Equal(new[] { "200", "9205556677", "" }, new[] { "diFltr", "diWhlst1", "diWhlst2" }.Select(w.Text));
            });
        }

        [Fact]
        public void WrittenParametersComeBackOnRead()
        {
            using var modem = new Modem("plus3");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                Read(w);
                // Each edit touches a different page or control kind, so one write and read-back
                // covers all of them.
                w.Set("textAPN", "m2m.example");
                w.Set("speed1", "115200");
                w.Control<ComboBox>("parity3").SelectedIndex = 0;
                w.Control<ComboBox>("volt3").SelectedIndex = 2;
                w.Set("textWhlstCSD2", "9009998877");
                w.Set("textWhlstCSD3", "9007776655");
                w.Set("csdTime", "90");
                w.Control<NumericUpDown>("textTCPport").Value = 5050;
                w.Click("serv1");
                w.Set("textServer", "second.example.org:6000");
                w.Click("servSave");
                w.Control<Button>("diinputs").PerformClick();
                w.Set("diWhlst2", "9202223344");
                w.Click("di2btn");
                w.Set("diText", "Input 2");
                w.Click("tcpServer");
                w.Click("writeSet");
                // StartsWith allows more text after the success message.
                Assert.StartsWith("Plus3 параметры записаны успешно", w.Text("toolStripStatusLabel1"));
                // After writing, the connect button shows the closed state, so the test reconnects
                // before reading back.
                Assert.Equal("Открыть порт", w.Text("connect"));

                w.Click("connect");
                Read(w);
                // Setting volt3 to index 2 reads back as the text "12V", and the server 1 address
                // saved in the editor appears in addr1.
                Assert.Equal(new[] { "m2m.example", "115200", "12V", "9009998877", "9007776655", "90", "second.example.org:6000" },
                    new[] { "textAPN", "speed1", "volt3", "textWhlstCSD2", "textWhlstCSD3", "csdTime", "addr1" }.Select(w.Text));
                Assert.Equal(0, w.Control<ComboBox>("parity3").SelectedIndex);
                Assert.Equal(5050, w.Control<NumericUpDown>("textTCPport").Value);
                Plus3 plus3 = w.Get<Plus3>("modemPlus3");
                // The number typed as 9202223344 for input 1's second slot comes back with a +7
                // prefix at index [0, 1].
                Assert.Equal("+79202223344", plus3.Plus_DIWhitelist[0, 1]);
                Assert.Equal("Input 2", plus3.Plus_DISMS[1]);
                // The tcpServer click before the write is read back as TCP server mode.
                Assert.True(plus3.modemTCPMode());
            });
        }

        [Fact]
        public void FactoryConfigurationIsWhatRestoreBringsIn()
        {
            using var modem = new Modem("plus3");
            // Two temporary files: a valid factory configuration and a file that is not JSON.
            string factory = Path.GetTempFileName();
            string notJson = Path.GetTempFileName();
            // Copies plus3.json from the test output folder, changing only the version and APN
            // values so that restored values can be told apart from read ones.
            File.WriteAllText(factory, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plus3.json"))
                .Replace("\"3.2.4\"", "\"3.1\"").Replace("\"internet\"", "\"factory.apn\""));
            File.WriteAllText(notJson, "firmware 3.1.9");
            UI.Run(() =>
            {
                using var w = new Window("-se");
                Open(w, modem);
                Plus3 plus3 = w.Get<Plus3>("modemPlus3");
                // Plus3_writeDefConf returns false for the non-JSON file and true for the valid
                // one.
                Assert.False(plus3.Plus3_writeDefConf(notJson));
                Assert.True(plus3.Plus3_writeDefConf(factory));
                Read(w);
                // Storing the factory configuration does not change the device's current APN.
                Assert.Equal("internet", w.Text("textAPN"));

                // After a restore, a read brings in the factory values. With version 3.1 the
                // inputs button is disabled, while the 3.2.4 read in ReadFillsEveryPage had it
                // enabled.
                Assert.True(plus3.Plus3_restore_defaults());
                Read(w);
                Assert.Equal("factory.apn", w.Text("textAPN"));
                Assert.Equal("3.1", w.Text("version"));
                Assert.False(w.Control<Button>("diinputs").Enabled);
            });
            // The temporary files are deleted only after UI.Run returns.
            File.Delete(factory);
            File.Delete(notJson);
        }
    }
}
