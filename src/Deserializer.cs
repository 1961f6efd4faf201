/*
 * Parses a byte buffer through a parser assembly chosen by its first four bytes and shows the
 * result three ways: a hex dump, a collapsible HTML tree and an XML-style listing. The constructor
 * fills the hex tab at once and starts a background worker. The worker loads the parser by
 * reflection, invokes its parse method and fetches the root object. BuildRoot walks that object
 * into the shared html and xml builders, and the completion handler loads both into browser
 * controls. Script in the tree page calls back into this COM-visible control through
 * window.external, and toolbar handlers rebuild the tree from rootDictionary or rerun the parse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Mushy2 {
    [System.Runtime.InteropServices.ComVisible(true)]
    public partial class Deserializer : UserControl {

        //Callback delegate
        public updateLabel UpdateLabel;
        /// <summary>
        /// Signature of the host callback held in UpdateLabel. CallParent invokes it with a hovered
        /// block's path, converted to backslash separators and unescaped. The host must assign
        /// UpdateLabel before the tree page is hovered, since CallParent calls it without a null
        /// check.
        /// </summary>
        public delegate void updateLabel(string labelText);
        public bool returnWhenComplete = false;

        /// <summary>
        /// The parser assembly, its Class1 type and the instance that ran the parse, all set in
        /// BG_Runner_DoWork. HTMLBlockAdder later calls FindKey on this same instance to embed UID
        /// targets, so one object serves both the parse and every later lookup during tree
        /// rebuilds.
        /// </summary>
        private Assembly assembly;
        private Type type;
        private object instance;
        /// <summary>
        /// Extension used by the export dialog's filter, which becomes plist files
        /// (*.plist)|*.plist.
        /// </summary>
        private string mainDataType = "plist";
        /// <summary>
        /// Bytes that are shown and exported. BG_Runner_DoWork replaces them with a shorter copy
        /// when the first byte is zero, so later exports write the trimmed buffer. A rerun applies
        /// the same test again to the already trimmed bytes.
        /// </summary>
        private byte[] rawBytes;
        private string sourceFile;
        /// <summary>
        /// Set true by BuildRoot once a root object exists, and set false by the catch in
        /// BG_Runner_DoWork. The completion handler uses it to choose between the rendered views
        /// and the failure notices.
        /// </summary>
        private bool serializationState = false;
        /// <summary>
        /// When true, dictionary rows in the tree are prefixed with their position among the
        /// rendered children, such as 0) name.
        /// </summary>
        private bool addIndexNumbers = true;
        /// <summary>
        /// Search hit counter, and the source of the anchor_N ids placed on matching leaf values.
        /// btnSearch_Click resets it to zero before each search.
        /// </summary>
        private int foundNeedles = 10;

        /// <summary>
        /// Backslash-joined paths collected by BuildAllKeys: one per key, plus one per leaf value
        /// with the value itself as the last segment. BuildAllKeys appends to it on every
        /// BuildRoot.
        /// </summary>
        private List<string> fullKeys = new List<string>();
        /// <summary>
        /// Text of the tree page. Each BuildAllKeysHTML call clears and rebuilds it, and callers
        /// then copy it into webTreeView.
        /// </summary>
        private StringBuilder html = new StringBuilder();
        /// <summary>
        /// Text of the XML view. BuildRoot clears it and BuildAllKeys fills it.
        /// </summary>
        private StringBuilder xml = new StringBuilder();
        /// <summary>
        /// Current indent depth of the XML view. XMLTabBuilder writes two non-breaking spaces per
        /// level, and every increment in BuildAllKeys has a matching decrement.
        /// </summary>
        private int xmlTabCount = 0;
        /// <summary>
        /// Root object returned by the parser's ReturnEntireDictionary. It goes through the same
        /// type dispatch as any value, so it need not be a dictionary, and every tree rebuild
        /// starts from it.
        /// </summary>
        private object rootDictionary;
        /// <summary>
        /// Paths of UID targets that are currently being expanded inline. HTMLBlockAdder adds a
        /// path before recursing into its target and removes it afterwards. A UID that leads back
        /// to a path still being expanded therefore renders as a jump link instead of recursing
        /// again.
        /// </summary>
        private HashSet<string> embeddingPaths = new HashSet<string>();
        private OpenFileDialog openFileDialog = new OpenFileDialog();
        private BackgroundWorker BG_Runner = new BackgroundWorker();

        /// <summary>
        /// Takes either a file path or an in-memory buffer. A non-null path wins: its file is read
        /// and plistFile is ignored. A null path uses plistFile and leaves sourceFile null.
        /// </summary>
        public Deserializer(byte[] plistFile, string path) {

            InitializeComponent();

            if (path != null) {
                sourceFile = path;
                rawBytes = File.ReadAllBytes(path);
            }
            else {
                sourceFile = path;
                rawBytes = plistFile;
            }

            // Both handlers are attached before RunWorkerAsync, so the worker never runs or
            // completes without them.
            BG_Runner.DoWork += BG_Runner_DoWork;
            BG_Runner.WorkerSupportsCancellation = true;
            BG_Runner.RunWorkerCompleted += BG_Runner_RunWorkerCompleted;

            // The hex view is built synchronously from the untouched input, before any trimming or
            // parsing, so the hex tab has content even when parsing fails.
            PopulateSimpleHexView(rawBytes);
            BG_Runner.RunWorkerAsync();
        }

        /// <summary>
        /// Wraps the HexViewBytes table in a monospace body and loads it into the hex tab's
        /// browser.
        /// </summary>
        private void PopulateSimpleHexView(byte[] rawBytes) {

            StringBuilder rawHexBuilder = new StringBuilder();
            rawHexBuilder.Append("<body style='font-family:Courier New'>");
            rawHexBuilder.Append(HexViewBytes(rawBytes));
            rawHexBuilder.Append("</body>");
            webHexView.DocumentText = rawHexBuilder.ToString();
        }

        /// <summary>
        /// Runs on the worker thread: it trims the buffer, picks a parser by header, parses,
        /// fetches the root and builds both views. Any exception inside the try clears
        /// serializationState, so the completion handler shows failure notices. This includes an
        /// exception thrown by BuildRoot after it has already set the flag true.
        /// </summary>
        private void BG_Runner_DoWork(object sender, DoWorkEventArgs e) {

            /*Check if we're dealing with a PList or BPLIst and re-align if necessary */
            if (rawBytes[0] == 0) {
                // A leading zero byte makes the code drop the first four bytes. Example: a
                // 100-byte buffer starting with 0 becomes a 96-byte copy of bytes 4 through 99.
                // The header read below then starts at the old byte 4.
                byte[] shortenedNSKeyedArchiver = new byte[rawBytes.Length - 4];
                Array.Copy(rawBytes, 4, shortenedNSKeyedArchiver, 0, shortenedNSKeyedArchiver.Length);
                rawBytes = shortenedNSKeyedArchiver;
            }

            /*Grab the byte types of the object we recieved*/
            byte[] header = new byte[4];
            // The first four bytes, read as ASCII, choose the parser. A buffer shorter than four
            // bytes throws here, before the try block is entered.
            for (int i = 0; i < 4; i++) {
                header[i] = rawBytes[i];
            }

            /*Load in our DLL and locate the Class1 type within the appropriate namespace*/
            string methodName = "";
            try {
                // Each case loads a parser assembly by file name relative to the current
                // directory, creates its Class1 through the parameterless constructor, and calls
                // the named parse method by reflection. Method names and argument lists must
                // therefore match the assembly exactly.
                switch (Encoding.ASCII.GetString(header)) {
                    // bpli and <?xm headers both go to the same parser with four arguments: the
                    // bytes, a null, and the btnPBinBP and btnShowPBAlts flags.
                    case "bpli":
                        assembly = Assembly.LoadFrom("BPListParser.dll");
                        type = assembly.GetType("BPListParser.Class1");
                        instance = Activator.CreateInstance(type);
                        methodName = "ParseBPList";
                        type.GetMethod(methodName).Invoke(instance, new object[] { rawBytes, null, btnPBinBP.Checked, btnShowPBAlts.Checked });
                        break;
                    case "<?xm":
                        assembly = Assembly.LoadFrom("BPListParser.dll");
                        type = assembly.GetType("BPListParser.Class1");
                        instance = Activator.CreateInstance(type);
                        methodName = "ParseBPList";
                        type.GetMethod(methodName).Invoke(instance, new object[] { rawBytes, null, btnPBinBP.Checked, btnShowPBAlts.Checked });
                        break;
                    // TSAF headers use a separate parser that takes three arguments and no
                    // btnPBinBP flag.
                    case "TSAF":
                        assembly = Assembly.LoadFrom("TSAFParser.dll");
                        type = assembly.GetType("TSAFParser.Class1");
                        instance = Activator.CreateInstance(type);
                        methodName = "ParseTSAF";
                        type.GetMethod(methodName).Invoke(instance, new object[] { rawBytes, null, btnShowPBAlts.Checked });
                        break;
                    // Any other four-byte header falls to the protobuf parser, which makes it the
                    // fallback for every unmatched format.
                    default:
                        assembly = Assembly.LoadFrom("ProtobufParser.dll");
                        type = assembly.GetType("ProtobufParser.Class1");
                        instance = Activator.CreateInstance(type);
                        methodName = "ParseProtobuf";
                        type.GetMethod(methodName).Invoke(instance, new object[] { rawBytes, null, btnShowPBAlts.Checked });
                        break;
                }

                /*Seeing as the DLL has it's own interpretation of datatypes, we have to extract that info and turn it into a
                 Dictionary<object,object> to translate into HTML and build the Hex code to display in the other tabs*/
                rootDictionary = type.GetMethod("ReturnEntireDictionary").Invoke(instance, new object[] { });
                // BuildRoot runs here on the worker thread, so the html and xml builders are
                // complete before RunWorkerCompleted reads them.
                BuildRoot();
            }
            catch (Exception) {
                // Failures in loading, parsing or rendering all land here. Clearing the flag
                // selects the failure notices in the completion handler.
                serializationState = false;
                BG_Runner.CancelAsync();
            }

        }

        /// <summary>
        /// Runs after DoWork ends, on the UI thread when the worker was started from it. On
        /// failure, both views get a centred notice and the hex tab is selected, since the hex dump
        /// did not depend on parsing. On success, ObjectForScripting is set before DocumentText, so
        /// the page's window.external calls reach CallParent, CallOut, CallOff and JumpToNode on
        /// this control.
        /// </summary>
        private void BG_Runner_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {

            if (!serializationState) {
                webTreeView.DocumentText = "<body align=\"center\" style=\"font-family:Arial;\">Unable to render as TreeView</body>";
                webXML.DocumentText = "<body align=\"center\" style=\"font-family:Arial;\">Unable to render as XML View</body>";
                tabControl1.SelectedTab = tabHex;
            }
            else {
                webTreeView.ObjectForScripting = this;
                webTreeView.DocumentText = html.ToString();
                webXML.DocumentText = xml.ToString();
            }
        }

        /// <summary>
        /// Clears the XML view and renders rootDictionary into both builders. A null root appends a
        /// notice to both and leaves serializationState untouched. Otherwise the flag is set first,
        /// BuildAllKeysHTML replaces html with a collapsed tree, and BuildAllKeys writes the
        /// listing between the body tags opened and closed here.
        /// </summary>
        private void BuildRoot() {
            xml.Clear();
            if (rootDictionary == null) {
                html.Append("<body style='font-family:Courier New'>Unable to serialize data</body>");
                xml.Append("<body style='font-family:Courier New'>Unable to serialize data</body>");
            }
            else {
                serializationState = true;
                xml.Append("<body style='font-family:Courier New'>");
                BuildAllKeysHTML("", rootDictionary, false, null);
                BuildAllKeys("", rootDictionary);
                xml.Append("</body>");
            }
        }

        /// <summary>
        /// Rebuilds the tree with forceDisplay true, so every child row starts visible.
        /// </summary>
        private void btnExpandAll_Click(object sender, EventArgs e) {
            BuildAllKeysHTML("", rootDictionary, true, null);
            webTreeView.DocumentText = html.ToString();
        }

        private void btnCollapseAll_Click(object sender, EventArgs e) {
            CollapseAll();
        }

        /// <summary>
        /// Rebuilds the tree with forceDisplay false, so child rows start hidden and only top-level
        /// entries show.
        /// </summary>
        private void CollapseAll() {
            BuildAllKeysHTML("", rootDictionary, false, null);
            webTreeView.DocumentText = html.ToString();
        }

        /// <summary>
        /// Recursive walk that appends one XML-style line per node and records backslash paths in
        /// fullKeys. Dispatch is by exact runtime type, so a derived or unlisted type, such as
        /// short or a Dictionary with other type arguments, writes nothing. Example: a root
        /// Dictionary&lt;object,object&gt; {name: Alice} yields &lt;dict&gt;,
        /// &lt;key&gt;name&lt;/key&gt;, &lt;string&gt;Alice&lt;/string&gt; and &lt;/dict&gt;, and
        /// fullKeys gains \name and \name\Alice.
        /// </summary>
        public void BuildAllKeys(string parentPath, object keyObject) {
            /*Recursive method, builds a list of all keys and data for XML view and Hex editing*/

            /*Check what type we are dealing with, and process as needed*/
            if (keyObject != null &&  keyObject.GetType() == typeof(string)) {
                // String values have '<' escaped before the type checks, so the string branch
                // below writes them as text rather than markup.
                keyObject = keyObject.ToString().Replace("<", "&lt;");
            }

            if (keyObject == null) {
                // A null value is listed as NULL and recorded with NULL as its last path segment.
                fullKeys.Add(parentPath + @"\NULL");
                XMLTabBuilder();
                xml.Append("NULL" + "<br>\n");
            }

            /*Check if Object is a Dictionary type*/
            else if (keyObject.GetType() == typeof(Dictionary<object, object>)) {
                XMLTabBuilder();
                // A dictionary holding a BPList key gets a grey wrapper in the listing. The key
                // itself is still listed like any other, whereas the tree view skips it.
                if (((Dictionary<object, object>)keyObject).ContainsKey("BPList")) {
                    xml.Append("<div style='background-color:#F5F5F5;'><br>\n");
                }
                xml.Append(@"<span style='color:#FF0000;'>&ltdict></span><br>" + "\n");
                xmlTabCount++;

                /*Walk through each item of Dictionary, processing as needed*/
                foreach (KeyValuePair<object,object> item in (Dictionary<object, object>)keyObject) {
                    XMLTabBuilder();
                    // Keys are cast to string, so a non-string key in a Dictionary<object,object>
                    // throws InvalidCastException, which ends the parse in the catch of
                    // BG_Runner_DoWork. Keys are HTML-encoded here, while values are escaped in
                    // the recursive call.
                    xml.Append(@"<span style='color:#FF0000;'>&ltkey></span>" + WebUtility.HtmlEncode((string)item.Key) + @"<span style='color:#FF0000;'>&lt/key></span><br>" + "\n");
                    // The extra level indents the value under its key, and it is undone after the
                    // recursive call.
                    xmlTabCount++;

                    /*Add new path to list of everything*/
                    fullKeys.Add(parentPath + @"\" + (string)item.Key);

                    /*Recursive call to self with new key*/
                    BuildAllKeys(parentPath + @"\" + (string)item.Key, item.Value);
                    xmlTabCount--;
                }
                xmlTabCount--;
                XMLTabBuilder();
                xml.Append(@"<span style='color:#FF0000;'>&lt/dict></span><br>" + "\n");
                if (((Dictionary<object, object>)keyObject).ContainsKey("BPList")) {
                    xml.Append("</div><br>\n");
                }
            }

            /*Check if Object is a Dictionary type with int key*/
            else if (keyObject.GetType() == typeof(Dictionary<int, object>)) {
                // Integer-keyed dictionaries render like the object-keyed case, with keys written
                // through ToString and no BPList wrapper.
                XMLTabBuilder();
                xml.Append(@"<span style='color:#FF0000;'>&ltdict></span><br>" + "\n");
                xmlTabCount++;

                /*Walk through each item of Dictionary, processing as needed*/
                foreach (KeyValuePair<int, object> item in (Dictionary<int, object>)keyObject) {
                    XMLTabBuilder();
                    xml.Append(@"<span style='color:#FF0000;'>&ltkey></span>" + item.Key.ToString() + @"<span style='color:#FF0000;'>&lt/key></span><br>" + "\n");
                    xmlTabCount++;

                    /*Add new path to list of everything*/
                    fullKeys.Add(parentPath + @"\" + item.Key.ToString());

                    BuildAllKeys(parentPath + @"\" + item.Key.ToString(), item.Value);
                    xmlTabCount--;
                }
                xmlTabCount--;
                XMLTabBuilder();
                xml.Append(@"<span style='color:#FF0000;'>&lt/dict></span><br>" + "\n");
            }

            /*Check if Object is a List type*/
            else if (keyObject.GetType() == typeof(List<object>)) {
                // Array items get no key line and no fullKeys entry of their own. Each item's path
                // segment is its zero-based position, so the third item of \list is walked as
                // \list\2.
                int i = 0;
                XMLTabBuilder();
                xml.Append(@"<span style='color:#0000FF;'>&ltarray></span><br>" + "\n");
                xmlTabCount++;
                foreach (object value in (List<object>)keyObject) {
                    BuildAllKeys(parentPath + @"\" + i.ToString(), value);
                    i++;
                }
                xmlTabCount--;
                XMLTabBuilder();
                xml.Append(@"<span style='color:#0000FF;'>&lt/array></span><br>" + "\n");
            }

            /*Check if Object is a string value*/
            else if (keyObject.GetType() == typeof(string)) {
                XMLTabBuilder();
                // The value was already '<'-escaped by the first step, so it is appended as it is.
                xml.Append(@"<span style='color:#116600'>&ltstring></span>" + (string)keyObject + @"<span style='color:#116600'>&lt/string></span><br>" + "\n");
                fullKeys.Add(parentPath + @"\" + ((string)keyObject));
            }

            /*Check if Object is a Long, int or byte type*/
            else if (keyObject.GetType() == typeof(Int64) || keyObject.GetType() == typeof(Int32) || keyObject.GetType() == typeof(UInt32) || keyObject.GetType() == typeof(byte)) {
                // long, int, uint and byte share the integer tag; ulong gets an identical branch
                // next.
                XMLTabBuilder();
                xml.Append(@"<span style='color:#55FF00'>&ltinteger></span>" + keyObject.ToString() + @"<span style='color:#55FF00'>&lt/integer></span><br>" + "\n");
                fullKeys.Add(parentPath + @"\" + (keyObject.ToString()));
            }

            /*Check if Object is a UInt64 type*/
            else if (keyObject.GetType() == typeof(UInt64)) {
                XMLTabBuilder();
                xml.Append(@"<span style='color:#55FF00'>&ltinteger></span>" + keyObject.ToString() + @"<span style='color:#55FF00'>&lt/integer></span><br>" + "\n");
                fullKeys.Add(parentPath + @"\" + (keyObject.ToString()));
            }

            /*Check if Object is a double or float type*/
            else if (keyObject.GetType() == typeof(double) || keyObject.GetType() == typeof(float)) {
                // double and float both render as real, using the current culture's ToString
                // format.
                XMLTabBuilder();
                xml.Append(@"<span style='color:#3BB300'>&ltreal></span>" + keyObject.ToString() + @"<span style='color:#3BB300'>&lt/real></span><br>" + "\n");
                fullKeys.Add(parentPath + @"\" + (keyObject.ToString()));
            }

            /*Check if Object is a bool type*/
            else if (keyObject.GetType() == typeof(Boolean)) {
                XMLTabBuilder();
                xml.Append(@"<span style='color:#9900E6'>&ltbool></span>" + keyObject.ToString() + @"<span style='color:#9900E6'>&lt/bool></span><br>" + "\n");
                fullKeys.Add(parentPath + @"\" + (keyObject.ToString()));
            }

            /*Check if Object is a DateTime type*/
            else if (keyObject.GetType() == typeof(System.DateTime)) {
                // Dates use DateTime.ToString with the current culture.
                XMLTabBuilder();
                xml.Append(@"<span style='color:#008B8B'>&ltdate></span>" + keyObject.ToString() + @"<span style='color:#008B8B'>&lt/date></span><br>" + "\n");
                fullKeys.Add(parentPath + @"\" + (keyObject.ToString()));
            }

            /*Check if Object is a UID keypair, written as its one-key dict*/
            else if (keyObject.GetType() == typeof(KeyValuePair<string, Int64>)) {
                KeyValuePair<string, Int64> uid = (KeyValuePair<string, Int64>)keyObject;
                BuildAllKeys(parentPath, new Dictionary<object, object> { { uid.Key, uid.Value } });
            }

            /*Check if Object is a Dictionary type*/
            else if (keyObject.GetType() == typeof(Dictionary<string, object>)) {
                // Same layout as the object-keyed dictionary but without the BPList wrapper. Keys
                // are already typed as string, so no cast is needed.
                XMLTabBuilder();
                xml.Append(@"<span style='color:#FF0000;'>&ltdict></span><br>" + "\n");
                xmlTabCount++;

                /*Walk through each item of Dictionary, processing as needed*/
                foreach (KeyValuePair<string, object> item in (Dictionary<string, object>)keyObject) {
                    XMLTabBuilder();
                    xml.Append(@"<span style='color:#FF0000;'>&ltkey></span>" + WebUtility.HtmlEncode(item.Key) + @"<span style='color:#FF0000;'>&lt/key></span><br>" + "\n");
                    xmlTabCount++;

                    /*Add new path to list of everything*/
                    fullKeys.Add(parentPath + @"\" + item.Key);

                    /*Recursive call to self with new key*/
                    BuildAllKeys(parentPath + @"\" + item.Key, item.Value);
                    xmlTabCount--;
                }
                xmlTabCount--;
                XMLTabBuilder();
                xml.Append(@"<span style='color:#FF0000;'>&lt/dict></span><br>" + "\n");
            }

            /*Check if Object is a Dictionary type*/
            else if (keyObject.GetType() == typeof(Dictionary<string, Dictionary<string, object>>)) {
                // Handles nested string-keyed dictionaries; each inner dictionary is walked by the
                // Dictionary<string,object> branch.
                XMLTabBuilder();
                xml.Append(@"<span style='color:#FF0000;'>&ltdict></span><br>" + "\n");
                xmlTabCount++;

                /*Walk through each item of Dictionary, processing as needed*/
                foreach (KeyValuePair<string, Dictionary<string,object>> item in (Dictionary<string, Dictionary<string,object>>)keyObject) {
                    XMLTabBuilder();
                    xml.Append(@"<span style='color:#FF0000;'>&ltkey></span>" + WebUtility.HtmlEncode(item.Key) + @"<span style='color:#FF0000;'>&lt/key></span><br>" + "\n");
                    xmlTabCount++;
                    fullKeys.Add(parentPath + @"\" + item.Key);
                    BuildAllKeys(parentPath + @"\" + item.Key, item.Value);
                    xmlTabCount--;
                }
                xmlTabCount--;
                XMLTabBuilder();
                xml.Append(@"<span style='color:#FF0000;'>&lt/dict></span><br>" + "\n");
            }

            /*Check if Object is a Data type*/
            else if (keyObject.GetType() == typeof(byte[])) {
                // The hex text is built as space-separated pairs and broken every 48 characters,
                // which is 16 bytes of two digits plus a space each. Example: 20 bytes give 59
                // characters, split into a 16-byte line and a 4-byte line. Exactly 16 bytes give
                // 47 characters and a single line. An empty array gives one empty line.
                string hexOutput = BitConverter.ToString((byte[])keyObject).Replace("-", " ");
                hexOutput = Regex.Replace(hexOutput, @".{48}", "$0\n");
                string[] lines = hexOutput.Split('\n');

                /*Build the HTML for the XML tab*/
                XMLTabBuilder();
                xml.Append(@"<span style='color:#CCAA00'>&ltdata></span>" + "\n");
                // These four increments are matched by the four decrements after the columns, so
                // the closing data tag returns to the opening level. The XMLTabBuilder call
                // between them fills the first cell with the deeper indent.
                xmlTabCount++;
                xml.Append("<table border='0'>" + "\n");
                xmlTabCount++;
                xml.Append("<tbody>" + "\n");
                xmlTabCount++;
                xml.Append("<tr>" + "\n");	
                xml.Append("<td style='border:none; white-space: nowrap;'>" + "\n");
                XMLTabBuilder();
                xml.Append("</td>" + "\n");
                
                /*We need another build to track the orginal ASCII*/
                StringBuilder hexColumn = new StringBuilder();
                StringBuilder asciiColumn = new StringBuilder();

                /*Pass over each line (48 chars) and process it to ASCII then push it to our StringBuilders to display in HTML*/
                foreach (string chunk in lines) {
                    /*Build a byte array and make an ASCII equivalant of it*/
                    string hex = chunk.Replace(" ", "");

                    /*Convert Hex string to byte array*/
                    byte[] bytes = new byte[hex.Length / 2];
                    // Each line is parsed back into bytes, two hex digits at a time, to build its
                    // ASCII column, instead of slicing the original array.
                    for (int k = 0; k < bytes.Length; k++) {
                        bytes[k] = Convert.ToByte(hex.Substring(k * 2, 2), 16);
                    }

                    /*Convert byte array to our ASCII (period for non-viable) string*/
                    string ascii = "";

                    foreach (byte val in bytes) {
                        // Only printable ASCII from 32 through 126 shows as itself and every other
                        // byte shows as a period, so a full line has 16 characters in both
                        // columns.
                        if (val < 32 || val > 126) {
                            ascii = ascii + ".";
                        }
                        else {
                            ascii = ascii + ((char)val).ToString();
                        }
                    }
                    hexColumn.Append(chunk.Trim() + "<br>" + "\n");
                    // '<' is replaced with &lt so that a printable byte cannot open a tag in the
                    // ASCII column.
                    asciiColumn.Append(ascii.Replace("<", "&lt").Trim() + "<br>" + "\n");
                }

                /*Append our tables to the XML */
                xmlTabCount++;
                xml.Append("<td style='padding-right:5px; white-space: nowrap;'>\n" + hexColumn.ToString() + "\n</td>");
                xml.Append("<td style='border-left:thin solid #DDDDDD; padding-left:20px; white-space: nowrap;'>\n" + asciiColumn.ToString() + "\n</td>");
                xmlTabCount--;
                xml.Append("</tr>" + "\n");
                xmlTabCount--;
                xml.Append("</tbody>" + "\n");
                xmlTabCount--;
                xml.Append("</table>" + "\n");
                xmlTabCount--;
                XMLTabBuilder();
                xml.Append(@"<span style='color:#CCAA00'>&lt/data></span><br>" + "\n");

                /*Add data to full keys list for other parts of the UI*/
                fullKeys.Add(parentPath + @"\");
            }

        }

        /// <summary>
        /// Returns the tree HTML for one value at a slash-separated path, recursing into
        /// containers. Each container child becomes a table with id path/key, whose body row has id
        /// path/key|c; ShowBlock toggles that row. Leaf values render as one coloured cell whose id
        /// ends in /0, because the counter only advances inside container loops. Example: root
        /// {name: Alice} gives table /name, row /name|c and leaf /name/0.
        /// </summary>
        private string HTMLBlockAdder(string path, object value, string defaultDisplay, bool forceDisplay, string needle, bool isList) {

            /*Keep track of items being added for tree display*/
            int i = 0;

            /*We'll return our finished tree view HTML string from here*/
            StringBuilder htmlBlock = new StringBuilder();

            /*Default for expanding each cell*/
            string childDefaultDisplay = @"none";

            /*Check what type we are dealing with, and process as needed*/
            if (value != null && value.GetType() == typeof(string)) {
                // String values have '<' escaped before the dispatch, so the string branch and its
                // search work on the escaped text.
                value = value.ToString().Replace("<", "&lt;");
            }

            // forceDisplay clears both display values, so every table and child row starts
            // visible. Otherwise child rows start as none and only top-level entries show.
            if (forceDisplay) {
                defaultDisplay = "";
                childDefaultDisplay = "";
            }
            // A null value becomes an empty string and therefore renders through the string branch
            // as [empty].
            if(value == null) {
                value = "";
            }
            /*Check if Object is a Dictionary type<object,object></object,object>*/
            if (value.GetType() == typeof(Dictionary<object, object>)) {
                if (((Dictionary<object, object>)value).Count > 0) {

                    /*Check for protobuf "run-on-option"*/
                    if (((Dictionary<object, object>)value).ContainsKey("BPList")) {
                        htmlBlock.Append("<div style=\"" + "border:medium dashed #FF0000; background-color:#f5f5f5;" + "\">\n");
                        htmlBlock.Append("<span style=\"align:center; font-size:x-large; color:#FF0000;\">Embedded BPList</span>\n");
                    }

                    /*Walk through each item of Dictionary, processing as needed*/
                    foreach (KeyValuePair<object, object> item in (Dictionary<object, object>)value) {

                        if(item.Key.ToString() != "BPList") {

                        // Keys are URI-escaped for use in ids and script arguments, so slashes and
                        // spaces in a key cannot split the path. CallParent and FindKey unescape
                        // them again.
                        string key = Uri.EscapeDataString(item.Key.ToString());
                        htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                            + "border-left:medium solid #FF0000; display:" + defaultDisplay + ";"
                            + "\" id=\"" + path + "/" + key + "\" >\n");
                        htmlBlock.Append("\t<tbody>\n");
                        htmlBlock.Append("\t\t<tr>\n");

                        /*Build top of cell, with index number if selected*/
                        string cellText = WebUtility.HtmlEncode(item.Key.ToString());

                        // The needle is matched case-insensitively against the HTML-encoded key,
                        // and only its first occurrence is wrapped. The closing span is inserted
                        // first, so the found offset still points at the match. Example: cellText
                        // Hello and needle ll give found = 2, then Hell</span>o, then He<span
                        // ...>ll</span>o. Key matches count toward foundNeedles but get no anchor
                        // id.
                        if (needle != null) {
                            if (cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase) > -1) {
                                int found = cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase);
                                cellText = cellText.Insert(found + needle.Length, @"</span>");
                                cellText = cellText.Insert(found, @"<span style=""background-color:#00FFFF;"">");
                                foundNeedles++;
                            }
                        }

                        // With index numbers on, the label starts with the running position among
                        // rendered children, for example 0) name, 1) age.
                        if (addIndexNumbers) {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + key + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + key + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + key + "');\">"
                                + i.ToString() + ") "
                                + cellText + "\n");
                        }
                        else {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + key + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + key + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + key + "');\">"
                                + cellText + "\n");
                        }

                        // The child row's id is the child's path plus |c, which ShowBlock toggles.
                        // Every recursive call passes an empty defaultDisplay, so tables are never
                        // hidden themselves; only the |c rows carry none.
                        htmlBlock.Append("\t" + @"<tr id=""" + path + "/" + key + "|c" + @""" style=""" + "display:" + childDefaultDisplay + ";" + @"""><td style=""padding-left:14px;"">" + "\n");
                        htmlBlock.Append(HTMLBlockAdder(path + "/" + key, item.Value, "", forceDisplay, needle, false));
                        htmlBlock.Append("\t</td></tr>\n");

                        htmlBlock.Append("\t</tbody>\n");
                        htmlBlock.Append("</table>\n");
                        i++;
                        }
                    }

                    if (((Dictionary<object, object>)value).ContainsKey("BPList")) {
                        htmlBlock.Append("</div>");
                    }
                }
                else {
                    // An empty container renders the literal [empty] instead of a table.
                    htmlBlock.Append("[empty]");
                }
            }

            /*Check if Object is a Dictionary type with int key*/
            else if (value.GetType() == typeof(Dictionary<int, object>)) {
                // Integer-keyed dictionaries use the raw key in ids and labels, and their keys are
                // not searched for highlighting.
                if (((Dictionary<int, object>)value).Count > 0) {
                    /*Walk through each item of Dictionary, processing as needed*/
                    foreach (KeyValuePair<int, object> item in (Dictionary<int, object>)value) {
                        htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                            + "border-left:medium solid #FF0000; display:" + defaultDisplay + ";"
                            + "\" id=\"" + path + "/" + item.Key.ToString() + "\" >\n");
                        htmlBlock.Append("\t<tbody>\n");
                        htmlBlock.Append("\t\t<tr>\n");

                        /*Build top of cell, with index number if selected*/
                        if (addIndexNumbers) {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + item.Key.ToString() + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + item.Key.ToString() + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + item.Key.ToString() + "');\">"
                                + i.ToString() + ") "
                                + item.Key.ToString() + "\n");
                        }
                        else {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + item.Key.ToString() + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + item.Key.ToString() + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + item.Key.ToString() + "');\">"
                                + item.Key.ToString() + "\n");
                        }

                        htmlBlock.Append("\t" + @"<tr id=""" + path + "/" + item.Key.ToString() + "|c" + @""" style=""" + "display:" + childDefaultDisplay + ";" + @"""><td style=""padding-left:14px;"">" + "\n");
                        htmlBlock.Append(HTMLBlockAdder(path + "/" + item.Key.ToString(), item.Value, "", forceDisplay, needle, false));
                        htmlBlock.Append("\t</td></tr>\n");

                        htmlBlock.Append("\t</tbody>\n");
                        htmlBlock.Append("</table>\n");
                        i++;
                    }
                }
                else {
                    htmlBlock.Append("[empty]");
                }
            }

            /*Check if Object is a List type*/
            else if (value.GetType() == typeof(List<object>)) {
                if (((List<object>)value).Count > 0) {
                    foreach (object item in (List<object>)value) {
                        // Each list item is a table with id path/index and a right-aligned index
                        // cell. The item is rendered directly in the second cell with isList true.
                        // There is no |c row, so items are always shown once their parent row is
                        // open.
                        htmlBlock.Append("<table width=\"100%\" id=\"" + path + "/" + i.ToString() + "\" style=\"" + "cursor:pointer; display:" + defaultDisplay + "; border-left:medium solid #0000FF;\"" + " cellspacing=\"2\" border=\"0\">\n");
                        htmlBlock.Append("\t<tbody>\n");
                        htmlBlock.Append("\t\t<tr>\n");
                        htmlBlock.Append("\t\t\t" + "<td align=\"right\" valign=\"top\" width=\"50\" "
                            + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                            + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\" "
                            + "onclick =\"ShowBlock('" + path + "/" + i.ToString() + "');\">"
                            + i.ToString() + ")\n");
                        htmlBlock.Append("\t<td style=\"padding-left:2px;\">" + "\n");
                        // isList true tells a UID value below that its path carries an extra index
                        // segment to strip.
                        htmlBlock.Append(HTMLBlockAdder(path + "/" + i.ToString(), item , "", forceDisplay, needle, true));
                        htmlBlock.Append("\t</td>" + "\n");
                        htmlBlock.Append("\t</tbody>\n");
                        htmlBlock.Append("</table>\n");
                        i++;
                    }
                }
                else {
                    htmlBlock.Append("[empty]");
                }
            }

            /*Check if Object is a Long or int type*/
            else if ((value.GetType() == typeof(Int64)) || (value.GetType() == typeof(UInt64)) || value.GetType() == typeof(UInt32) || (value.GetType() == typeof(Int32))) {
                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #1EB300; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");

                /*Build the cell and display the data*/
                string cellText = value.ToString();

                // Numbers are searched on their ToString text with plain IndexOf, which is
                // culture-sensitive and case-sensitive, unlike the key and string searches. A
                // match gets an anchor_N id from the counter before it is incremented, so the
                // first hit after a search reset is anchor_0.
                if (needle != null) {
                    if (cellText.IndexOf(needle) > -1) {
                        int found = cellText.IndexOf(needle);
                        cellText = cellText.Insert(found + needle.Length, @"</span>");
                        cellText = cellText.Insert(found, @"<span id=""anchor_" + foundNeedles.ToString() + "\" style=\"background-color:#00FFFF;\">");
                        foundNeedles++;
                    }
                }

                htmlBlock.Append("\t\t\t" + "<tr>"
                    + "<td id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                    + cellText + "</td></tr>\n");

                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            /*Check if Object is a double type*/
            else if (value.GetType() == typeof(double)) {
                // Doubles render like integers with a different border colour. Float is not
                // matched here and falls to the generic branch at the end.
                string cellText = value.ToString();

                if (needle != null) {
                    if (cellText.IndexOf(needle) > -1) {
                        int found = cellText.IndexOf(needle);
                        cellText = cellText.Insert(found + needle.Length, @"</span>");
                        cellText = cellText.Insert(found, @"<span id=""anchor_" + foundNeedles.ToString() + "\" style=\"background-color:#00FFFF;\">");
                        foundNeedles++;
                    }
                }

                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #00B377; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");
                htmlBlock.Append("\t\t\t" + "<tr>"
                    + "<td id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                    + cellText + "</td></tr>\n");
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            /*Check if Object is a string type*/
            else if (value.GetType() == typeof(string)) {
                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #E67300; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");

                /*Build the cell and display the data*/
                string cellText = value.ToString();

                if (needle != null) {
                    // String values use the same case-insensitive first-match wrapping as keys,
                    // but the match also gets an anchor id.
                    if (cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase) > -1) {
                        int found = cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase);
                        cellText = cellText.Insert(found + needle.Length, @"</span>");
                        cellText = cellText.Insert(found, @"<span id=""anchor_" + foundNeedles.ToString() + "\" style=\"background-color:#00FFFF;\">");
                        foundNeedles++;
                    }
                }

                // The empty check uses the value itself, so an empty string shows [empty] instead
                // of a blank cell.
                if ((string)value == "") {
                    htmlBlock.Append("\t\t\t" + "<tr>"
                        + "<td id=\"" + path + "/" + i.ToString() + "\" "
                        + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                        + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                        + "[empty]</td></tr>\n");
                }
                else {
                    htmlBlock.Append("\t\t\t" + "<tr>"
                        + "<td id=\"" + path + "/" + i.ToString() + "\" "
                        + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                        + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                        + cellText + "</td></tr>\n");
                }
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            else if (value.GetType() == typeof(byte[])) {
                // Byte arrays reuse the hex-dump table, and a search runs over that generated HTML
                // text, wrapping the first match.
                string cellText = HexViewBytes((byte[])value);

                if (needle != null && cellText != null) {
                    if (cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase) > -1) {
                        int found = cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase);
                        cellText = cellText.Insert(found + needle.Length, @"</span>");
                        cellText = cellText.Insert(found, @"<span id=""anchor_" + foundNeedles.ToString() + "\" style=\"background-color:#00FFFF;\">");
                        foundNeedles++;
                    }
                }

                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #000000; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");
                htmlBlock.Append("\t\t\t" + "<tr>"
                    + "<td id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                    + cellText + "</td></tr>\n");
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            /*Check if Object is a keypair type*/
            else if (value.GetType() == typeof(KeyValuePair<string, Int64>)) {
                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #FF33FF; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");

                /*Get the path of where this UID node path should be and pass to our node jump javascript*/
                Int64 uidNumber = ((KeyValuePair<string, Int64>)value).Value;
                // The UID target path is derived from this cell's path: drop the last two segments
                // and append the UID number. List items then drop two more segments and append it
                // again. Example: path /a/b/c with UID 5 gives /a/5; the list item /x/y/2 gives
                // /x/5 and then /5. A path with too few segments makes LastIndexOf return -1, and
                // Substring throws.
                string currentPath = path.Substring(0, path.LastIndexOf('/'));
                currentPath = currentPath.Substring(0, currentPath.LastIndexOf('/')) + "/" + uidNumber.ToString();
                if (isList) {
                    currentPath = currentPath.Substring(0, currentPath.LastIndexOf('/'));
                    currentPath = currentPath.Substring(0, currentPath.LastIndexOf('/')) + "/" + uidNumber.ToString();
                }

                /* Now, do we build html but float it or just jump HTML (an object already being embedded above is jumped to) */
                if (btnUIDEmbed.Checked && !embeddingPaths.Contains(currentPath)) {
                    htmlBlock.Append("\t\t\t" + "<tr>"
                        + "<td id=\"" + path + "/" + i.ToString() + "\" >");
         
                    // FindKey receives the target path with the leading slash trimmed, slashes
                    // turned into backslashes, and then unescaped. Converting separators before
                    // unescaping keeps an escaped slash inside a key as part of that key. Example:
                    // /x/5 becomes x\5.
                    var uidObject = type.GetMethod("FindKey").Invoke(instance, new object[] { Uri.UnescapeDataString(currentPath.TrimStart('/').Replace("/", @"\")), false });
                    if (uidObject != null) {
                        // The path stays in embeddingPaths only while its target is rendered, so a
                        // chain that leads back to it falls to the jump link instead of recursing
                        // without end. A null result from FindKey leaves the cell empty.
                        embeddingPaths.Add(currentPath);
                        htmlBlock.Append(HTMLBlockAdder(currentPath, uidObject, defaultDisplay, forceDisplay, needle, isList));
                        embeddingPaths.Remove(currentPath);
                    }

                    htmlBlock.Append("</td></tr>\n");
                }
                else {
                    // Without embedding, the cell shows the UID number. Hovering calls ShowUID
                    // with the target id, which passes that element's outerHTML to CallOut, and a
                    // mouse press calls JumpToNode to scroll to the target.
                    htmlBlock.Append("\t\t\t" + "<tr>"
                        + "<td id=\"" + path + "/" + i.ToString() + "\" "
                        + "onmousedown=\"window.external.JumpToNode('" + currentPath + "');\" "
                        + " onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "'); ShowUID('" + currentPath + "');\" "
                        + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "'); HideUID('');\">"
                        + uidNumber.ToString() + "</td></tr>\n");
                }
                /*Continue to close the HTML*/
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            /*Check if Object is a bool type*/
            else if (value.GetType() == typeof(bool)) {
                // Booleans render as True or False through ToString.
                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #7F0099; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");
                htmlBlock.Append("\t\t\t" + "<tr>"
                    + "<td id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                    + value.ToString() + "</td></tr>\n");
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            /*Check if Object is a DateTime type*/
            else if (value.GetType() == typeof(DateTime)) {
                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #00CCCC; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");
                htmlBlock.Append("\t\t\t" + "<tr>"
                    + "<td id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                    + value.ToString() + "</td></tr>\n");
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }


            /*Check if Object is a Dictionary type*/
            else if (value.GetType() == typeof(Dictionary<string, Dictionary<string, object>>)) {
                // Dictionary<string, Dictionary<string,object>> renders like the string-keyed case
                // below, with escaped ids and highlighted keys.
                if (((Dictionary<string, Dictionary<string, object>>)value).Count > 0) {
                    /*Walk through each item of Dictionary, processing as needed*/
                    foreach (KeyValuePair<string, Dictionary<string, object>> item in (Dictionary<string, Dictionary<string, object>>)value) {
                        string key = Uri.EscapeDataString(item.Key);
                        htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                            + "border-left:medium solid #FF0000; display:" + defaultDisplay + ";"
                            + "\" id=\"" + path + "/" + key + "\" >\n");
                        htmlBlock.Append("\t<tbody>\n");
                        htmlBlock.Append("\t\t<tr>\n");

                        /*Build top of cell, with index number if selected*/
                        string cellText = WebUtility.HtmlEncode(item.Key);
                        if (needle != null) {
                            if (cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase) > -1) {
                                int found = cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase);
                                cellText = cellText.Insert(found + needle.Length, @"</span>");
                                cellText = cellText.Insert(found, @"<span style=""background-color:#00FFFF;"">");
                                foundNeedles++;
                            }
                        }

                        if (addIndexNumbers) {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + key + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + key + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + key + "');\">"
                                + i.ToString() + ") "
                                + cellText + "\n");
                        }
                        else {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + key + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + key + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + key + "');\">"
                                + cellText + "\n");
                        }


                        htmlBlock.Append("\t" + @"<tr id=""" + path + "/" + key + "|c" + @""" style=""" + "display:" + childDefaultDisplay + ";" + @"""><td style=""padding-left:14px;"">" + "\n");
                        htmlBlock.Append(HTMLBlockAdder(path + "/" + key, item.Value, "", forceDisplay, needle, false));
                        htmlBlock.Append("\t</td></tr>\n");

                        htmlBlock.Append("\t</tbody>\n");
                        htmlBlock.Append("</table>\n");
                        i++;
                    }
                }
                else {
                    htmlBlock.Append("[empty]");
                }
            }

            /*Check if Object is a Dictionary type*/
            else if (value.GetType() == typeof(Dictionary<string, object>)) {
                if (((Dictionary<string, object>)value).Count > 0) {
                    /*Walk through each item of Dictionary, processing as needed*/
                    foreach (KeyValuePair<string, object> item in (Dictionary<string, object>)value) {
                        string key = Uri.EscapeDataString(item.Key);
                        htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                            + "border-left:medium solid #FF0000; display:" + defaultDisplay + ";"
                            + "\" id=\"" + path + "/" + key + "\" >\n");
                        htmlBlock.Append("\t<tbody>\n");
                        htmlBlock.Append("\t\t<tr>\n");

                        /*Build top of cell, with index number if selected*/
                        string cellText = WebUtility.HtmlEncode(item.Key);
                        if (needle != null) {
                            if (cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase) > -1) {
                                int found = cellText.IndexOf(needle, StringComparison.OrdinalIgnoreCase);
                                cellText = cellText.Insert(found + needle.Length, @"</span>");
                                cellText = cellText.Insert(found, @"<span style=""background-color:#00FFFF;"">");
                                foundNeedles++;
                            }
                        }

                        if (addIndexNumbers) {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + key + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + key + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + key + "');\">"
                                + i.ToString() + ") "
                                + cellText + "\n");
                        }
                        else {
                            htmlBlock.Append("\t\t\t" + "<td style=\"" + "cursor:pointer;" + "\" "
                                + "onmouseover=\"HighlightBlock('" + path + "/" + key + "');\" "
                                + "onmouseout=\"DehighlightBlock('" + path + "/" + key + "');\" "
                                + "onclick=\"ShowBlock('" + path + "/" + key + "');\">"
                                + cellText + "\n");
                        }


                        htmlBlock.Append("\t" + @"<tr id=""" + path + "/" + key + "|c" + @""" style=""" + "display:" + childDefaultDisplay + ";" + @"""><td style=""padding-left:14px;"">" + "\n");
                        htmlBlock.Append(HTMLBlockAdder(path + "/" + key, item.Value, "", forceDisplay, needle, false));
                        htmlBlock.Append("\t</td></tr>\n");

                        htmlBlock.Append("\t</tbody>\n");
                        htmlBlock.Append("</table>\n");
                        i++;
                    }
                }
                else {
                    htmlBlock.Append("[empty]");
                }
            }

            /*Check if Object is a byte type*/
            else if (value.GetType() == typeof(byte)) {
                // byte values render with the boolean colour; they reach this branch because the
                // integer branch above tests only int, uint, long and ulong.
                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #7F0099; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                htmlBlock.Append("\t<tbody>\n");
                htmlBlock.Append("\t\t\t" + "<tr>"
                    + "<td id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                    + value.ToString() + "</td></tr>\n");
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            else {
                /*re-write in HTML form for viewing and tracking*/
                htmlBlock.Append("<table width=\"100%\" cellspacing=\"2\" border=\"0\" style=\""
                    + "border-left:medium solid #DDDDDD; display:;" + "\" id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">\n");
                // Every other type, such as float, short or char, is shown as its HTML-encoded
                // ToString text, with no search.
                htmlBlock.Append("\t<tbody>\n");
                htmlBlock.Append("\t\t\t" + "<tr>"
                    + "<td id=\"" + path + "/" + i.ToString() + "\" "
                    + "onmouseover=\"HighlightBlock('" + path + "/" + i.ToString() + "');\" "
                    + "onmouseout=\"DehighlightBlock('" + path + "/" + i.ToString() + "');\">"
                    + WebUtility.HtmlEncode(value.ToString()) + "</td></tr>\n");
                htmlBlock.Append("\t</tbody>\n");
                htmlBlock.Append("</table>\n");
            }

            /*Finish and return as a string*/
            return htmlBlock.ToString();

        }

        /// <summary>
        /// Rebuilds the whole tree page into html, discarding the previous text; callers then copy
        /// html into webTreeView. forceDisplay opens every row, and a non-null needle turns on
        /// first-match highlighting in each key and searchable leaf. The root is rendered at the
        /// empty path, so its children's ids begin with a slash.
        /// </summary>
        public void BuildAllKeysHTML(string parentPath, object keyObject, bool forceDisplay, string needle) {
            /*Builds the HTML tree view page*/

            /*Clear html variable*/
            html.Clear();

            /*Begin the page*/
            html.Append("<html>");
            html.Append("<head>");
            // The X-UA-Compatible meta asks the WebBrowser control's Internet Explorer engine for
            // its newest document mode instead of the default compatibility mode.
            html.Append("<meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\">");
            html.Append("</head>");
            html.Append("<body style=\'font-family:Courier New; word-break:break-all;\'>");
            html.Append("<table cellspacing=\"2\" border=\"0\">\n");
            html.Append("\t<tbody>\n");

            /*Add our Root node by passing it to our recursive builder for processing*/
            html.Append(HTMLBlockAdder("", keyObject, "", forceDisplay, needle, false));

            /*Close out the tbody tag*/
            html.Append("\t</tbody>\n");

            /*Close out the table tag*/
            html.Append("\t\t</table>\n");

            /*Add our support javascripts*/
            html.Append("\t\t<script>\n");

            // ShowUID hands the target element's outerHTML and height to CallOut for the floating
            // panel. HideUID and page scrolling hide the panel through CallOff.
            html.Append("\t\tfunction ShowUID(path) {\n");
            html.Append("\t\twindow.external.CallOut(document.getElementById(path).outerHTML,document.getElementById(path).clientHeight);\n");
            html.Append("\t\t}\n");

            html.Append("\t\tfunction HideUID(path) {\n");
            html.Append("\t\twindow.external.CallOff();\n");
            html.Append("\t\t}\n");

            /*Add highlighting script*/
            html.Append("\t\tvar cb = \"\";" + "\n");
            // HighlightBlock keeps the current block id in cb, clears the previous block's
            // background, and reports the id to CallParent, which passes it to the host label.
            html.Append("\t\tfunction HighlightBlock (blockName) {" + "\n");
            html.Append("\t\tif (cb != \"\") { document.getElementById(cb).style.background=\'\'; } ;" + "\n");
            html.Append("\t\tcb = blockName;" + "\n");
            html.Append("\t\tdocument.getElementById(cb).style.background=\'#EEEEEE\';" + "\n");
            html.Append("\t\twindow.external.CallParent(blockName);" + "\n");
            html.Append("\t\t}" + "\n");
            html.Append("\t\tfunction DehighlightBlock (blockName) {" + "\n");
            html.Append("\t\tcb = \"\";" + "\n");
            html.Append("\t\tdocument.getElementById(blockName).style.background=\'\';" + "\n");
            html.Append("\t\t}" + "\n");

            /*Add collapse script*/
            html.Append("\t\tfunction ShowBlock (blockName) {" + "\n");
            // ShowBlock toggles the |c row between shown and none. The wait and continue messages
            // around it go to CallParent, which ignores them.
            html.Append("\t\twindow.external.CallParent(\'wait\');" + "\n");
            html.Append("\t\tif (document.getElementById(blockName + \"|c\").style.display==\'\') {");
            html.Append("\t\t\tdocument.getElementById(blockName + \"|c\").style.display=\'none\';" + "\n");
            html.Append("\t\t} else {" + "\n");
            html.Append("\t\t\tdocument.getElementById(blockName + \"|c\").style.display=\'\';" + "\n");
            html.Append("\t\t}" + "\n");
            html.Append("\t\twindow.external.CallParent(\'continue\');" + "\n");
            html.Append("\t\t}" + "\n");
            // Any scroll hides the floating panel, because its position was computed from the
            // cursor at hover time.
            html.Append("window.onscroll = function (e) {");
            html.Append("\t\twindow.external.CallOff();" + "\n");
            html.Append("}");

            /*End the javascript tag*/
            html.Append("\t\t</script>\n");

            /*close off the page*/
            html.Append("</body>");
            html.Append("</html>");

        }

        /// <summary>
        /// Called from page script through window.external. Block ids are turned back into display
        /// form before they reach UpdateLabel: slashes become backslashes first, then escapes are
        /// undone, so an escaped slash inside a key stays a character. Example: /my%20key/0 becomes
        /// \my key\0.
        /// </summary>
        public void CallParent(string message) {

            /*The events on the webbrowser flood here from the various mouse events. We don't want to handle them all so...*/
            switch (message) {
                case "wait":
                    break;
                case "continue":
                    break;
                default:
                    UpdateLabel(Uri.UnescapeDataString(message.Replace("/", @"\")));
                    break;
            }
        }

        /// <summary>
        /// Shows a UID target near the cursor when floating mode is on, and does nothing otherwise.
        /// It needs three ancestor levels, whose Top and Left give the offset subtracted from the
        /// screen cursor position; inside a SplitterPanel, the splitter distance is added to the
        /// left offset. Example: cursor at (900, 600) and ancestor at top 100, left 50, with no
        /// splitter, give Top = 600 − 280 = 320 and Left = 850.
        /// </summary>
        public void CallOut(string calloutObject, int height) {

            /*Determine if we're using floating UID's or not*/
            if (btnUIDFloat.Checked) {

                /*First show the panel*/
                pnlFloatingPanel.Visible = true;

                int totalOffsetTop = 0;
                int totalOffsetLeft = 0;

                totalOffsetTop += Parent.Parent.Parent.Top;
                totalOffsetLeft += Parent.Parent.Parent.Left;

                /*Check if we're the type that screws up the left offset*/
                if (Parent.GetType() == typeof(SplitterPanel)) {
                    totalOffsetLeft += ((SplitContainer)Parent.Parent).SplitterDistance;
                }

                /*set it under the mouse but a little high so we don't trigger mouse_off*/
                pnlFloatingPanel.Top = Cursor.Position.Y - (totalOffsetTop + 180);
                pnlFloatingPanel.Left = Cursor.Position.X - totalOffsetLeft;

                /*populate the text and set it a little heigher than the data so the mouseoff doesn't trip*/
                webFloater.DocumentText = "<body style='margin:5px; font-family:Courier New; word-break:break-all;'><table>" + calloutObject + "</table></body>";
                pnlFloatingPanel.Height = height + 10;
                // The width runs from the panel's left edge to 20 pixels short of the tree
                // browser's width.
                pnlFloatingPanel.Width = webTreeView.Width - pnlFloatingPanel.Left - 20;
            }
        }

        /// <summary>
        /// Scrolls the tree so the element with this id sits at the top. An id that is not in the
        /// page is ignored.
        /// </summary>
        public void JumpToNode(string path) {
            var element = webTreeView.Document.GetElementById(path);

            if (element != null) {
                element.ScrollIntoView(true);
            }
        }

        /// <summary>
        /// Called by HideUID and on page scroll; it hides the panel whatever the float setting.
        /// </summary>
        public void CallOff() {
            pnlFloatingPanel.Visible = false;
        }

        /// <summary>
        /// Returns a table with an indent cell, a hex column of 16 bytes per line, an ASCII column,
        /// and a full-width row beneath them. The hex and ASCII columns use the same splitting as
        /// the data branch of BuildAllKeys. The extra row shows the bytes as a PNG image when the
        /// ASCII column contains PNG, and otherwise as their UTF-8 text, HTML-encoded.
        /// </summary>
        private string HexViewBytes(byte[] data) {

            /*Build the HTML for the hex view*/
            StringBuilder htmlBuilder = new StringBuilder();

            // An empty array yields one empty line, so each column holds a single <br>.
            string hexOutput = BitConverter.ToString(data).Replace("-", " ");
            hexOutput = Regex.Replace(hexOutput, @".{48}", "$0\n");
            string[] lines = hexOutput.Split('\n');

            htmlBuilder.Append("<table border='0' width=\"500\">" + "\n");
            htmlBuilder.Append("<tbody>" + "\n");
            htmlBuilder.Append("<tr>" + "\n");
            htmlBuilder.Append("<td style='border:none; white-space: nowrap;'>" + "\n");
            htmlBuilder.Append("</td>" + "\n");
            StringBuilder hexColumn = new StringBuilder();
            StringBuilder asciiColumn = new StringBuilder();

            /*Create a second table of ASCII and add both columns to the HTML*/
            foreach (string chunk in lines) {
                /*Build a byte array and make an ASCII equivalant of it*/
                string hex = chunk.Replace(" ", "");

                /*Convert Hex string to byte array*/
                byte[] bytes = new byte[hex.Length / 2];

                for (int k = 0; k < bytes.Length; k++) {
                    bytes[k] = Convert.ToByte(hex.Substring(k * 2, 2), 16);
                }

                /*Convert byte array to our ASCII (period for non-viable) string*/
                string ascii = "";

                foreach (byte val in bytes) {
                    if (val < 32 || val > 126) {
                        ascii = ascii + ".";
                    }
                    else {
                        ascii = ascii + ((char)val).ToString();
                    }
                }
                hexColumn.Append(chunk.Trim() + "<br>" + "\n");
                asciiColumn.Append(ascii.Replace("<", "&lt").Trim() + "<br>" + "\n");
            }
            htmlBuilder.Append("<td style='padding-right:5px; white-space: nowrap;'>\n" + hexColumn.ToString() + "\n</td>");
            htmlBuilder.Append("<td style='border-left:thin solid #DDDDDD; padding-left:20px; white-space: nowrap;'>\n" + asciiColumn.ToString() + "\n</td>");
            htmlBuilder.Append("</tr>" + "\n");
            
            /*Imageview*/
            if(asciiColumn.ToString().Contains("PNG")) {
                // The test looks for PNG anywhere in the ASCII column, not only at its start.
                // Three letters split across two 16-byte lines are separated by <br> and do not
                // match.
                htmlBuilder.Append("<tr><td style=\"border-top:solid thin #DDDDDD; word-break:break-all;\" colspan=\"3\">" + CreateBase64Image(data) + "</td></tr>\n");
            } else {
                // Bytes that are not valid UTF-8 decode to replacement characters, and the text is
                // HTML-encoded so that markup characters in the data show as text.
                htmlBuilder.Append("<tr><td style=\"border-top:solid thin #DDDDDD; word-break:break-all;\" colspan=\"3\">" + WebUtility.HtmlEncode(Encoding.UTF8.GetString(data)) + "</td></tr>\n");
            }
            
            htmlBuilder.Append("</tbody>" + "\n");
            htmlBuilder.Append("</table>" + "\n");

            /*Return our HTML for incorporation into the final serialized output*/
            return htmlBuilder.ToString();

        }

        /// <summary>
        /// Builds an img tag whose data URI embeds the whole array as base64 with the PNG media
        /// type.
        /// </summary>
        private string CreateBase64Image(byte[] bytes) {
            //Build our image tag
            StringBuilder tagBuilder = new StringBuilder();
            tagBuilder.Append(@"<img src=""data:image/png; base64,");
            tagBuilder.Append(Convert.ToBase64String(bytes));
            tagBuilder.Append(@""" />");

            return tagBuilder.ToString();
        }

        /// <summary>
        /// Writes the current indent, two non-breaking spaces per level, then a newline; callers
        /// append the line's content after it. Example: level 3 writes six &amp;nbsp;.
        /// </summary>
        private void XMLTabBuilder() {
            for (int i = 0; i < xmlTabCount; i++) {
                xml.Append("&nbsp;&nbsp;");
            }
            xml.Append("\n");
        }

        /// <summary>
        /// Saves rawBytes unchanged under a plist filter, whatever format was parsed; after a
        /// leading-zero trim, these are the trimmed bytes. The dialog starts at sourceFile unless
        /// it equals the empty string.
        /// </summary>
        private void btnExportPList_Click(object sender, EventArgs e) {

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = mainDataType + " files (*." + mainDataType + ")|*." + mainDataType;
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            if (sourceFile != "") {
                saveFileDialog.FileName = sourceFile;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                System.IO.File.WriteAllBytes(saveFileDialog.FileName, rawBytes);
            }
        }

        /// <summary>
        /// Runs a search: it resets the hit count, rebuilds the fully expanded tree with the box
        /// text as needle, and shows the count. An empty box still passes an empty needle, which
        /// IndexOf finds at 0 in every key and searchable leaf, so each one counts as a hit.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e) {
            foundNeedles = 0;
            BuildAllKeysHTML("", rootDictionary, true, txtSearch.Text);
            webTreeView.DocumentText = html.ToString();
            lblFoundNeedles.Text = foundNeedles.ToString() + " Hits";
        }

        /// <summary>
        /// Clears the box and label and rebuilds the expanded tree without a needle; foundNeedles
        /// keeps its last value until the next search.
        /// </summary>
        private void btnClearSearch_Click(object sender, EventArgs e) {
            txtSearch.Text = "";
            lblFoundNeedles.Text = "Search";
            BuildAllKeysHTML("", rootDictionary, true, null);
            webTreeView.DocumentText = html.ToString();
        }

        /// <summary>
        /// Copies the toggle's state into addIndexNumbers before rebuilding, because HTMLBlockAdder
        /// reads the field. The tree comes back collapsed.
        /// </summary>
        private void btnAddNumbers_Click(object sender, EventArgs e) {
            addIndexNumbers = btnAddNumbers.Checked;
            BuildAllKeysHTML("", rootDictionary, false, null);
            webTreeView.DocumentText = html.ToString();
        }

        /// <summary>
        /// Flips the alternates flag and reruns the full parse, because the flag is an argument to
        /// the parse call. Clicks while the worker is running are ignored, since RunWorkerAsync on
        /// a busy worker throws InvalidOperationException.
        /// </summary>
        private void btnShowPBAlts_Click(object sender, EventArgs e) {
            if (BG_Runner.IsBusy) {
                return;
            }
            if (btnShowPBAlts.Checked) {
                btnShowPBAlts.Checked = false;
            }
            else {
                btnShowPBAlts.Checked = true;
            }
            BG_Runner.RunWorkerAsync();
        }

        /// <summary>
        /// Rebuilds the expanded tree so UID cells follow the current btnUIDEmbed state, showing
        /// either embedded targets or jump links.
        /// </summary>
        private void btnEmbedUID_Click(object sender, EventArgs e) {
            BuildAllKeysHTML("", rootDictionary, true, null);
            webTreeView.DocumentText = html.ToString();
        }

        /// <summary>
        /// Selecting floating mode clears embedding, so UID cells render as links whose hover shows
        /// the floating panel. A button that is already checked stays checked, which keeps one of
        /// the two modes selected.
        /// </summary>
        private void btnUIDFloat_Click(object sender, EventArgs e) {
            if (btnUIDFloat.Checked == false) {
                btnUIDEmbed.Checked = false;
                btnUIDFloat.Checked = true;
            }
            BuildAllKeysHTML("", rootDictionary, true, null);
            webTreeView.DocumentText = html.ToString();
        }

        /// <summary>
        /// Mirrors the float handler: it selects embedding and clears floating, then rebuilds so
        /// UID targets render inline.
        /// </summary>
        private void btnUIDEmbed_Click(object sender, EventArgs e) {
            if (btnUIDEmbed.Checked == false) {
                btnUIDFloat.Checked = false;
                btnUIDEmbed.Checked = true;
            }
            BuildAllKeysHTML("", rootDictionary, true, null);
            webTreeView.DocumentText = html.ToString();
        }

        /// <summary>
        /// Writes the HTML of the selected tab: index 0 is the tree, 1 the XML listing and 2 the
        /// hex view. Any other index writes nothing.
        /// </summary>
        private void btnSaveHTML_Click(object sender, EventArgs e) {

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "HTML files (*.html)|*.html";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            if (sourceFile != "") {
                saveFileDialog.FileName = sourceFile;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                switch (tabControl1.SelectedIndex) {
                    case 0:
                        System.IO.File.WriteAllText(saveFileDialog.FileName, webTreeView.DocumentText);
                        break;
                    case 1:
                        System.IO.File.WriteAllText(saveFileDialog.FileName, webXML.DocumentText);
                        break;
                    case 2:
                        System.IO.File.WriteAllText(saveFileDialog.FileName, webHexView.DocumentText);
                        break;
                }
            }
        }

        /// <summary>
        /// Same export as btnExportPList_Click: the current rawBytes under a plist filter.
        /// </summary>
        private void btnExportPList_Click_1(object sender, EventArgs e) {

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = mainDataType + " files (*." + mainDataType + ")|*." + mainDataType;
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            if (sourceFile != "") {
                saveFileDialog.FileName = sourceFile;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                System.IO.File.WriteAllBytes(saveFileDialog.FileName, rawBytes);
            }
        }

        /// <summary>
        /// Same as btnSaveHTML_Click: saves the selected tab's HTML, chosen by tab index.
        /// </summary>
        private void btnSaveHTML_Click_1(object sender, EventArgs e) {

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "HTML files (*.html)|*.html";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            if (sourceFile != "") {
                saveFileDialog.FileName = sourceFile;
            }
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                switch (tabControl1.SelectedIndex) {
                    case 0:
                        System.IO.File.WriteAllText(saveFileDialog.FileName, webTreeView.DocumentText);
                        break;
                    case 1:
                        System.IO.File.WriteAllText(saveFileDialog.FileName, webXML.DocumentText);
                        break;
                    case 2:
                        System.IO.File.WriteAllText(saveFileDialog.FileName, webHexView.DocumentText);
                        break;
                }
            }
        }

        /// <summary>
        /// Same search flow as btnSearch_Click: reset the count, rebuild the expanded tree with the
        /// needle, and show the hits.
        /// </summary>
        private void btnSearch_Click_1(object sender, EventArgs e) {
            foundNeedles = 0;
            BuildAllKeysHTML("", rootDictionary, true, txtSearch.Text);
            webTreeView.DocumentText = html.ToString();
            lblFoundNeedles.Text = foundNeedles.ToString() + " Hits";
        }

        /// <summary>
        /// Same as btnClearSearch_Click: clear the box and label, then rebuild the expanded tree
        /// without a needle.
        /// </summary>
        private void btnClearSearch_Click_1(object sender, EventArgs e) {
            txtSearch.Text = "";
            lblFoundNeedles.Text = "Search";
            BuildAllKeysHTML("", rootDictionary, true, null);
            webTreeView.DocumentText = html.ToString();
        }
    }
}
