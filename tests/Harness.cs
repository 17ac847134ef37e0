using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Xunit;

namespace DravoTro.Tests
{
    /// <summary>
    /// Windows Forms under Mono wants one UI thread: every test runs its form work here.
    /// </summary>
    internal static class UI
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static UI()
        {
            var thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action action)
        {
            Exception failure = null;
            using var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                try
                {
                    action();
                    Application.DoEvents();
                }
                catch (Exception e)
                {
                    failure = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                }
                finally
                {
                    done.Set();
                }
            });
            done.Wait();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }
    }

    /// <summary>
    /// The main window as the program starts it, with its controls and handlers reached by name.
    /// Create, use and dispose it inside UI.Run.
    /// </summary>
    internal sealed class Window : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public Form1 Form { get; }

        public Window(params string[] args)
        {
            Form = new Form1(args);
            Form.Show();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(Form1).GetField(name, Members).GetValue(Form);
        }

        public T Control<T>(string name) where T : Control
        {
            return Get<T>(name);
        }

        public string Text(string name)
        {
            object item = Get<object>(name);
            return item is ToolStripItem strip ? strip.Text : ((Control)item).Text;
        }

        public void Set(string name, string text)
        {
            Control<Control>(name).Text = text;
        }

        /// <summary>Runs the handler that the designer wires to the event, as a click would.</summary>
        public void Raise(string handler, EventArgs args = null)
        {
            typeof(Form1).GetMethod(handler, Members).Invoke(Form, new object[] { Form, args ?? EventArgs.Empty });
            Application.DoEvents();
        }

        public void Click(string button)
        {
            Raise(button + "_Click");
        }

        /// <summary>Chooses the modem by its button, types the port and opens it.</summary>
        public void Open(string modemButton, string port)
        {
            Control<Button>(modemButton).PerformClick();
            Set("comport", port);
            Click("connect");
        }

        /// <summary>Focus leaves the control after an edit.</summary>
        public void Validate(string name)
        {
            typeof(Control).GetMethod("OnValidated", Members).Invoke(Control<Control>(name), new object[] { EventArgs.Empty });
        }

        /// <summary>Calls a method of a modem object that the form holds.</summary>
        public object Call(string modem, string method, params object[] args)
        {
            object target = Get<object>(modem);
            return target.GetType().GetMethod(method).Invoke(target, args);
        }

        public void Dispose()
        {
            Get<COMPortLogic>("connector").closePort();
            Form.Dispose();
        }
    }

    /// <summary>
    /// The modem stand-in of the given kind behind a pseudo-terminal made by socat; with no kind,
    /// a pseudo-terminal where no device answers.
    /// </summary>
    internal sealed class Modem : IDisposable
    {
        private readonly Process socat;

        public string Port { get; } = Path.Combine(Path.GetTempPath(), "dravotro-" + Guid.NewGuid().ToString("N"));

        public Modem(string kind)
        {
            string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ModemStub.exe");
            string device = kind == null ? "-u" : "";
            string other = kind == null ? "OPEN:/dev/null" : $"\"EXEC:mono {stub} {kind}\"";
            socat = Process.Start(new ProcessStartInfo("socat", $"{device} pty,link={Port},raw,echo=0 {other}") { UseShellExecute = false });
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
                Thread.Sleep(50);
            Thread.Sleep(300);
        }

        /// <summary>Another client on the same line sends one command, as a terminal would.</summary>
        public void Send(string command)
        {
            var line = new COMPortLogic();
            Assert.True(line.openPort(Port));
            line.port.Write(command);
            Thread.Sleep(500);
            line.closePort();
        }

        public void Dispose()
        {
            if (!socat.HasExited)
                socat.Kill();
            socat.WaitForExit();
        }
    }
}
