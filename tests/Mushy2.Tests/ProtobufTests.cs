/*
 * Writes raw protobuf messages with CodedOutputStream and checks how the Deserializer renders
 * them. By default each field lists every reading its wire type allows, such as uint, sint or
 * float, and after btnShowPBAlts each field shows one reading under its field number. The file
 * also covers a binary plist nested in a length-delimited field and malformed messages that must
 * not render.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Claunia.PropertyList;
using Google.Protobuf;
using Xunit;

namespace Mushy2.Tests {
    public class ProtobufTests {

        /// <summary>
        /// CodedOutputStream buffers its writes, so Flush has to come before ToArray or the array
        /// may be short.
        /// </summary>
        internal static byte[] Message(Action<CodedOutputStream> write) {
            MemoryStream stream = new MemoryStream();
            CodedOutputStream output = new CodedOutputStream(stream);
            write(output);
            output.Flush();
            return stream.ToArray();
        }

        /// <summary>
        /// Each wire type appears once, and field 6 is written twice so that both values have to
        /// survive; field 7's bytes are not valid UTF-8.
        /// </summary>
        internal static readonly byte[] Sample = Message(output => {
            output.WriteTag(1, WireFormat.WireType.Varint);
            output.WriteUInt64(150);
            output.WriteTag(2, WireFormat.WireType.Fixed32);
            output.WriteFloat(1.5f);
            output.WriteTag(3, WireFormat.WireType.Fixed64);
            output.WriteDouble(2.25);
            output.WriteTag(4, WireFormat.WireType.LengthDelimited);
            output.WriteString("hello");
            output.WriteTag(5, WireFormat.WireType.LengthDelimited);
            output.WriteBytes(ByteString.CopyFrom(new byte[] { 0x08, 0x07 }));
            output.WriteTag(6, WireFormat.WireType.Varint);
            output.WriteUInt64(11);
            output.WriteTag(6, WireFormat.WireType.Varint);
            output.WriteUInt64(12);
            output.WriteTag(7, WireFormat.WireType.LengthDelimited);
            output.WriteBytes(ByteString.CopyFrom(new byte[] { 0xFF, 0xFE }));
        });

        [Fact]
        public void MessageGivesFieldsWithAndWithoutAlternates() {
            Deserializer deserializer = Host.Load(Sample);
            string tree = Host.Tree(deserializer);
            foreach (string reading in new[] { ") uint", ") int", ") sint", ") fixed32", ") float", ") fixed64", ") double", ") message", ") string", ") bytes" }) {
                Assert.Contains(reading, tree);
            }

            /*A second click while the reparse runs is not taken*/
            ToolStripItem alternates = Host.Field<ToolStripItem>(deserializer, "btnShowPBAlts");
            // The second click comes before the reparse finishes and is expected to be ignored;
            // Host.Wait then blocks until the tree is ready.
            alternates.PerformClick();
            alternates.PerformClick();
            Host.Wait(deserializer);
            tree = Host.Tree(deserializer);
            Assert.DoesNotContain(") uint", tree);
            // Entries are expected as "index) field number", so the repeated field 6 appears at
            // index 5.
            foreach (string text in new[] { "0) 1", ">150<", "1) 2", ">1.5<", ">2.25<", ">hello<", "4) 5", ">7<", "5) 6", ">11<", ">12<", "FF FE" }) {
                Assert.Contains(text, tree);
            }
            // The XML view uses field numbers as its keys.
            Assert.Contains("&ltkey></span>6<", Host.Xml(deserializer));
        }

        [Fact]
        public void EmbeddedPListIsShownAsABlock() {
            NSDictionary plist = new NSDictionary();
            plist.Add("inner", new NSString("x"));
            Deserializer deserializer = Host.Load(Message(output => {
                output.WriteTag(1, WireFormat.WireType.LengthDelimited);
                // The plist bytes are expected to be recognised inside field 1 and shown as an
                // embedded block.
                output.WriteBytes(ByteString.CopyFrom(BinaryPropertyListWriter.WriteToArray(plist)));
            }));
            string tree = Host.Tree(deserializer);
            Assert.Contains("Embedded BPList", tree);
            Assert.Contains(") inner", tree);
        }

        [Theory]
        [InlineData(new byte[] { 0x08, 0x01, 0x02, 0x00 })]
        [InlineData(new byte[] { 0x0E, 0x01 })]
        [InlineData(new byte[] { 0x0A, 0x05, 0x01 })]
        [InlineData(new byte[] { 0x08, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x01 })]
        public void InvalidFieldsAreNotRendered(byte[] data) {
            // Every malformed case is expected to be rejected as a whole rather than rendered in
            // part.
            Assert.False(Host.Rendered(Host.Load(data)));
        }
    }
}
