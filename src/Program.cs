using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Mushy2 {
    static class Program {

        [STAThread]
        private static void Main(string[] args) {
            /*Ask for a file when none is named*/
            if (args.Length == 0) {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                if (openFileDialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                args = openFileDialog.FileNames;
            }

            /*The control loads its parsers by bare file name, so run from the program's own folder*/
            string[] paths = args.Select(Path.GetFullPath).ToArray();
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            Form form = new Form();
            form.Text = "Mushy2";
            form.Size = new System.Drawing.Size(1000, 740);
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            StatusStrip statusStrip = new StatusStrip();
            ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
            statusStrip.Items.Add(statusLabel);

            /*One tab per file: Deserializer, TabPage, TabControl, Form as CallOut expects*/
            foreach (string path in paths) {
                Deserializer deserializer = new Deserializer(null, path);
                deserializer.Dock = DockStyle.Fill;
                deserializer.UpdateLabel = text => statusLabel.Text = text;
                TabPage page = new TabPage(Path.GetFileName(path));
                page.Controls.Add(deserializer);
                tabs.TabPages.Add(page);
            }
            form.Controls.Add(tabs);
            form.Controls.Add(statusStrip);
            Application.Run(form);
        }
    }
}
