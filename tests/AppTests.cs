/*
 * Checks main-window behaviour that needs at most an open port: the factory-config button tied to
 * the -se argument, which page each modem and menu button shows, refreshing the port list, and
 * opening and closing a port. All form work runs inside UI.Run, with controls and handlers reached
 * by field name through Window. The port test starts its Modem before UI.Run, so the device
 * outlives the window.
 */
using System.IO.Ports;
using Xunit;

namespace DravoTro.Tests
{
    public class AppTests
    {
        [Fact]
        public void FactoryConfigButtonShowsOnlyWithSe()
        {
            UI.Run(() =>
            {
                using (var w = new Window())
                {
                    Assert.False(w.Control<Button>("writeConf").Visible);
                    Assert.False(w.Control<TabControl>("modemsTab").Visible);
                }
                // Passing -se as a start argument, which Window hands to Form1, is what makes the
                // factory-config button appear.
                using (var w = new Window("-se"))
                    Assert.True(w.Control<Button>("writeConf").Visible);
            });
        }

        [Fact]
        public void ModemButtonsShowTheirPagesAndTheMenuSwitchesThem()
        {
            UI.Run(() =>
            {
                using var w = new Window();
                void Press(string button) => w.Control<Button>(button).PerformClick();
                int Page(string tabs) => w.Control<TabControl>(tabs).SelectedIndex;

                Press("plus3");
                Assert.True(w.Control<TabControl>("modemsTab").Visible);
                Assert.Equal(0, Page("modemsTab"));
                Assert.False(w.Control<Button>("whitelists").Visible);
                // With plus3 chosen, servers sits at 156 and diinputs at 208, one 52-pixel step
                // apart; once gsm_Mini hides ports, servers is expected one step higher, at 104.
                Assert.Equal(new[] { 156, 208 }, new[] { w.Control<Button>("servers").Top, w.Control<Button>("diinputs").Top });
                // Each modem has its own menu tab control, and the same menu buttons switch
                // whichever one belongs to the chosen modem.
                foreach (var (button, page) in new[] { ("ports", 1), ("servers", 2), ("diinputs", 3), ("device", 0) })
                {
                    Press(button);
                    Assert.Equal(page, Page("submenusTab"));
                }

                Press("lite_Pro");
                Assert.Equal(1, Page("modemsTab"));
                Assert.False(w.Control<Button>("diinputs").Visible);
                Assert.True(w.Control<Button>("whitelists").Visible);
                foreach (var (button, page) in new[] { ("ports", 1), ("servers", 2), ("whitelists", 3), ("device", 0) })
                {
                    Press(button);
                    Assert.Equal(page, Page("subMenuLP"));
                }

                Press("gsm_Mini");
                Assert.Equal(2, Page("modemsTab"));
                Assert.False(w.Control<Button>("ports").Visible);
                Assert.Equal(104, w.Control<Button>("servers").Top);
                Press("servers");
                Assert.Equal(1, Page("subMenuMini"));
                Press("device");
                Assert.Equal(0, Page("subMenuMini"));
            });
        }

        [Fact]
        public void RefreshListsThePorts()
        {
            UI.Run(() =>
            {
                using var w = new Window();
                // The stale entry must be gone after refresh, and the comparison with the sorted
                // system names requires the list to be rebuilt in sorted order.
                w.Control<ComboBox>("comport").Items.Add("stale");
                w.Click("comrefr");
                string[] ports = SerialPort.GetPortNames();
                Array.Sort(ports);
                Assert.Equal(ports, w.Control<ComboBox>("comport").Items.Cast<string>());
            });
        }

        [Fact]
        public void OpenPortButtonOpensAndClosesThePort()
        {
            using var modem = new Modem("litepro");
            UI.Run(() =>
            {
                using var w = new Window();
                // A path with -missing appended does not exist, so opening fails and the status
                // shows that path, the error text and a trailing space.
                w.Open("lite_Pro", modem.Port + "-missing");
                Assert.Equal(modem.Port + "-missing Ошибка открытия порта ", w.Text("toolStripStatusLabel1"));

                w.Set("comport", modem.Port);
                w.Click("connect");
                Assert.Equal(modem.Port + " порт открыт", w.Text("toolStripStatusLabel1"));
                Assert.Equal("Закрыть порт", w.Text("connect"));
                Assert.True(w.Get<COMPortLogic>("connector").isPortOpened());

                w.Click("connect");
                Assert.Equal("Открыть порт", w.Text("connect"));
                Assert.False(w.Get<COMPortLogic>("connector").isPortOpened());
            });
        }
    }
}
