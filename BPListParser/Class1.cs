/*
 * Parses a property list, taken from bytes or read from a file path, with plist-cil and turns its
 * object tree into plain .NET values kept for ReturnEntireDictionary and FindKey. ParseBPList must
 * run first. It stores the two flags that TranslateData reads during the recursive Translate walk,
 * so each parse uses the flags passed to that call. Dictionaries become Dictionary<object,
 * object>, arrays and sets become lists, and numbers become bool, double or long. With protobuf
 * attempts on, data blobs that decode are replaced by the protobuf parser's result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Claunia.PropertyList;

namespace BPListParser {
    /*Decodes binary and XML property lists (plist-cil) into the types that the Deserializer control renders*/
    public class Class1 {

        private object rootDictionary;
        private bool attemptProtobuf;
        private bool showAlternates;

        public void ParseBPList(byte[] data, string path, bool attemptProtobuf, bool showAlternates) {
            // Data given as bytes wins; the path is read only when data is null.
            if (data == null) {
                data = File.ReadAllBytes(path);
            }
            // These flags are set before Translate runs because TranslateData reads them partway
            // through the walk.
            this.attemptProtobuf = attemptProtobuf;
            this.showAlternates = showAlternates;
            rootDictionary = Translate(PropertyListParser.Parse(data));
        }

        public object ReturnEntireDictionary() {
            return rootDictionary;
        }

        /// <summary>
        /// The bool is ignored, and the path takes backslash-separated keys and indexes, for
        /// example "$objects\3".
        /// </summary>
        public object FindKey(string path, bool unused) {
            return KeyPath.Find(rootDictionary, path);
        }

        private object Translate(NSObject value) {
            switch (value) {
                case NSDictionary dictionary:
                    /*An XML plist writes a UID as a dict holding only CF$UID*/
                    if (dictionary.Count == 1 && dictionary.ObjectForKey("CF$UID") is NSNumber uidNumber && uidNumber.isInteger()) {
                        // This gives the same pair shape as a binary UID, so both plist formats
                        // render a UID alike.
                        return new KeyValuePair<string, Int64>("CF$UID", uidNumber.ToLong());
                    }
                    Dictionary<object, object> result = new Dictionary<object, object>();
                    foreach (KeyValuePair<string, NSObject> item in dictionary) {
                        result[item.Key] = Translate(item.Value);
                    }
                    return result;
                case NSArray array:
                    return array.Select(Translate).ToList();
                case NSSet set:
                    return set.AllObjects().Select(Translate).ToList();
                case NSString text:
                    return text.Content;
                case NSNumber number:
                    // Booleans are checked first and reals second, and anything left is read as a
                    // long.
                    if (number.isBoolean()) {
                        return number.ToBool();
                    }
                    if (number.isReal()) {
                        return number.ToDouble();
                    }
                    return number.ToLong();
                case NSDate date:
                    return date.Date;
                case NSData data:
                    return TranslateData(data.Bytes);
                case UID uid:
                    // The unsigned UID is cast to Int64 to fit the same pair type as the XML form.
                    return new KeyValuePair<string, Int64>("CF$UID", (Int64)uid.ToUInt64());
            }
            // This is reached for any type the switch does not list, and for null, where the name
            // is empty.
            throw new InvalidDataException("Unsupported plist object " + value?.GetType().Name);
        }

        private object TranslateData(byte[] bytes) {
            /*"Attempt Protobuf in BPList": show data that decodes as a message as that message*/
            if (attemptProtobuf) {
                try {
                    // Data that parses is replaced by the nested parser's dictionary, with
                    // alternates shown or not as passed to ParseBPList.
                    ProtobufParser.Class1 protobuf = new ProtobufParser.Class1();
                    protobuf.ParseProtobuf(bytes, null, showAlternates);
                    return protobuf.ReturnEntireDictionary();
                }
                catch (IOException) {
                }
            }
            // Raw bytes are returned when protobuf attempts are off or the parser threw an
            // IOException; other exceptions propagate.
            return bytes;
        }
    }
}
