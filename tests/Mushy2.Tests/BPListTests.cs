/*
 * Builds property lists in code, writes them with BinaryPropertyListWriter or as XML text, loads
 * the bytes through Host into a Deserializer, and checks the HTML tree and escaped XML views that
 * come back. Sample supplies one value of each common plist type, and KeyedArchive supplies a
 * small archive whose UIDs index into $objects. The UID test clicks menu buttons in sequence: UIDs
 * start as ShowUID links, btnUIDEmbed inlines the referenced objects, and btnUIDFloat restores
 * links, with each button expected to uncheck the other.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Claunia.PropertyList;
using Google.Protobuf;
using Xunit;

namespace Mushy2.Tests {
    public class BPListTests {

        /// <summary>
        /// Each entry exercises a different renderer path, so one load covers every type the first
        /// two tests check; the date is UTC so that any local-time conversion still falls in 2020.
        /// </summary>
        internal static NSDictionary Sample() {
            NSDictionary root = new NSDictionary();
            root.Add("name", new NSString("hello"));
            root.Add("count", new NSNumber(42));
            root.Add("ratio", new NSNumber(1.5));
            root.Add("flag", new NSNumber(true));
            root.Add("when", new NSDate(new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc)));
            root.Add("blob", new NSData(new byte[] { 0x00, 0x01, 0xFF }));
            root.Add("list", new NSArray(new NSString("a"), new NSNumber(7)));
            return root;
        }

        /// <summary>
        /// UID 1 at the top points at $objects[1], the dictionary, whose UIDs 2 and 3 point at
        /// "someKey" and "NSDictionaryClass"; slot 0 holds the "$null" string.
        /// </summary>
        internal static NSDictionary KeyedArchive() {
            NSDictionary top = new NSDictionary();
            top.Add("root", new UID(1UL));
            NSDictionary dictionary = new NSDictionary();
            dictionary.Add("NS.keys", new NSArray(new UID(2UL)));
            dictionary.Add("$class", new UID(3UL));
            NSDictionary archive = new NSDictionary();
            archive.Add("$top", top);
            archive.Add("$objects", new NSArray(new NSString("$null"), dictionary, new NSString("someKey"), new NSString("NSDictionaryClass")));
            return archive;
        }

        [Fact]
        public void BinaryPListGivesTreeAndXml() {
            Deserializer deserializer = Host.Load(BinaryPropertyListWriter.WriteToArray(Sample()));
            Assert.True(Host.Rendered(deserializer));
            string tree = Host.Tree(deserializer);
            // Keys are expected as "index) name", values inside cell tags, and data as spaced
            // uppercase hex.
            foreach (string text in new[] { ") name", "hello", ") count", ">42<", ">1.5<", ">True<", "00 01 FF", ") list", ">7<" }) {
                Assert.Contains(text, tree);
            }
            Assert.Contains("2020", tree);
            string xml = Host.Xml(deserializer);
            // The XML view is matched in its escaped form, with each tag's markup closed by
            // </span> before the value.
            foreach (string text in new[] { "&ltdict>", "&ltkey></span>name<", "&ltstring></span>hello<", "&ltinteger></span>42<", "&ltreal></span>1.5<", "&ltbool></span>True<", "&ltarray>" }) {
                Assert.Contains(text, xml);
            }
        }

        [Fact]
        public void XmlPListGivesTheSameTree() {
            // The whole tree strings are compared, so any difference in how the binary and XML
            // readers type a value fails this test.
            string binaryTree = Host.Tree(Host.Load(BinaryPropertyListWriter.WriteToArray(Sample())));
            string xmlTree = Host.Tree(Host.Load(Encoding.UTF8.GetBytes(Sample().ToXmlPropertyList())));
            Assert.Equal(binaryTree, xmlTree);
        }
    
        /// <summary>
        /// Splitting "a x b x" on "x" gives three pieces, so the count is two.
        /// </summary>
        private static int Count(string text, string part) {
            return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
        }

        [Fact]
        public void KeyedArchiveShowsUIDsAndEmbedsTheirObjects() {
            Deserializer deserializer = Host.Load(BinaryPropertyListWriter.WriteToArray(KeyedArchive()));
            string tree = Host.Tree(deserializer);
            // The $ in $objects is expected percent-encoded as %24 in the link path.
            Assert.Contains("ShowUID('/%24objects/3');", tree);
            Assert.Contains("ShowUID('/%24objects/2');", tree);
            // While UIDs float, the class name appears only at its own $objects slot.
            Assert.Equal(1, Count(tree, "NSDictionaryClass"));
            string xml = Host.Xml(deserializer);
            Assert.Contains("&ltkey></span>CF$UID<", xml);
            Assert.Contains("&ltinteger></span>3<", xml);

            // Once embedded, each target also appears where its UID stood, so the class name and
            // "someKey" each appear twice.
            Host.Click(deserializer, "btnUIDEmbed");
            Assert.False(Host.Field<ToolStripMenuItem>(deserializer, "btnUIDFloat").Checked);
            tree = Host.Tree(deserializer);
            Assert.DoesNotContain("ShowUID('/", tree);
            Assert.Equal(2, Count(tree, "NSDictionaryClass"));
            Assert.Equal(2, Count(tree, "someKey"));
            Host.Click(deserializer, "btnUIDFloat");
            Assert.False(Host.Field<ToolStripMenuItem>(deserializer, "btnUIDEmbed").Checked);
            // Back in float mode, the $class UID cell shows its raw number 3.
            Assert.Contains("HideUID('');\">3</td>", Host.Tree(deserializer));

            // XML stores a UID as a dict with a single CF$UID key, and this form is expected to be
            // linked like a binary UID.
            xml = "<?xml version=\"1.0\"?><plist version=\"1.0\"><dict><key>$objects</key><array><string>$null</string>"
                + "<dict><key>$class</key><dict><key>CF$UID</key><integer>2</integer></dict></dict><string>Cls</string></array></dict></plist>";
            Assert.Contains("ShowUID('/%24objects/2');", Host.Tree(Host.Load(Encoding.UTF8.GetBytes(xml))));

            /*An object that refers to itself is embedded once*/
            NSDictionary node = new NSDictionary();
            // UID 1 refers to this node's own $objects slot, so embedding it would never end; the
            // test expects a link at that point instead.
            node.Add("self", new UID(1UL));
            NSDictionary cyclic = new NSDictionary();
            cyclic.Add("$objects", new NSArray(new NSString("$null"), node));
            deserializer = Host.Load(BinaryPropertyListWriter.WriteToArray(cyclic));
            Host.Click(deserializer, "btnUIDEmbed");
            Assert.Contains("ShowUID('/%24objects/1');", Host.Tree(deserializer));
        }

        [Fact]
        public void ProtobufInDataFollowsTheAttemptButton() {
            NSDictionary root = new NSDictionary();
            // With protobuf attempts on, these bytes are expected to show the parsed value 150.
            root.Add("payload", new NSData(new byte[] { 0x08, 0x96, 0x01 }));
            Deserializer deserializer = Host.Load(BinaryPropertyListWriter.WriteToArray(root));
            Assert.Contains(">150<", Host.Tree(deserializer));

            // After both clicks, the payload is expected only as raw hex.
            Host.Click(deserializer, "btnPBinBP");
            Host.Click(deserializer, "btnShowPBAlts");
            Assert.DoesNotContain(">150<", Host.Tree(deserializer));
            Assert.Contains("08 96 01", Host.Tree(deserializer));
        }
    }
}
