using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using SolneLio.SecureCopy.SCYCore;

namespace SolneLio.SecureCopy.DataBaseViewer
{
    public static class Program
    {
        /// <summary>
        /// Starts the viewer with the settings file beside the program. The command line is a log
        /// database to show, or --delete or --export followed by one.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(Start(new ConfigurationManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Viewer.settings")), args));
        }

        /// <summary>
        /// Builds the window around a LogsForm given oConfigManager, then asks it, through
        /// oConfigManager, for what the command line names.
        /// </summary>
        public static Form Start(ConfigurationManager oConfigManager, string[] args)
        {
            LogsForm oLogsForm = new LogsForm();
            oLogsForm.Dock = DockStyle.Fill;

            Form oForm = new Form();
            oForm.Text = "SolneLio Secure Copy Log Viewer";
            oForm.ClientSize = new Size(900, 650);
            oForm.Controls.Add(oLogsForm);

            oLogsForm.InitializeConfigurationManager(oConfigManager, new SOLVLicenseManager());

            if (args.Length == 2 && args[0] == "--delete")
            {
                oConfigManager.RequestLogDelete(Path.GetFullPath(args[1]));
            }
            else if (args.Length == 2 && args[0] == "--export")
            {
                oConfigManager.RequestLogExport(Path.GetFullPath(args[1]));
            }
            else if (args.Length == 1)
            {
                oConfigManager.SelectLog(Path.GetFullPath(args[0]));
            }

            return oForm;
        }
    }
}
