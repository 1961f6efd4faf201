/*
 * Drives the control's toolbar buttons and page callbacks against a binary plist written from
 * BPListTests.Sample. It checks the raw-bytes export, expand and collapse, search highlighting and
 * clearing, key numbering, the status label and floating panel, and the loading of zero-prefixed
 * plists and PNG bytes. Save dialogs are answered by a WinForms timer that finds the modal dialog
 * and types the file name into it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Claunia.PropertyList;
using Xunit;

namespace Mushy2.Tests {
    public class ToolbarTests {

        private static Deserializer Sample() {
            // The sample is written with plist-cil's binary writer, so loading goes through the
            // binary plist path.
            return Host.Load(BinaryPropertyListWriter.WriteToArray(BPListTests.Sample()));
        }

        /*Answers the next file dialog with the given name, as a person would*/
        private static void AnswerDialog(string fileName) {
            // A WinForms timer ticks on the UI thread, so it still fires inside the dialog's modal
            // message loop.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) => {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(form => form.Modal);
                if (dialog == null) {
                    return;
                }
                // The timer stops once a modal form is found, so each call answers exactly one
                // dialog.
                timer.Stop();
                Control[] controls = All(dialog).ToArray();
                // The editable combo box holds the file name, and the "&" mnemonic marker is
                // stripped before comparing the button text.
                controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                controls.OfType<Button>().First(button => button.Text.Replace("&", "") == "Save").PerformClick();
            };
            timer.Start();
        }

        private static System.Collections.Generic.IEnumerable<Control> All(Control parent) {
            // This is depth first, with each child listed before its own descendants.
            return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        [Fact]
        public void SavePListWritesTheRawBytes() {
            Deserializer deserializer = Sample();
            // A unique temp file name keeps runs apart, and the file is deleted at the end.
            string target = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".plist");
            AnswerDialog(target);
            Host.Click(deserializer, "btnExportPList");
            // The export must match the loaded input byte for byte.
            Assert.Equal(Host.Field<byte[]>(deserializer, "rawBytes"), File.ReadAllBytes(target));
            File.Delete(target);
        }
    
        [Fact]
        public void ExpandAllShowsAndCollapseAllHidesTheChildRows() {
            Deserializer deserializer = Sample();
            // Before expanding, child rows are written into the tree HTML hidden with
            // display:none.
            Assert.Contains("|c\" style=\"display:none;\"", Host.Tree(deserializer));
            Host.Click(deserializer, "btnExpandAll");
            Assert.DoesNotContain("display:none", Host.Tree(deserializer));
            Host.Click(deserializer, "btnCollapseAll");
            Assert.Contains("|c\" style=\"display:none;\"", Host.Tree(deserializer));
        }

        [Fact]
        public void SearchHighlightsMatchesAndClearRemovesThem() {
            Deserializer deserializer = Sample();
            // Uppercase "HELL" finds the lowercase "hell" inside "hello", so matching ignores case
            // and counts one hit.
            Host.Field<ToolStripTextBox>(deserializer, "txtSearch").Text = "HELL";
            Host.Click(deserializer, "btnSearch");
            Assert.Equal("1 Hits", Host.Field<ToolStripLabel>(deserializer, "lblFoundNeedles").Text);
            Assert.Contains("background-color:#00FFFF;\">hell</span>o", Host.Tree(deserializer));

            Host.Click(deserializer, "btnClearSearch");
            Assert.Equal("", Host.Field<ToolStripTextBox>(deserializer, "txtSearch").Text);
            Assert.Equal("Search", Host.Field<ToolStripLabel>(deserializer, "lblFoundNeedles").Text);
            Assert.DoesNotContain("#00FFFF", Host.Tree(deserializer));
        }

        [Fact]
        public void AddNumbersTogglesTheIndexBeforeKeys() {
            Deserializer deserializer = Sample();
            // Numbering is on after loading, so this first click removes the "0) " prefix and the
            // second click restores it.
            Host.Click(deserializer, "btnAddNumbers");
            Assert.DoesNotContain(") name", Host.Tree(deserializer));
            Assert.Contains(">name", Host.Tree(deserializer));
            Host.Click(deserializer, "btnAddNumbers");
            Assert.Contains("0) name", Host.Tree(deserializer));
        }

        [Fact]
        public void PageCallsReachTheHost() {
            Deserializer deserializer = Sample();
            deserializer.FindForm().Show();
            // The URL-escaped "%24" comes back as "$" and the slashes as backslashes, giving the
            // label "\$objects\3".
            deserializer.CallParent("/%24objects/3");
            deserializer.CallParent("wait");
            deserializer.CallParent("continue");
            Assert.Equal(@"\$objects\3", Host.LastLabel);

            Panel panel = Host.Field<Panel>(deserializer, "pnlFloatingPanel");
            deserializer.CallOut("<tr><td>7</td></tr>", 20);
            Assert.True(panel.Visible);
            deserializer.CallOff();
            Assert.False(panel.Visible);
            // After btnUIDEmbed is clicked, the same CallOut no longer shows the floating panel.
            Host.Click(deserializer, "btnUIDEmbed");
            deserializer.CallOut("<tr><td>7</td></tr>", 20);
            Assert.False(panel.Visible);
            deserializer.FindForm().Close();
        }

        [Fact]
        public void ZeroPrefixIsSkippedAndPngShowsAsImage() {
            byte[] plist = BinaryPropertyListWriter.WriteToArray(BPListTests.Sample());
            // Four zero bytes in front of the plist still let it render.
            Assert.True(Host.Rendered(Host.Load(new byte[4].Concat(plist).ToArray())));

            // These are the eight bytes of the PNG signature, and the hex view shows them as an
            // inline image whose base64 is iVBORw0KGgo=.
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            string hex = (string)Host.Call(Host.Load(png), "HexViewBytes", png);
            Assert.Contains("<img src=\"data:image/png;", hex);
            Assert.Contains("iVBORw0KGgo=\" />", hex);
        }
    }
}
