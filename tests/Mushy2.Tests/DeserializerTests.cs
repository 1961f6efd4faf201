/*
 * Checks that plain ASCII text, which no parser decodes, leaves the control unrendered on its hex
 * tab and shows it as hex bytes followed by a text column.
 */
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Mushy2.Tests {
    public class DeserializerTests {

        [Fact]
        public void BytesShowInTheHexView() {
            Deserializer deserializer = Host.Load(Encoding.ASCII.GetBytes("hello world"));
            // HexViewBytes is private and is fed the control's private rawBytes field, both
            // reached by reflection.
            string hex = (string)Host.Call(deserializer, "HexViewBytes", Host.Field<byte[]>(deserializer, "rawBytes"));
            Assert.Contains("68 65 6C 6C 6F 20 77 6F 72 6C 64", hex);
            Assert.Contains("hello world<br>", hex);
        }

        [Fact]
        public void UndecodableBytesSelectTheHexTab() {
            Deserializer deserializer = Host.Load(Encoding.ASCII.GetBytes("hello world"));
            Assert.False(Host.Rendered(deserializer));
            Assert.Same(Host.Field<TabPage>(deserializer, "tabHex"), Host.Field<TabControl>(deserializer, "tabControl1").SelectedTab);
        }
    }
}
