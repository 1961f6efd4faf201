/*
 * Builds a Deserializer inside a TabPage, TabControl and Form just as Program.Main does, then
 * pumps messages until its BackgroundWorker finishes. Private fields and methods are read or
 * called by reflection using their names. Tests run one at a time because Load changes the
 * process-wide current directory and synchronization context, and LastLabel is static.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mushy2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mushy2.Tests {
    /*Builds the control as Program.Main joins it and reads what it built*/
    internal static class Host {

        /// <summary>
        /// This receives every UpdateLabel text and is shared across tests.
        /// </summary>
        internal static string LastLabel;

        internal static Deserializer Load(byte[] data) {
            // The control loads its parsers by bare file name, so they must be found in the test
            // output folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // With this context, BackgroundWorker completion events are posted to this thread and
            // run by DoEvents in Wait.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Deserializer deserializer = new Deserializer(data, null);
            deserializer.Dock = DockStyle.Fill;
            deserializer.UpdateLabel = text => LastLabel = text;
            TabPage page = new TabPage("file");
            page.Controls.Add(deserializer);
            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add(page);
            Form form = new Form();
            form.Controls.Add(tabs);
            Wait(deserializer);
            return deserializer;
        }

        internal static void Wait(Deserializer deserializer) {
            BackgroundWorker worker = Field<BackgroundWorker>(deserializer, "BG_Runner");
            // This allows at most 2000 rounds of 5 ms, about ten seconds, and then returns whether
            // or not the worker is done.
            for (int i = 0; worker.IsBusy && i < 2000; i++) {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            // One more pump runs a completion handler queued just as IsBusy turned false.
            Application.DoEvents();
        }

        internal static T Field<T>(Deserializer deserializer, string name) {
            // The name must match a private instance field exactly; an unknown name gives a null
            // FieldInfo and a NullReferenceException.
            return (T)typeof(Deserializer).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(deserializer);
        }

        internal static object Call(Deserializer deserializer, string name, params object[] args) {
            return typeof(Deserializer).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(deserializer, args);
        }

        internal static string Tree(Deserializer deserializer) {
            return Field<System.Text.StringBuilder>(deserializer, "html").ToString();
        }

        internal static string Xml(Deserializer deserializer) {
            return Field<System.Text.StringBuilder>(deserializer, "xml").ToString();
        }

        internal static bool Rendered(Deserializer deserializer) {
            return Field<bool>(deserializer, "serializationState");
        }

        internal static void Click(Deserializer deserializer, string item) {
            // The wait follows the click because the click handler may start the background
            // worker.
            Field<ToolStripItem>(deserializer, item).PerformClick();
            Wait(deserializer);
        }
    }
}
