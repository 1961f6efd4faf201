/*
 * Decodes hand-written hex TSAF blobs and checks the tree and XML views they render. Each blob
 * begins with the shared Header, and Hex turns the spaced text into bytes; broken blobs must not
 * render.
 */
using System;
using System.Linq;
using Xunit;

namespace Mushy2.Tests {
    public class TSAFTests {

        /// <summary>
        /// The spaces only group the bytes for reading, because Hex strips them.
        /// </summary>
        private const string Header = "54534146030003000100000000000000 07000000";

        /*The example of shared/TSAF.md*/
        private const string Example = Header + "2b085400 0861626300 086e616d6500 0f05 08726174696e6700"
            + "0b01000000 2b085500 0878797a00 0502 00 086974656d7300 00";

        /// <summary>
        /// Hex reads pairs of digits after removing spaces; an odd length drops the last digit
        /// because Length / 2 truncates, so "abc" gives only 0xAB.
        /// </summary>
        internal static byte[] Hex(string hex) {
            hex = hex.Replace(" ", "");
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        [Fact]
        public void ExampleBlobGivesItsObjects() {
            Deserializer deserializer = Host.Load(Hex(Example));
            string tree = Host.Tree(deserializer);
            // The nested object U is expected to number its own entries from 0 again.
            foreach (string text in new[] { "0) T", "0) name", ">abc<", "1) rating", ">5<", "2) items", "0) U", ">xyz<" }) {
                Assert.Contains(text, tree);
            }
        }

        [Fact]
        public void EveryTokenKindIsDecoded() {
            /*value 05 00 ("K"), enums 2d/2e, float 1.5, date 0 (2001-01-01), false, true*/
            Deserializer deserializer = Host.Load(Hex(Header + "2b084b00 0500 08726566 00 2d07 0865 00 2e08 0866 00"
                + "13000000 0000c03f 08666c00 30 0000000000000000 086400 0d 086e00 02 087900 00"));
            string tree = Host.Tree(deserializer);
            // The date is formatted with DateTime.ToString, so the expected text follows the
            // current culture exactly as the renderer's output does.
            foreach (string text in new[] { "0) ref", ">K<", "1) e", ">7<", "2) f", ">8<", "3) fl", ">1.5<", "4) d", ">" + new DateTime(2001, 1, 1).ToString() + "<", ">False<", ">True<" }) {
                Assert.Contains(text, tree);
            }
            Assert.Contains("&ltinteger></span>7<", Host.Xml(deserializer));
            Assert.Contains("&ltreal></span>1.5<", Host.Xml(deserializer));
        }

        [Theory]
        [InlineData(Header + "2b085400 0f")]
        [InlineData(Header + "2b085400 ff 086100 00")]
        [InlineData(Header + "2b085400 0505 086100 00")]
        public void BrokenBlobsAreNotRendered(string hex) {
            // Each truncated or malformed blob is expected to be rejected outright rather than
            // rendered in part.
            Assert.False(Host.Rendered(Host.Load(Hex(hex))));
        }
    }
}
