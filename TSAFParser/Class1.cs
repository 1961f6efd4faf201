using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TSAFParser {
    /*TSAF, as this parser reads it:
      Header, 20 bytes: "TSAF", uint16 version, uint16 flags, three uint32 (not needed to decode).
      Body from offset 20: one root object. Every token is one byte, then its payload:
        2b  object: a class name (08 or 05), then (value, key) pairs until a 00 byte
        08  UTF-8 string up to a 00 byte; every such string (class names and keys too) joins the string table
        05  1 byte n: entry n of the string table
        0f, 2d, 2e  1 byte: a number or an enum value (byte)
        13  3 padding bytes, then float32 LE
        30  float64 LE seconds after 2001-01-01 00:00:00 UTC (DateTime)
        0b  uint32 LE n, then n values (List<object>)
        0d  false;  02  true
      An object is Dictionary<string, Dictionary<string, object>>: its class name to its fields, in the order written;
      a key written again replaces its value. Any other token, data that ends inside a token, or a 05 past the
      string table is an error.*/
    public class Class1 {

        private static readonly DateTime referenceDate = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private object rootDictionary;
        private byte[] data;
        private int position;
        private List<string> stringTable = new List<string>();

        /// <summary>
        /// When data is null the file at path is read. Version, flags and the three header words
        /// are not checked.
        /// </summary>
        public void ParseTSAF(byte[] data, string path, bool showAlternates) {
            if (data == null) {
                data = File.ReadAllBytes(path);
            }
            if (data.Length < 20 || Encoding.ASCII.GetString(data, 0, 4) != "TSAF") {
                throw new InvalidDataException("Not a TSAF blob");
            }
            this.data = data;
            position = 20;
            // The table is cleared per parse, so reusing the instance restarts string numbering at
            // 0.
            stringTable.Clear();
            if (ReadByte() != 0x2b) {
                throw new InvalidDataException("The root is not an object");
            }
            rootDictionary = ReadObject();
        }

        public object ReturnEntireDictionary() {
            return rootDictionary;
        }

        private object ReadValue(byte token) {
            switch (token) {
                case 0x2b:
                    return ReadObject();
                case 0x08:
                case 0x05:
                    return ReadString(token);
                case 0x0f:
                case 0x2d:
                case 0x2e:
                    // This is the raw byte, 0 to 255; the three tokens are not told apart.
                    return ReadByte();
                case 0x13:
                    // The padding is skipped but still bounds-checked.
                    Take(3);
                    // BitConverter uses the machine byte order, which matches the little-endian
                    // layout only on little-endian hosts.
                    return BitConverter.ToSingle(Take(4), 0);
                case 0x30:
                    // Example: 0.0 gives 2001-01-01 00:00:00 UTC; 86400.0 gives the next day.
                    return referenceDate.AddSeconds(BitConverter.ToDouble(Take(8), 0));
                case 0x0b:
                    // The list grows per item, so a huge count on short data fails in Take instead
                    // of allocating up front.
                    uint count = BitConverter.ToUInt32(Take(4), 0);
                    List<object> array = new List<object>();
                    for (uint i = 0; i < count; i++) {
                        array.Add(ReadValue(ReadByte()));
                    }
                    return array;
                case 0x0d:
                    return false;
                case 0x02:
                    return true;
            }
            throw new InvalidDataException("Unknown token " + token.ToString("x2") + " at offset " + (position - 1));
        }

        private Dictionary<string, Dictionary<string, object>> ReadObject() {
            string className = ReadKey();
            Dictionary<string, object> fields = new Dictionary<string, object>();
            byte token;
            // The value comes before its key; a 00 where a token is expected ends the object.
            while ((token = ReadByte()) != 0) {
                object value = ReadValue(token);
                fields[ReadKey()] = value;
            }
            return new Dictionary<string, Dictionary<string, object>> { { className, fields } };
        }

        private string ReadKey() {
            byte token = ReadByte();
            if (token != 0x08 && token != 0x05) {
                throw new InvalidDataException("Expected a string at offset " + (position - 1));
            }
            return ReadString(token);
        }

        private string ReadString(byte token) {
            if (token == 0x05) {
                // The index is one byte, so only the first 256 strings are reachable.
                int index = ReadByte();
                if (index >= stringTable.Count) {
                    throw new InvalidDataException("String reference " + index + " is past the string table");
                }
                return stringTable[index];
            }
            // The search starts at the current position; 08 00 gives an empty string, which still
            // takes a table entry.
            int end = Array.IndexOf(data, (byte)0, position);
            if (end < 0) {
                throw new InvalidDataException("String runs past the end of the data");
            }
            string text = Encoding.UTF8.GetString(data, position, end - position);
            position = end + 1;
            // Only inline strings join the table; a 05 reference adds nothing.
            stringTable.Add(text);
            return text;
        }

        private byte ReadByte() {
            return Take(1)[0];
        }

        private byte[] Take(int length) {
            if (position + length > data.Length) {
                throw new InvalidDataException("Data ends inside a token");
            }
            byte[] bytes = new byte[length];
            Array.Copy(data, position, bytes, 0, length);
            position += length;
            return bytes;
        }
    }
}
