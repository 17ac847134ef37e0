/*
 * Tests the Mini pages against a Modem of kind mini: reading a large configuration, writing
 * parameters and reading them back under a new password, connecting to each server, restoring
 * defaults and accepting firmware updates. Each test starts its own modem and window. Open, Read
 * and Reopen chain the steps: choose gsm_Mini, open the port, then read with a password, failing
 * unless the success status appears.
 */
using System.IO.Compression;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DravoTro.Tests
{
    public class MiniTests
    {
        private static void Open(Window w, Modem modem, string password = "1234")
        {
            w.Open("gsm_Mini", modem.Port);
            Read(w, password);
        }

        private static void Read(Window w, string password)
        {
            w.Set("MiniPassw", password);
            w.Click("readSet");
            Assert.Equal("GSMMini: Параметры успешно прочитаны", w.Text("toolStripStatusLabel1"));
        }

        /// <summary>
        /// Used after a write, which leaves the port closed; clicking connect reopens it before the
        /// read.
        /// </summary>
        private static void Reopen(Window w, string password)
        {
            // The stand-in takes a command without a newline once the line has been quiet.
            Thread.Sleep(500);
            w.Click("connect");
            Read(w, password);
        }

        [Fact]
        public void ReadFillsTheForm()
        {
            using var modem = new Modem("mini");
            // A device whose configuration also keeps an event log answers with several kilobytes.
            var settings = (JObject)JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mini.json")))["settings"];
            // i % 60 cycles the minutes through 0 to 59, so every entry keeps a valid time.
            settings["log"] = new JArray(Enumerable.Range(0, 100).Select(i => new JObject { ["event"] = "power on", ["time"] = $"2026-12-01 08:{i % 60:00}:00" }));
            // Sent as compact JSON after the password prefix, before the window exists, so the
            // form's read sees the enlarged configuration.
            modem.Send("AT@1234;J=" + settings.ToString(Formatting.None));
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                Assert.Equal(new[] { "GSM Mini", "1.3.0", "MN-000871", "23", "internet", "MTS", "30", "internet", "9600", "8", "N", "1", "60" },
                    new[] { "miniModel", "miniVers", "miniSerial", "miniSgnlLev", "miniCurrAPN", "miniMOper", "miniWDT", "miniAPN", "miniSpeed", "miniDataBit", "miniParity", "miniStopBit", "miniCsdTimeout" }.Select(w.Text));
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", w.Text("miniCurrTime"));
                Assert.Equal(new[] { "lers.example.org:5000", "backup.example.org:5001" }, new[] { "miniServer1", "miniServer2" }.Select(w.Text));
                Assert.True(w.Control<CheckBox>("miniServEn1").Checked);
                Assert.False(w.Control<CheckBox>("miniServEn2").Checked);
                Assert.Equal(new[] { "9001112233", "", "9101234567", "" }, new[] { "miniWhlst1", "miniWhlst2", "miniServ0Whlst1", "miniServ1Whlst1" }.Select(w.Text));
                Assert.Equal(new[] { "08:00", "20:00", "30", "21:00", "23:00", "" },
                    new[] { "miniServ0Rlstart1", "miniServ0Rlend1", "miniServ0Rlper1", "miniServ0Rlstart2", "miniServ0Rlend2", "miniServ0Rlper2" }.Select(w.Text));
            });
        }

        [Fact]
        public void WrittenParametersComeBackWithTheNewPassword()
        {
            using var modem = new Modem("mini");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                w.Set("MiniNewPassw", "5678");
                w.Set("miniWDT", "45");
                w.Set("miniAPN", "m2m.mini");
                w.Set("miniSpeed", "19200");
                w.Set("miniDataBit", "7");
                // Index 1 of the parity and stop-bit lists reads back as E and 2.
                w.Control<ComboBox>("miniParity").SelectedIndex = 1;
                w.Control<ComboBox>("miniStopBit").SelectedIndex = 1;
                w.Set("miniServer2", "third.example.org:7000");
                w.Control<CheckBox>("miniServEn2").Checked = true;
                w.Set("miniWhlst2", "9002223344");
                w.Set("miniServ0Whlst2", "9103334455");
                w.Set("miniServ1Whlst1", "9113334455");
                w.Set("miniServ1Rlstart1", "10:00");
                w.Set("miniServ1Rlend1", "11:00");
                w.Set("miniServ1Rlper1", "5");
                // Clearing this start is expected to empty entry 1 of get_Mini_Server1Rules, while
                // the first rule's start, 08:00, survives.
                w.Set("miniServ0Rlstart2", "");
                w.Set("miniCsdTimeout", "90");
                w.Click("writeSet");
                // StartsWith allows for more text after the success message.
                Assert.StartsWith("Mini: Параметры успешно записаны", w.Text("toolStripStatusLabel1"));
                // The write closes the port, as the connect button's label shows, which is why
                // Reopen follows.
                Assert.Equal("Открыть порт", w.Text("connect"));

                Reopen(w, "5678");
                Assert.Equal(new[] { "45", "m2m.mini", "19200", "7", "E", "2", "third.example.org:7000", "90" },
                    new[] { "miniWDT", "miniAPN", "miniSpeed", "miniDataBit", "miniParity", "miniStopBit", "miniServer2", "miniCsdTimeout" }.Select(w.Text));
                Assert.True(w.Control<CheckBox>("miniServEn2").Checked);
                // Whitelist entries already present are kept alongside the ones added.
                Assert.Equal(new[] { "9001112233", "9002223344", "9101234567", "9103334455", "9113334455" },
                    new[] { "miniWhlst1", "miniWhlst2", "miniServ0Whlst1", "miniServ0Whlst2", "miniServ1Whlst1" }.Select(w.Text));
                Assert.Equal(new[] { "10:00", "11:00", "5", "08:00" }, new[] { "miniServ1Rlstart1", "miniServ1Rlend1", "miniServ1Rlper1", "miniServ0Rlstart1" }.Select(w.Text));
                // Call reaches the modem object by reflection, here through the getter of its
                // Mini_Server1Rules property.
                Assert.Equal("", ((string[])w.Call("modemMini", "get_Mini_Server1Rules"))[1]);
            });
        }

        [Fact]
        public void ConnectSendsEachServer()
        {
            using var modem = new Modem("mini");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                // The test reads the device's replies straight from the form's port after each
                // click.
                var port = w.Get<COMPortLogic>("connector").port;
                w.Click("miniConnect1");
                Assert.Equal("Подключение к SERVER1...", w.Text("toolStripStatusLabel1"));
                // The wait lets the device answer; ReadExisting returns only what has arrived and
                // does not block.
                Thread.Sleep(500);
                // The reply names the server address from the configuration, so each button must
                // send its own server.
                Assert.Contains("Connecting to lers.example.org:5000", port.ReadExisting());
                w.Click("miniConnect2");
                Assert.Equal("Подключение к SERVER2...", w.Text("toolStripStatusLabel1"));
                Thread.Sleep(500);
                Assert.Contains("Connecting to backup.example.org:5001", port.ReadExisting());
            });
        }

        [Fact]
        public void RestoreBringsBackTheDefaults()
        {
            using var modem = new Modem("mini");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                w.Set("miniAPN", "m2m.mini");
                w.Set("MiniNewPassw", "5678");
                w.Click("writeSet");
                Reopen(w, "5678");
                Assert.Equal("m2m.mini", w.Text("miniAPN"));

                // Mini_RestoreDef returns true on success and leaves the port open. After a quiet
                // wait, the read succeeds with the original 1234, which shows the password was
                // restored too.
                Assert.True((bool)w.Call("modemMini", "Mini_RestoreDef"));
                Thread.Sleep(500);
                Read(w, "1234");
                Assert.Equal("internet", w.Text("miniAPN"));
            });
        }

        [Fact]
        public void UpdateTakesOnlyAZip()
        {
            using var modem = new Modem("mini");
            // GetTempFileName creates each file empty, so the third file reaches the update as a
            // zero-byte file.
            string zip = Path.GetTempFileName();
            string text = Path.GetTempFileName();
            string empty = Path.GetTempFileName();
            // The entry writer and then the archive are disposed before the update runs, which
            // completes the zip on disk.
            using (var archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
            using (var entry = new StreamWriter(archive.CreateEntry("firmware.bin").Open()))
                entry.Write("firmware 1.4.0");
            File.WriteAllText(text, "firmware 1.4.0");
            UI.Run(() =>
            {
                using var w = new Window();
                Open(w, modem);
                // Only the archive is accepted; the text file with the same content and the empty
                // file are both rejected.
                Assert.True((bool)w.Call("modemMini", "Mini_Update", zip));
                Assert.False((bool)w.Call("modemMini", "Mini_Update", text));
                Assert.False((bool)w.Call("modemMini", "Mini_Update", empty));
            });
            File.Delete(zip);
            File.Delete(text);
            File.Delete(empty);
        }
    }
}
