using System.Collections;

namespace BPListParser {
    /*The FindKey walk of BPListParser and ProtobufParser (this file is compiled into both)*/
    internal static class KeyPath {

        /*Follows a backslash-separated path of dictionary keys and list indexes; null where it leads nowhere*/
        internal static object Find(object node, string path) {
            foreach (string part in path.Split('\\')) {
                if (node is IDictionary dictionary) {
                    object next = null;
                    foreach (DictionaryEntry entry in dictionary) {
                        if (entry.Key.ToString() == part) {
                            next = entry.Value;
                        }
                    }
                    node = next;
                }
                else if (node is IList list && int.TryParse(part, out int index) && index >= 0 && index < list.Count) {
                    node = list[index];
                }
                else {
                    return null;
                }
            }
            return node;
        }
    }
}
