/*
 * Decodes a protobuf wire stream with no schema by reading tags through Google.Protobuf's
 * CodedInputStream and grouping values by field number. The wire type decides how each value is
 * read. A length-delimited payload is tried as an embedded binary plist, then as a nested message,
 * as strict UTF-8 text, and as raw bytes. With showAlternates each value becomes a dictionary of
 * every reading that succeeded, otherwise only the first one. Nested messages recurse through
 * ParseMessage, and embedded plists go through BPListParser, which itself tries its data blobs as
 * protobuf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Google.Protobuf;

namespace ProtobufParser {
    /*Decodes a protobuf message with no schema into the types that the Deserializer control renders*/
    public class Class1 {

        /// <summary>
        /// The second argument makes invalid UTF-8 throw instead of being replaced, and that is how
        /// ReadLengthDelimited drops the "string" reading.
        /// </summary>
        private static readonly Encoding strictUTF8 = new UTF8Encoding(false, true);
        private object rootDictionary;
        private bool showAlternates;

        public void ParseProtobuf(byte[] data, string path, bool showAlternates) {
            if (data == null) {
                data = File.ReadAllBytes(path);
            }
            // This is stored before ParseMessage because every Readings call reads it.
            this.showAlternates = showAlternates;
            rootDictionary = ParseMessage(data);
        }

        public object ReturnEntireDictionary() {
            return rootDictionary;
        }

        public object FindKey(string path, bool unused) {
            // Path parts are field numbers compared as text, so "2\1" means field 2, then field 1
            // of that nested message.
            return BPListParser.KeyPath.Find(rootDictionary, path);
        }

        /*Field number to value, in order of first appearance; a repeated field gathers its values in a list*/
        private Dictionary<int, object> ParseMessage(byte[] data) {
            Dictionary<int, List<object>> fields = new Dictionary<int, List<object>>();
            CodedInputStream input = new CodedInputStream(data);
            uint tag;
            // ReadTag returns 0 once the input is exhausted, which ends the loop.
            while ((tag = input.ReadTag()) != 0) {
                int field = WireFormat.GetTagFieldNumber(tag);
                if (!fields.TryGetValue(field, out List<object> values)) {
                    fields[field] = values = new List<object>();
                }
                // ReadValue consumes exactly the payload for this wire type, leaving the stream at
                // the next tag.
                values.Add(ReadValue(input, WireFormat.GetTagWireType(tag)));
            }
            // A field seen once is unwrapped. If field 1 appears twice and field 2 once, you get 1
            // → list of two and 2 → its value, so a repeated field that occurs only once looks
            // like a scalar.
            return fields.ToDictionary(item => item.Key, item => item.Value.Count == 1 ? item.Value[0] : item.Value);
        }

        private object ReadValue(CodedInputStream input, WireFormat.WireType wireType) {
            switch (wireType) {
                case WireFormat.WireType.Varint:
                    ulong varint = input.ReadUInt64();
                    // "sint" is the zigzag decoding. Varint 3 gives (3 >> 1) ^ -(3 & 1) = 1 ^ -1 =
                    // -2. "int" reinterprets the bits, so 2^64-1 reads as -1.
                    return Readings(varint, new Dictionary<string, object> { { "uint", varint }, { "int", (Int64)varint }, { "sint", (Int64)(varint >> 1) ^ -(Int64)(varint & 1) } });
                case WireFormat.WireType.Fixed64:
                    ulong fixed64 = input.ReadFixed64();
                    // The same eight bytes are reinterpreted as an IEEE double, and that double is
                    // the plain reading.
                    double real = BitConverter.Int64BitsToDouble((Int64)fixed64);
                    return Readings(real, new Dictionary<string, object> { { "fixed64", fixed64 }, { "double", real } });
                case WireFormat.WireType.Fixed32:
                    uint fixed32 = input.ReadFixed32();
                    // The bits are round-tripped through a byte array to reinterpret them as a
                    // float; GetBytes and ToSingle use the same byte order.
                    float single = BitConverter.ToSingle(BitConverter.GetBytes(fixed32), 0);
                    return Readings(single, new Dictionary<string, object> { { "fixed32", fixed32 }, { "float", single } });
                case WireFormat.WireType.LengthDelimited:
                    // ReadBytes reads the length prefix and then that many payload bytes.
                    return ReadLengthDelimited(input.ReadBytes().ToByteArray());
            }
            // Group wire types end up here. ReadLengthDelimited and BPListParser catch
            // IOException, so a payload containing one falls back to its other readings.
            throw new IOException("Wire type " + (int)wireType + " is not read");
        }

        /*Every reading that holds when alternates are shown, else the plain one*/
        private object Readings(object plain, Dictionary<string, object> readings) {
            // Varint 3 gives 3UL plain, or {uint 3, int 3, sint -2} with alternates.
            return showAlternates ? readings : plain;
        }

        private object ReadLengthDelimited(byte[] bytes) {
            // If the plist parse fails, ParseEmbeddedPList returns null and the payload falls
            // through to the other readings.
            if (bytes.Length >= 8 && Encoding.ASCII.GetString(bytes, 0, 8) == "bplist00") {
                object plist = ParseEmbeddedPList(bytes);
                if (plist != null) {
                    return plist;
                }
            }
            Dictionary<string, object> readings = new Dictionary<string, object>();
            try {
                // Google.Protobuf's parse errors derive from IOException, so bytes that are not a
                // valid message simply get no "message" reading.
                readings["message"] = ParseMessage(bytes);
            }
            catch (IOException) {
            }
            try {
                readings["string"] = strictUTF8.GetString(bytes);
            }
            catch (ArgumentException) {
            }
            // "bytes" is always set, so the dictionary is never empty and First always has a
            // value.
            readings["bytes"] = bytes;
            return Readings(readings.Values.First(), readings);
        }

        /*BPListParser references this parser, so it is reached the way the control reaches it*/
        private object ParseEmbeddedPList(byte[] bytes) {
            try {
                // A bare file name resolves against the current directory, which Program.Main and
                // the test host both set to the program's folder.
                Type type = Assembly.LoadFrom("BPListParser.dll").GetType("BPListParser.Class1");
                object instance = Activator.CreateInstance(type);
                // The arguments are the bytes, no path, protobuf attempts on, and this parser's
                // showAlternates, so data inside the plist is tried as protobuf again.
                type.GetMethod("ParseBPList").Invoke(instance, new object[] { bytes, null, true, showAlternates });
                object plist = type.GetMethod("ReturnEntireDictionary").Invoke(instance, new object[] { });
                if (plist is IDictionary dictionary) {
                    // Only a dictionary root gets the "BPList" = true marker, and it is added to
                    // the dictionary that was returned.
                    dictionary["BPList"] = true;
                }
                return plist;
            }
            catch (TargetInvocationException) {
                return null;
            }
        }
    }
}
