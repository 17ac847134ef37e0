namespace DravoTro
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application. The "-se" argument shows the writeConf button.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}
