/*
 * Tests the LitePro pages against a Modem of kind litepro: reading every parameter, connecting to
 * each server, showing GPRS details, writing only the edited parameters and restoring defaults.
 * Tests that only read share one window through the LiteProSession fixture, which opens the port
 * and reads once with password 1234. Tests that write or restore start their own Modem and window,
 * so the device state they change stays out of the shared session.
 */
using System.Reflection;
using Xunit;

namespace DravoTro.Tests
{
    internal static class LiteProForm
    {
        public static void Open(Window w, Modem modem)
        {
            w.Open("lite_Pro", modem.Port);
        }

        /// <summary>
        /// Leaves the port open; success is judged by the status text alone, so a wrong password or
        /// a failed exchange stops the test here.
        /// </summary>
        public static void Read(Window w, string password)
        {
            w.Set("LP_Pass", password);
            w.Click("readSet");
            Assert.Equal("LitePro: Параметры успешно прочитаны", w.Text("toolStripStatusLabel1"));
        }
    }

    /// <summary>One read, which takes a few minutes, for the jobs that change nothing.</summary>
    public sealed class LiteProSession : IDisposable
    {
        private readonly Modem modem = new Modem("litepro");

        internal Window Window { get; private set; }

        public LiteProSession()
        {
            UI.Run(() =>
            {
                // Window is assigned on the UI thread, but UI.Run waits, so it is set when the
                // constructor returns; xUnit builds this fixture once for the whole class.
                Window = new Window();
                LiteProForm.Open(Window, modem);
                LiteProForm.Read(Window, "1234");
            });
        }

        public void Dispose()
        {
            // Disposing the window closes the port, so it runs first, on the UI thread, before the
            // modem process is killed.
            UI.Run(() => Window.Dispose());
            modem.Dispose();
        }
    }

    public class LiteProTests : IClassFixture<LiteProSession>
    {
        private readonly Window w;

        public LiteProTests(LiteProSession session)
        {
            w = session.Window;
        }

        [Fact]
        public void ReadFillsEveryField()
        {
            UI.Run(() =>
            {
                Assert.Equal(new[] { "GSM LitePro", "LP-000233", "2.1.5", "30", "internet", "", "3", "0", "4001", "lers.example.org:5000", "backup.example.org:5001" },
                    new[] { "LPModel", "LPSerial", "LPVers", "wdtLP", "APN1", "statAPNText", "timezoneLP", "LP_curr_port_set", "servLPport", "servLP1", "servLP2" }.Select(w.Text));
                Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d$", w.Text("LP_curr_time"));
                Assert.Equal(new[] { "+79001112233,+79001112234", "", "60", "", "+79005556677,+79005556678", "+7900", "+79001112233" },
                    new[] { "GCServLP1", "GCServLP2", "pingLP", "cgiLP", "csdinLP", "csdprefLP", "whitesmsLP" }.Select(w.Text));
                Assert.True(w.Control<CheckBox>("apnModeLP").Checked);
                Assert.True(w.Control<CheckBox>("constConn").Checked);
                Assert.Equal(1, w.Control<ComboBox>("timemodeLP").SelectedIndex);
                Assert.Equal(new[] { "08:00", "20:00", "15", "1", "21:00", "22:00", "30", "2" },
                    new[] { "LP_R1_start", "LP_R1_end", "LP_R1_per", "LP_R1_serv", "LP_R2_start", "LP_R2_end", "LP_R2_per", "LP_R2_serv" }.Select(w.Text));
                var sets = w.Control<DataGridView>("portSetList3");
                Assert.Equal(new object[] { "1,9600,8,n,1,0", "1,4800,8,e,1,0" }, new[] { sets.Rows[0].Cells[1].Value, sets.Rows[1].Cells[1].Value });

                // With the configuration as read, the servers page shows groupBox17; the write
                // test expects the reverse after LPServ_MouseClick.
                w.Control<Button>("servers").PerformClick();
                Assert.True(w.Control<GroupBox>("groupBox17").Visible);
                Assert.False(w.Control<GroupBox>("groupBox21").Visible);
            });
        }

        [Fact]
        public void ConnectsToEachServer()
        {
            UI.Run(() =>
            {
                w.Click("connectServ1");
                Assert.Equal("Подключение к SERVER1...", w.Text("toolStripStatusLabel1"));
                w.Click("connectServ2");
                Assert.Equal("Подключение к SERVER2...", w.Text("toolStripStatusLabel1"));
            });
        }

        [Fact]
        public void GprsInfoShowsApnAndAddress()
        {
            UI.Run(() =>
            {
                w.Click("GPRSInfo");
                Assert.Equal("internet:gdata:gdata", w.Text("currAPNLP"));
                Assert.Equal("100.64.12.7", w.Text("currIP"));
            });
        }
    }

    /// <summary>
    /// No fixture here: each test changes the device, so it starts its own Modem and window and
    /// reads afresh.
    /// </summary>
    public class LiteProWriteTests
    {
        [Fact]
        public void OnlyEditedParametersAreWrittenAndComeBackWithTheNewPassword()
        {
            using var modem = new Modem("litepro");
            UI.Run(() =>
            {
                using var w = new Window();
                LiteProForm.Open(w, modem);
                LiteProForm.Read(w, "1234");
                // Typed sets the text and the Modified flag, as typing would; Edited sets the text
                // and raises Validated, as focus leaving would. Between them they cover the two
                // ways this test marks a field as changed.
                void Typed(string name, string text)
                {
                    w.Set(name, text);
                    w.Control<TextBox>(name).Modified = true;
                }
                void Edited(string name, string text)
                {
                    w.Set(name, text);
                    w.Validate(name);
                }
                Edited("wdtLP", "45");
                Edited("servLPport", "5005");
                Edited("timezoneLP", "5");
                Typed("APN1", "m2m.lp");
                Typed("GCServLP2", "+79003334455,+79003334456");
                Typed("csdprefLP", "+7911");
                // Eighty 12-character numbers joined by 79 commas make a 1039-character whitelist
                // that must read back unchanged.
                string whitelist = string.Join(",", Enumerable.Range(0, 80).Select(i => $"+7900{i:0000000}"));
                Typed("whitesmsLP", whitelist);
                // servLP1 gets new text with neither Modified nor Validated, and the read-back
                // still shows the old server, so unmarked edits are not written.
                w.Set("servLP1", "not.sent.example.org");
                // Clearing rule 2's start and end and validating its period empties rule 2; rule 3
                // is filled and committed the same way, by validating its period control.
                w.Set("LP_R2_start", "");
                w.Set("LP_R2_end", "");
                w.Validate("LP_R2_per");
                w.Set("LP_R3_start", "09:00");
                w.Set("LP_R3_end", "10:00");
                w.Control<NumericUpDown>("LP_R3_per").Value = 20;
                w.Set("LP_R3_serv", "2");
                w.Validate("LP_R3_per");
                // Two clicks on the second list's header leave its rows where they are.
                var headerClick = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                for (int i = 0; i < 2; i++)
                    headerClick.Invoke(w.Control<DataGridView>("portSetList2"), new object[] { new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                // Double-clicking row 2 of the second list is expected to make LP_curr_port_set
                // read back as 15 instead of 0.
                w.Raise("portSetList2_CellDoubleClick", new DataGridViewCellEventArgs(0, 2));
                var sets = w.Control<DataGridView>("portSetList3");
                // Row 2 of portSetList3 refuses editing while row 1 accepts it; row 1's new text
                // is checked after the read-back, with row 0 unchanged.
                sets.CurrentCell = sets.Rows[2].Cells[1];
                Assert.False(sets.BeginEdit(false));
                sets.CurrentCell = sets.Rows[1].Cells[1];
                Assert.True(sets.BeginEdit(false));
                sets.EditingControl.Text = "1,2400,8,n,1,0";
                Assert.True(sets.EndEdit());
                w.Set("LP_NewPass", "4321");
                // Raised before the write; after the read-back the servers page shows groupBox21
                // instead of groupBox17.
                w.Raise("LPServ_MouseClick", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                w.Click("writeSet");
                Assert.Equal("LitePro: Параметры успешно записаны", w.Text("toolStripStatusLabel1"));
                Assert.Equal("Открыть порт", w.Text("connect"));

                w.Set("LP_NewPass", "");
                w.Click("connect");
                LiteProForm.Read(w, "4321");
                Assert.Equal(new[] { "45", "5005", "5", "m2m.lp", "+79003334455,+79003334456", "+7911", "lers.example.org:5000", "15" },
                    new[] { "wdtLP", "servLPport", "timezoneLP", "APN1", "GCServLP2", "csdprefLP", "servLP1", "LP_curr_port_set" }.Select(w.Text));
                Assert.Equal("+79001112233,+79001112234", w.Text("GCServLP1"));
                Assert.Equal(whitelist, w.Text("whitesmsLP"));
                Assert.Equal(new[] { "09:00", "10:00", "20", "2" }, new[] { "LP_R3_start", "LP_R3_end", "LP_R3_per", "LP_R3_serv" }.Select(w.Text));
                LitePro lite = w.Get<LitePro>("modemLitePro");
                // LPRules holds one text per rule: rule 1 unchanged, rule 2 emptied, rule 3 built
                // from its start, end, period and server fields.
                Assert.Equal(new[] { "2,*,*,08:00,20:00,15,1", "", "2,*,*,09:00,10:00,20,2" }, lite.LPRules.Take(3));
                Assert.Equal(new object[] { "1,9600,8,n,1,0", "1,2400,8,n,1,0" }, new[] { sets.Rows[0].Cells[1].Value, sets.Rows[1].Cells[1].Value });
                w.Control<Button>("servers").PerformClick();
                Assert.True(w.Control<GroupBox>("groupBox21").Visible);
                Assert.False(w.Control<GroupBox>("groupBox17").Visible);
            });
        }

        [Fact]
        public void RestoreBringsBackTheDefaults()
        {
            using var modem = new Modem("litepro");
            // Another client sets WDT to 45 before the form opens, so restore has a non-default
            // value to undo.
            modem.Send("AT@CFG=1,1234,WDT,\"45\"\n");
            UI.Run(() =>
            {
                using var w = new Window();
                LiteProForm.Open(w, modem);
                LiteProForm.Read(w, "1234");
                Assert.Equal("45", w.Text("wdtLP"));

                // After restore, a read with 1234 shows wdtLP at 30, the same value the fixture's
                // read sees.
                Assert.True(w.Get<LitePro>("modemLitePro").LitePro_restore_defaults());
                LiteProForm.Read(w, "1234");
                Assert.Equal("30", w.Text("wdtLP"));
            });
        }
    }
}
