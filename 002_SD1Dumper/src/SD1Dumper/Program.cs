/*
 * Reads the ROM image files sd1.gb and ffa.gb and prints script lines, item names, miscellaneous
 * strings, the intro story and enemy stats to the console, either as plain text or as HTML div
 * fragments. The script dumps walk a table of 16-bit little-endian pointers, turn each into a file
 * offset, and decode each line with a table-driven reader. That reader is handed the shared
 * textBlocks array and totalTextBlocks counter by reference, and the FFA dump later re-decodes the
 * blocks left there as HTML. The two Wanderbar methods only read the static arrays, so the dumps
 * that fill those arrays must run first. Main runs only the SD1 script dump.
 */
using System;
using System.IO;
using System.Text;

namespace SD1Dumper {
    class Program {
        /// <summary>
        /// File offsets of SD1 script lines, indexed by line number; -1 marks a table entry that
        /// was 0 or 0xFFFF. The 5000 slots exceed the 1353 entries the table loop reads, so slot
        /// lines+1 is always -1.
        /// </summary>
        private static int[] sd1StringPointers = new int[5000];
        /// <summary>
        /// Decoded SD1 script lines. DumpSD1Script sets every slot to "" first, so lines with no
        /// pointer stay empty rather than null, which DumpWanderbarHTML relies on when it calls
        /// Replace.
        /// </summary>
        private static string[] sd1Strings = new string[5000];

        /// <summary>
        /// File offsets of FFA script lines (raw pointer + 0x34000), or -1 for an empty entry.
        /// </summary>
        private static int[] ffaStringPointers = new int[5000];
        /// <summary>
        /// Raw 16-bit pointer values from the FFA table before the 0x34000 base is added, or -1 for
        /// an empty entry; DumpWanderbarHTML uses them as address-based element IDs.
        /// </summary>
        private static int[] ffaStringOffsets = new int[5000];
        private static string[] ffaStrings = new string[5000];

        private static string[] ffaItems = new string[5000];

        /// <summary>
        /// Misc string results and the addresses they were read from, filled by DumpSD1MiscText and
        /// DumpFFAMiscText at matching indices.
        /// </summary>
        private static string[] sd1MiscStrings = new string[5000];
        private static string[] ffaMiscStrings = new string[5000];
        private static int[] sd1MiscStringPointers = new int[5000];
        private static int[] ffaMiscStringPointers = new int[5000];

        private static int totalSD1Lines;
        private static int totalFFALines;
        private static int totalFFAItems;
        private static int totalFFAMiscStrings;
        private static int totalSD1MiscStrings;

        /// <summary>
        /// Text blocks collected while the script dumps call GetLine; the entries read here are
        /// parentLineID, romStart and cpuStart. Both script dumps append into the same array,
        /// because neither one resets totalTextBlocks.
        /// </summary>
        private static TextBlock[] textBlocks = new TextBlock[5000];
        private static int totalTextBlocks;

        /// <summary>
        /// Sets the counter to zero, dumps the SD1 script, prints how many text blocks were
        /// gathered, then waits for a key. DumpSD1Script sets OutputEncoding to UTF8, so the
        /// Unicode setting made here is replaced before any text is written.
        /// </summary>
        static void Main(string[] args) {
            Console.OutputEncoding = System.Text.Encoding.Unicode;

            totalTextBlocks = 0;

            // totalTextBlocks is passed by reference down to GetLine, so the number printed next
            // is whatever count the SD1 pass leaves behind.
            DumpSD1Script();
            Console.WriteLine("TOTAL TEXT BLOCKS:" + totalTextBlocks.ToString());

            // Keeps the console window open until a key is pressed.
            Console.ReadKey();

        }

        /// <summary>
        /// Reads the SD1 pointer table, decodes each script line with the script reader into
        /// sd1Strings, and prints every line, prefixed with its hex index because debugOn is set.
        /// The decode step also adds entries to textBlocks.
        /// </summary>
        private static void DumpSD1Script() {
            string filename = "sd1.gb";
            SD1TableReader_Script reader = new SD1TableReader_Script("sd1-script-table.txt");
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            reader.convertToHTML = false;
            reader.debugOn = true;
            reader.showAllCodes = true;

            // Resets both arrays over all 5000 slots. The -1 entries past the table end are what
            // stop the lookahead at i + 1 for the last line.
            int i = 0;
            for (i = 0; i < sd1StringPointers.Length; i++) {
                sd1StringPointers[i] = -1;
                sd1Strings[i] = "";
            }
            int lines = 0;
            int romPos;
            int longPtr;
            // The table spans 0xA91 (2705) bytes, read two bytes at a time, so 1353 pointers are
            // read; the last read takes one byte past the span.
            for (romPos = 0x20EF9; romPos < 0x20EF9 + 0xA91; romPos += 2) {
                fs.Seek(romPos, SeekOrigin.Begin);
                // Little-endian 16-bit value: low byte first. Bytes 0x12 0x45 give 0x4512.
                int cptr = (fs.ReadByte() | (fs.ReadByte() << 8));
                // Both 0 and 0xFFFF are treated as "no line" and still take up a slot, so line
                // numbers stay aligned with table positions.
                if (cptr == 0xFFFF || cptr == 0) {
                    sd1StringPointers[lines++] = -1;
                } else {
                    // Adds a fixed base to turn the 16-bit pointer into a file offset, e.g. 0x4512
                    // + 0x34000 = 0x38512.
                    longPtr = cptr + 0x34000;
                    sd1StringPointers[lines++] = longPtr;
                }
            }
            totalSD1Lines = lines;

            // Each line's second GetLine argument is the next line's offset, or -1 when the next
            // entry is empty or past the table. Empty lines skip decoding and print as blank.
            for (i = 0; i < lines; i++) {
                string str = "";
                if (sd1StringPointers[i] != -1) {
                    if (sd1StringPointers[i + 1] == -1) {
                        str = reader.GetLine(fs, sd1StringPointers[i], -1, 0, textBlocks, ref totalTextBlocks, false, i);
                    } else {
                        str = reader.GetLine(fs, sd1StringPointers[i], sd1StringPointers[i + 1], 0, textBlocks, ref totalTextBlocks, false, i);
                    }
                    sd1Strings[i] = str;
                }

                // Printing happens for empty lines too, so the output has one row per table entry.
                if (!reader.convertToHTML) {
                    if (reader.debugOn) {
                        str = "Line #" + i.ToString("X3") + "\t" + str;
                    }
                    Console.WriteLine(str);
                }
            }
            fs.Close();
        }

        /// <summary>
        /// Same pointer walk as the SD1 dump, run on ffa.gb from a table at 0x20F05 that is 0xA93
        /// bytes long (1354 entries), keeping raw pointers in ffaStringOffsets. It then re-decodes
        /// every collected text block as HTML, cleans it, and prints it with its ROM and CPU start
        /// and a "parent-index" line ID. Because totalTextBlocks is not reset here, blocks from an
        /// earlier SD1 pass are listed as well.
        /// </summary>
        private static void DumpFFAScript() {
            string filename = "ffa.gb";
            SD1TableReader_Script reader = new SD1TableReader_Script("ffa-script-table.txt");
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            reader.convertToHTML = false;
            reader.debugOn = true;
            reader.showAllCodes = true;

            int i = 0;
            for (i = 0; i < ffaStringPointers.Length; i++) {
                ffaStringPointers[i] = -1;
                ffaStringOffsets[i] = -1;
            }
            int lines = 0;
            int romPos;
            int longPtr;
            for (romPos = 0x20F05; romPos < 0x20F05 + 0xA93; romPos += 2) {
                fs.Seek(romPos, SeekOrigin.Begin);
                int cptr = (fs.ReadByte() | (fs.ReadByte() << 8));
                if (cptr == 0xFFFF || cptr == 0) {
                    ffaStringPointers[lines++] = -1;
                } else {
                    // Stored before lines is incremented, so the raw offset lands at the same
                    // index as the full pointer on the next line.
                    ffaStringOffsets[lines] = cptr;
                    longPtr = cptr + 0x34000;
                    ffaStringPointers[lines++] = longPtr;
                }
            }
            totalFFALines = lines;

            // Fills ffaStrings and textBlocks. With the flags set above, this loop writes nothing
            // to the console.
            for (i = 0; i < lines; i++) {
                string str = "";
                if (ffaStringPointers[i] != -1) {
                    if (ffaStringPointers[i + 1] == -1) {
                        str = reader.GetLine(fs, ffaStringPointers[i], -1, 0, textBlocks, ref totalTextBlocks, false, i);
                    } else {
                        str = reader.GetLine(fs, ffaStringPointers[i], ffaStringPointers[i + 1], 0, textBlocks, ref totalTextBlocks, false, i);
                    }
                    ffaStrings[i] = str;
                }

                if (!reader.convertToHTML) {
                    if (reader.debugOn) {
                        str = "Line #" + i.ToString("X3") + "\t" + str;
                    }
                }
            }

            // Reconfigures the same reader for the second pass: HTML output with control codes
            // hidden, as CleanScriptText expects.
            int prevLineID = -1;
            int noRefIDCount = 0;
            reader.debugOn = false;
            reader.convertToHTML = true;
            reader.showAllCodes = false;
            // noRefIDCount counts blocks within one parent line and resets when parentLineID
            // changes. Parents 5, 5, 7 give IDs "5-0", "5-1", "7-0". Counting only restarts on a
            // change, so blocks are assumed to be grouped by parent.
            for (i = 0; i < totalTextBlocks; i++) {
                
                // A throwaway two-slot block array and a counter starting at 1 are passed instead
                // of the shared ones, so this re-decode leaves textBlocks and totalTextBlocks as
                // they were.
                TextBlock[] noRefIDs = new TextBlock[2];
                int noRefIDCount2 = 1;

                if (textBlocks[i].parentLineID != prevLineID) {
                    noRefIDCount = 0;
                    prevLineID = textBlocks[i].parentLineID;
                }
                // Decodes from the block's start with no end offset (-1) and line index -1.
                string str = reader.GetLine(fs, textBlocks[i].romStart, -1, 0, noRefIDs, ref noRefIDCount2, true, -1);
                
                string lineID = textBlocks[i].parentLineID.ToString() + "-" + noRefIDCount.ToString();

                string str2 = CleanScriptText(str);

                // ROM and CPU starts are shown as six hex digits, the block index as four.
                Console.WriteLine("TEXT BLOCK #" + i.ToString("X4") +
                    "\tROM START: " + textBlocks[i].romStart.ToString("X6") +
                    "\tCPU START: " + textBlocks[i].cpuStart.ToString("X6") +
                    "\tLINE ID: " + lineID +
                    " \tTEXT: " + str2
                    );
                
                noRefIDCount++;
            }
            fs.Close();
        }

        /// <summary>
        /// Prints the SD1 item names: 127 entries spaced 16 bytes apart starting at 0x9F66, each
        /// read with the item table and capped at 8 characters.
        /// </summary>
        private static void DumpSD1Items() {
            string filename = "sd1.gb";
            TableReader reader = new TableReader("sd1-items-table.txt");
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            reader.convertToHTML = false;
            reader.debugOn = false;
            reader.showAllCodes = false;
            reader.maxLength = 8;

            for (int i = 1; i < 128; i++) {
                // Entry i starts at (i - 1) * 16 + 0x9F66, so i = 1 reads 0x9F66 and i = 3 reads
                // 0x9F86. The mask 0x7F leaves i unchanged because i never exceeds 127.
                int textStart = ((i & 0x7F) - 1) * 16 + 0x9F66;
                string str = reader.GetLine(fs, textStart, -1);

                string tempStr = str;

                // The item div wrapper is only added when convertToHTML is true; it is false
                // above, so this prints plain names.
                if (reader.convertToHTML) {
                    tempStr = "<div id=\"sd1-item-" + i.ToString() + "\">" + tempStr + "</div>";
                }

                Console.WriteLine(tempStr);
            }

            fs.Close();
        }

        /// <summary>
        /// FFA counterpart of DumpSD1Items: same 16-byte stride and 8-character cap, using the FFA
        /// item table and a base of 0x9DDB, so i = 1 reads 0x9DDB.
        /// </summary>
        private static void DumpFFAItems() {
            string filename = "ffa.gb";
            TableReader reader = new TableReader("ffa-items-table.txt");
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            reader.convertToHTML = false;
            reader.debugOn = false;
            reader.showAllCodes = false;
            reader.maxLength = 8;

            for (int i = 1; i < 128; i++) {
                int textStart = ((i & 0x7F) - 1) * 16 + 0x9DDB;
                string str = reader.GetLine(fs, textStart, -1);

                string tempStr = str;

                if (reader.convertToHTML) {
                    tempStr = "<div id=\"ffa-item-" + i.ToString() + "\">" + tempStr + "</div>";
                }

                Console.WriteLine(tempStr);
            }

            fs.Close();
        }

        /// <summary>
        /// Reads a fixed list of SD1 misc strings, prints each as an HTML div keyed by address,
        /// then decodes and prints the intro story at 0x0BE48 with the story table reader.
        /// </summary>
        private static void DumpSD1MiscText() {
            string filename = "sd1.gb";
            TableReader reader = new TableReader("sd1-items-table.txt");
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            // Each row is {file offset, maximum length}; a length of 0 means no specific cap and
            // is turned into 5000 below.
            int[,] sd1MiscStringOffsets = {
                {0x9C9E,    4},
                {0x9CA2,    0},
                {0x9CA6,    0},
                {0x9CAA,    4},
                {0x9CAE,    0},
                {0x9CB2,    0},
                {0x9CB6,    5},
                {0x9CBB,    0},
                {0x9CC2,    7},
                {0x9CC9,    0},
                {0x9CD0,    7},
                {0x9CD7,    0},
                {0x9CDC,    5},
                {0x9CE1,    9},
                {0x9CEB,    0},
                {0x9CFC,    0},
                {0x9D06,    0},
                {0x9D12,    17},
                {0x9D23,    0},
                {0x9D3B,    0},
                {0x9D47,    0},
                {0x9D52,    0},
                {0x9D57,    4},
                {0x9D5B,    2},
                {0x9D5D,    2},
                {0x9D5F,    2},
                {0x9D61,    2},
                {0x9D63,    0},
                {0x9D69,    0},
                {0x9D6D,    0},
                {0x9D72,    0},
                {0x9D86,    0},
                {0x9D8F,    0},
                {0x9DA0,    0},
                {0x9DA4,    4},
                {0x9DA8,    0},
                {0x9DAC,    4},
                {0x9DB0,    0},
                {0x9DC4,    3},
                {0x9DC8,    4},
                {0x9E80,    0},
                {0x9E85,    7},
                {0x9E8C,    0}
            };

            reader.convertToHTML = true;
            reader.debugOn = false;
            reader.showAllCodes = false;

            totalSD1MiscStrings = 0;
            int i = 0;
            // Length of a two-dimensional array counts every element, so Length/2 is the number of
            // rows.
            for (i = 0; i < sd1MiscStringOffsets.Length/2; i++) {

                // maxLength is set again for every row because the reader keeps its last value
                // between calls.
                if (sd1MiscStringOffsets[i, 1] <= 0) {
                    reader.maxLength = 5000;
                } else {
                    reader.maxLength = sd1MiscStringOffsets[i, 1];
                }
                
                sd1MiscStringPointers[i] = sd1MiscStringOffsets[i, 0];
                sd1MiscStrings[totalSD1MiscStrings] = reader.GetLine(fs, sd1MiscStringPointers[i], -1);
                
                totalSD1MiscStrings++;
            }

            

            for (i = 0; i < totalSD1MiscStrings; i++) {

                // Subtracting 0x4000 gives the address used in the element ID, e.g. 0x9C9E becomes
                // 0x5C9E, producing "sd1-misc-addr-5C9E".
                int cptr = sd1MiscStringPointers[i] - 0x4000;

                if (reader.convertToHTML) {
                    string tempstr = "<div id=\"sd1-misc-addr-" + cptr.ToString("X4") + "\">" + sd1MiscStrings[i] + "</div>";

                    Console.WriteLine(tempstr);
                } else {
                    Console.WriteLine(cptr.ToString("X4") + "\t" + sd1MiscStrings[i]);
                }
            }
            // The story text is decoded by a separate reader class with its own table. Only its
            // convertToHTML is set here.
            SD1StoryTableReader_Script storyreader = new SD1StoryTableReader_Script("sd1-story-table.txt");
            storyreader.convertToHTML = true;

            
            int storyStart = 0x0BE48;
            string storyline = storyreader.GetLine(fs, storyStart, -1);
            // The output format is chosen by the misc reader's convertToHTML, which is true, so
            // the story is written as the "sd1-intro-story" div.
            if (reader.convertToHTML) {
                string tempstr = "<div id=\"sd1-intro-story\">" + storyline + "</div>";
                Console.WriteLine(tempstr);
            } else {
                Console.WriteLine(storyStart.ToString("X4") + "\t" + storyline);
            }

            fs.Close();
        }
        
        /// <summary>
        /// FFA counterpart of DumpSD1MiscText: reads its own offset/length table from ffa.gb with
        /// the FFA item table, prints "ffa-misc-addr-" divs, then prints the intro story decoded
        /// from 0x0BE8A.
        /// </summary>
        private static void DumpFFAMiscText() {
            string filename = "ffa.gb";
            TableReader reader = new TableReader("ffa-items-table.txt");
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            int[,] ffaMiscStringOffsets = {
                {0xBCF6,    5},
                {0xBCFB,    5},
                {0xBD00,    5},
                {0xBD05,    0},
                {0xBD09,    4},
                {0xBD0E,    3},
                {0xBD12,    6},
                {0xBD18,    0},
                {0xBD1E,    0},
                {0xBD25,    7},
                {0xBD2C,    0},
                {0xBD31,    0},
                {0xBD35,    0},
                {0xBD38,    12},
                {0xBD45,    0},
                {0xBD56,    6},
                {0xBD5D,    0},
                {0xBD64,    0},
                {0xBD74,    0},
                {0xBD76,    0},
                {0xBD85,    0},
                {0xBD87,    4},
                {0xBD8B,    0},
                {0xBD8E,    0},
                {0xBD92,    4},
                {0xBD96,    4},
                {0xBD9A,    2},
                {0xBD9C,    0},
                {0xBDA2,    0},
                {0xBDA8,    0},
                {0xBDAE,    0},
                {0xBDC2,    17},
                {0xBDD3,    0},
                {0xBDE5,    4},
                {0xBDE9,    4},
                {0xBDED,    4},
                {0xBDF1,    4},
                {0xBDF5,    4},
                {0xBDF9,    4},
                {0xBDFD,    4},
                {0xBE52,    8},
                {0xBE5A,    8},
                {0xBE62,    0},
                {0xBE77,    18}
            };

            reader.convertToHTML = true;
            reader.debugOn = false;
            reader.showAllCodes = false;

            totalFFAMiscStrings = 0;
            int i = 0;
            for (i = 0; i < ffaMiscStringOffsets.Length/2; i++) {
                
                if (ffaMiscStringOffsets[i,1] <= 0) {
                    reader.maxLength = 5000;
                } else {
                    reader.maxLength = ffaMiscStringOffsets[i, 1];
                }

                ffaMiscStringPointers[i] = ffaMiscStringOffsets[i, 0];
                ffaMiscStrings[totalFFAMiscStrings] = reader.GetLine(fs, ffaMiscStringPointers[i], -1);
                
                //Fix buggy line
                if (ffaMiscStringPointers[i] == 0xBD74 ) {
                    // The decoded text for offset 0xBD74 is discarded, so that entry's div holds a
                    // single space.
                    ffaMiscStrings[totalFFAMiscStrings] = " ";
                }

                totalFFAMiscStrings++;
            }
            

            // Address IDs use the same minus-0x4000 step as the SD1 dump, e.g. 0xBCF6 becomes
            // "ffa-misc-addr-7CF6".
            for (i = 0; i < totalFFAMiscStrings; i++) {

                int cptr = ffaMiscStringPointers[i] - 0x4000;

                if (reader.convertToHTML) {
                    string tempstr = "<div id=\"ffa-misc-addr-" + cptr.ToString("X4") + "\">" + ffaMiscStrings[i] + "</div>";

                    Console.WriteLine(tempstr);
                } else {
                    Console.WriteLine(cptr.ToString("X4") + "\t" + ffaMiscStrings[i]);
                }
            }
            // The same story reader class is used with the FFA story table; the format again
            // follows the misc reader's convertToHTML.
            SD1StoryTableReader_Script storyreader = new SD1StoryTableReader_Script("ffa-story-table.txt");
            storyreader.convertToHTML = true;


            int storyStart = 0x0BE8A;
            string storyline = storyreader.GetLine(fs, storyStart, -1);
            if (reader.convertToHTML) {
                string tempstr = "<div id=\"ffa-intro-story\">" + storyline + "</div>";
                Console.WriteLine(tempstr);
            } else {
                Console.WriteLine(storyStart.ToString("X4") + "\t" + storyline);
            }

            fs.Close();
        }

        /// <summary>
        /// Emits SD1 misc strings under IDs built from the FFA misc addresses at the same index, so
        /// SD1 text can sit at matching positions in FFA-keyed HTML. DumpSD1MiscText and
        /// DumpFFAMiscText must both have run first, and the loop bound comes from the FFA count.
        /// </summary>
        private static void DumpMiscTextForWanderbarHTML() {
            for (int i = 0; i < totalFFAMiscStrings; i++) {
                string str = sd1MiscStrings[i];

                // Same minus-0x4000 address step as DumpFFAMiscText, so the IDs line up with its
                // "ffa-misc-addr-" IDs apart from the prefix.
                int sd1_cptr = ffaMiscStringPointers[i] - 0x4000;
                string tempstr = "<div id=\"sd1comp-misc-addr-" + sd1_cptr.ToString("X4") + "\">" + str + "</div>";
                Console.WriteLine(tempstr);
            }
        }

        /// <summary>
        /// For each script line index up to the FFA line count, cleans the SD1 line and prints it
        /// twice: once keyed by SD1 line index and once by the FFA raw pointer at that index.
        /// DumpSD1Script must run first so sd1Strings holds no nulls, and DumpFFAScript must run
        /// first so totalFFALines and ffaStringOffsets are set.
        /// </summary>
        private static void DumpWanderbarHTML() {
            int[] lineCounters = new int[50000];
            int ii;
            for (ii = 0; ii < lineCounters.Length; ii++) {
                lineCounters[ii] = 0;
            }

            for (int i = 0; i < totalFFALines; i++) {
                
                string str = sd1Strings[i];

                int j = 0;
                // Same tag cleanup as CleanScriptText, written out inline.
                for (j = 0; j < 255; j++) {
                    str = str.Replace("> ", ">");
                    str = str.Replace(">　", ">");
                    str = str.Trim();

                    str = str + "***";
                    str = str.Replace("<br />***", "");
                    str = "***" + str;
                    str = str.Replace("***<br />", "");
                    str = str.Replace("***", "");

                    str = "***" + str;
                    str = str.Replace("***<hr />", "");
                    str = str.Replace("***", "");

                    str = str + "***";
                    str = str.Replace("<hr />***", "");
                    str = str.Replace("***", "");

                    str = str.Replace("<br /> ", "<br />");
                    str = str.Replace("<hr /><hr />", "<hr />");
                    str = str.Replace("<hr /><br />", "<hr />");
                    str = str.Replace("<br /><hr />", "<hr />");
                    str = str.Replace("<br />　", "<br />");
                    str = str.Replace("<hr /> ", "<hr />");
                    str = str.Replace("<hr />　", "<hr />");

                    str = str.Replace("<br /><br /><br />", "<br /><br />");

                }

                // FFA raw pointer at the same line index, or -1. A -1 formats with "X4" as
                // "FFFFFFFF", so such lines get that ID.
                int ffa_cptr = ffaStringOffsets[i];
                string lineStr = "";

                // Lines are skipped when the SD1 pointer is empty or the text is empty before or
                // after cleaning, so only lines with visible text produce divs.
                if (sd1StringPointers[i] != -1 && sd1Strings[i] != "" && str != "") {
                    if (ffa_cptr != -1) {
                        lineCounters[ffa_cptr]++;
                    }

                    // The same cleaned SD1 text goes into both divs; only the ID differs.
                    Console.WriteLine("<div id=\"sd1comp-script-" + i.ToString() + "\">" + str + "</div>");
                    Console.WriteLine("<div id=\"sd1comp-addr-" + ffa_cptr.ToString("X4") + lineStr + "\">" + str + "</div>");
                }
                
            }
        }

        /// <summary>
        /// Reads FFA enemy stat records and prints one HTML block per regular enemy: name, image
        /// path, HP, offense, defense, exp, money, dropped item and quote. A second loop then
        /// prints HP, exp and money for 48 boss records from a separate table.
        /// </summary>
        private static void DumpFFAEnemyData() {
            string filename = "ffa.gb";
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);

            string outputStr = "";
            int rompos = 0;
            // Base of the 14-byte regular enemy records; record i starts at 0x0D9FE + i * 14.
            int tableRomStart = 0x0D9FE;

            int exp = 0;
            int money = 0;
            int off = 0;
            int def = 0;
            int hp = 0;
            // Starts at 16 and rises by one per record in the same loop that starts i at 16, so it
            // always equals i. It indexes enemyPics and enemyQuotes and numbers the "enemy-info-"
            // IDs.
            int enemyCount = 16;
            int speed = 0;
            int i;
            // Indexed by i - 16, so the first name belongs to record 16.
            string[] enemyNames = {
                "Mini-Devil",
                "Rabi",
                "Goblin",
                "Myconid",
                "Gureru",
                "Mudman",
                "Lizardman",
                "Death Flower",
                "Green Slime",
                "Skeleton",
                "Roper",
                "Land Leech",
                "Zombie",
                "Wererat",
                "Pumpkin Bomb",
                "Blood Owl",
                "Killer Bee",
                "Gas Cloud",
                "Orc",
                "Death Crab",
                "Tarantula",
                "Butler(?)",
                "Mimic",
                "Raster",
                "Porcupine",
                "Mandrake",
                "Eye-Spy",
                "Werewolf",
                "Ghost",
                "Basilisk",
                "Death Scorpion",
                "Saurus",
                "Mummy",
                "Chompizard",
                "Cobra",
                "Shadow Zero",
                "Magician",
                "Red Wisp",
                "Gargoyle",
                "Ape",
                "Molebear",
                "Ogre",
                "Banejako",
                "Phantasm",
                "Minotaur",
                "Wizard",
                "Darkstalker",
                "Shadow Knight",
                "Megazone",
                "Dragonfly",
                "Bulette",
                "Snowman",
                "Sabercat",
                "Walrus",
                "Duck Soldier",
                "Poto",
                "Air Element",
                "Beholder",
                "Mantari",
                "Griffon Hand",
                "Tortoise Knight",
                "Fire Moth",
                "Earth Element",
                "Den-Den",
                "Dopplemirror",
                "Guardian",
                "Evil Sword",
                "Death Gauntlet",
                "Gracia",
                "Wander",
                "Mammo",
                "Ninja",
                "Julius",
                "Demon",
                "?????",
                "Sahagin",
                "Sea Dragon",
                "Gullfish"
            };
            // Indexed by item ID minus 0x0438; ID 0x0438 maps to the first entry and 0x043A to
            // "Potion".
            string[] enemyItems = {
                "Round Drop",
                "Ea's Tear",
                "Potion",
                "Eyedrops",
                "Antidote",
                "Gold Needle",
                "Hi-Potion",
                "Torch",
                "Magic Medicine",
                "Gold Key",
                "Key",
                "Mattock",
                "Fang",
                "Gold Bag",
                "Elixer",
                "Crystal",
                "Mole Mustache",
                "Magic Bottle",
                "Unicorn Horn",
                "",
                "Athena's Kiss",
                "Aegis Shield",
                "Genji Armor",
                "Genji Helmet",
                "Fire Knowledge",
                "Moon Mirror",
                "Thunderbolt",
                "Lambsy Pillow",
                "",
                "Ruby Ohajiki",
                "Diamond Dice",
                "Fireball",
                "Ice Missile",
                "Bacchus' Wine",
                "Adamant Drink",
                "Ea's Tear",
                "Athena's Kiss",
                "Morning Star",
                "Iron Shield",
                "Gold Armor",
                "Were-Buster",
                "Devil Axe",
                "Aegis Shield",
                "Blood Sword",
                "Ice Brand",
                "",
                "Blizzard Book",
                "Monkey Baby"
            };

            // The first 16 blank entries line it up with record numbers, since it is indexed by
            // enemyCount (equal to i). Records past the end get an empty description.
            string[] enemyPics = {
                "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "",
                "Looks quite cute, but is actually the lowest ranking devil-type monster and presumed cause of all things terrible. Its pitchfork has 30 Offense. Fire is very effective.",
                "Get too close to this cute, yellow rabbit and it'll bite you with its sharp teeth. Constantly hops around. Axes are very effective. A beast-type creature.",
                "A tiny ogre with a body smaller than a person, an ugly face, and low intelligence. Is cruel and enjoys watching humans suffer. Its short sword has 10 Offense. A demi-human creature.",
                "A mushroom person. Also known as a Matango. Its ragged skin is thin and easily cut by swords. Axe attacks are especially effective. Despite all this, it's a plant-type creature.",
                "",
                "Looks like an ordinary muddy puddle, but suddenly takes shape, drags its prey into the mud, and suffocates them. Fire, Blizzard, and Thunder are very effective. An amorphous creature.",
                "Guardian of the swamp. Stronger than a human. Its thick skin serves as its armor. Its spear has 15 Offense. Thunder, Morning Stars, and Spears are very effective. A reptilian creature.",
                ""
            };

            // Also begins with 16 blanks so index i matches record i; records past the end get an
            // empty quote.
            string[] enemyQuotes = {
                "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "",
                "I'll skewer you with my pitchfork!",
                "Hey, come dance with me!",
                "I'm a master dagger thrower!",
                "I'm gonna 'shroom ya!",
                "I turn invisible and vanish!",
                "Get too close and I'll pull you into the mud!",
                "We're guardians of the swamp.",
                "Aren't I just beautiful?",
                "*jiggle, jiggle* Hey, quit bullying me!",
                "I'm a great and magnificent skeleton knight!",
                "I'll strangle you with my feelers!",
                "Let me suck your blood!",
                "I'm gonna make you all into zombies!",
                "I'm a ratman, squeak!",
                "Yep, I'm a pumpkin ghost.",
                "I'll peck yer eyes out!",
                "I'm gonna get you with my poison butt stinger!",
                "My thunder packs a real punch!",
                "I'm the best pitchfork wielder of all goblinkind!",
                "Special Attack: Pincer Boomerang!",
                "I'm going to tie you up with my silk!",
                "",
                "Bwaha! You thought I was a treasure chest!",
                "No one hops around as fast as me!",
                "I'll blind you with the needles on my back!",
                "Don't I have such a lovely voice?",
                "INTRUDER DETECTED, FIRING BEAM",
                "I'll rip you to shreds with my sharp claws!",
                "Prepare to learn the ghastliness of ghosts!",
                "I'm the king of the lizards, just so you know!",
                "My tail's got some real nasty venom!",
                "You ain't getting my fangs, buddy!",
                "I'm gonna make you just like me!",
                "I'm hungry! Feed me!",
                "Just try and withstand my deadly venom!",
                "I'm a dweller of the world of darkness...",
                "When it comes to magic, I'm a pro!",
                "I'm gonna roast you with my fire!",
                "Pretending to be a statue is my specialty.",
                "I'll tear any human I see to shreds!",
                "My claws are the toughest in the world.",
                "I'm great and I'm crazy strong!",
                "I'm a spring gizmo.",
                "I'm gonna zap you to death!",
                "Prepare to taste my axe!",
                "I can teleport with the greatest of ease.",
                "I'm a proud knight of darkness!",
                "",
                "I'mma gobble up everything and anything!",
                "Fireball attacks are my specialty!",
                "My hard shell is my pride and joy.",
                "I'll melt if it gets too warm!",
                "Don't underestimate me just 'cause I'm a cat!",
                "I'm gonna jump and squish you!",
                "I am a brave duck warrior.",
                "Shall I make you into a Moogle?",
                "Have a taste of my tornado attack!",
                "I can teleport in the blink of an eye!",
                "My giant fins let me fly through the air so easily.",
                "I'll rip you to pieces with my talons!",
                "We're the ultimate coast guard!",
                "My crimson flames will burn you to a crisp!",
                "I can meld with the ground, you know!",
                "I'll blind you with my slime!",
                "I'll show you your double!",
                "I'm gonna slice and dice you into little pieces!",
                "YOU ARE ENEMY! WILL DEFEAT YOU!",
                "I'm gonna crush you with my own one hand!",
                "I'm a duck prince.",
                "My speciality is ducking and disappearing.",
                "I'll squash you with a boulder!",
                "Shuriken-throwing is my specialty.",
                "",
                "You will become a servant of evil!",
                "",
                "Just try and withstand my multi-pitchfork attack!",
                "I'm gonna burn you to death with my fireballs!",
                "I can even walk on land!"
            };

            // Covers records 16 through 96, 81 in all.
            for (i = 16; i < 97; i++) {
                outputStr = "";

                // Record 16 starts at 0x0D9FE + 16 * 14 = 0x0DADE.
                rompos = tableRomStart + i * 14;
                fs.Seek(rompos, SeekOrigin.Begin);

                outputStr += " " + fs.ReadByte().ToString("X2");
                // Byte 1 of the record is scaled by 4 to give HP, e.g. 0x19 (25) gives 100.
                hp = fs.ReadByte() * 4;
                outputStr += "\tHP:" + hp.ToString();
                outputStr += "\t" + fs.ReadByte().ToString("X2");
                outputStr += " " + fs.ReadByte().ToString("X2");
                outputStr += " " + fs.ReadByte().ToString("X2");
                outputStr += " " + fs.ReadByte().ToString("X2");
                // Offense and defense are bytes 6 and 7 and are used unscaled.
                off = fs.ReadByte();
                outputStr += "\tOFF:" + off.ToString();
                def = fs.ReadByte();
                outputStr += "\tDEF:" + def.ToString();
                outputStr += "\t" + fs.ReadByte().ToString("X2");
                outputStr += " " + fs.ReadByte().ToString("X2");
                outputStr += " " + fs.ReadByte().ToString("X2");
                // Byte 11; only the following two bytes, exp (12) and money (13), reach the HTML,
                // which completes the 14-byte record.
                speed = fs.ReadByte();
                outputStr += " " + speed.ToString("X2");

                
                exp = fs.ReadByte();
                // Pads or cuts to exactly three characters; a byte value is at most 255, so
                // nothing is lost.
                outputStr += "\tEXP:" + exp.ToString().PadRight(3).Substring(0, 3);
                money = fs.ReadByte();
                outputStr += "  \tMONEY:" + money.ToString().PadRight(3).Substring(0, 3);

                // Item IDs come from a separate table of 24-byte records, sitting 22 bytes into
                // each record. For i > 36 three extra records are skipped, e.g. i = 37 reads
                // 0xDF5A + 888 + 22 + 72 = 0xE330.
                int itemPos = 0xDF5A + (i) * 24 + 22;
                if (i > 36) { //account for bosses
                    itemPos = itemPos + 3 * 24;
                }
                fs.Seek(itemPos, SeekOrigin.Begin);
                // 16-bit little-endian item ID; 0 means no drop.
                int item = fs.ReadByte() | (fs.ReadByte() << 8);

                outputStr += "\tITEM: " + item.ToString();
                
                string enemyName = "-------";
                // Falls back to "-------" when i - 16 runs past the name list.
                if ((i >= 16) && (i <= 96) && ((i-16) < enemyNames.Length)) {
                    enemyName = enemyNames[i-16];
                }
                string enemyNameTrunc = enemyName.PadRight(14).Substring(0, 14);


                string outputHTML = "<div class=\"enemy-name\">" + enemyName + "</div>";
                outputHTML = outputHTML + "<img src=\"images/enemies/" + i.ToString() + ".jpg\" class=\"enemy-image\" />";

                outputHTML += "<table class=\"enemy-stats\">";
                outputHTML = outputHTML + "<tr><td>Max HP:</td><td>" + hp.ToString() + "</td></tr>";
                outputHTML = outputHTML + "<tr><td>Offense:</td><td>" + off.ToString() + "</td></tr>";
                outputHTML = outputHTML + "<tr><td>Defense:</td><td>" + def.ToString() + "</td></tr>";
                outputHTML = outputHTML + "<tr><td>Exp:</td><td>" + exp.ToString() + "</td></tr>";
                outputHTML = outputHTML + "<tr><td>Money:</td><td>" + money.ToString() + "</td></tr>";

                // A non-zero ID is converted to a list index by subtracting 0x0438; an ID of 0
                // prints "- - -".
                if (item != 0) {
                    outputHTML = outputHTML + "<tr><td>Item:</td><td>" + enemyItems[item-0x0438] + "</td></tr>";
                } else {
                    outputHTML = outputHTML + "<tr><td>Item:</td><td>- - -</td></tr>";
                }

                outputHTML += "</table>";


                string enemyPic = "";
                if (enemyCount < enemyPics.Length) {
                    enemyPic = enemyPics[enemyCount];
                }

                string enemyQuote = "";
                if (enemyCount < enemyQuotes.Length) {
                    enemyQuote = enemyQuotes[enemyCount];
                }

                // One div per enemy with ID "enemy-info-" plus the record number, holding the
                // stats table, a clearfix div and the quote table.
                Console.WriteLine("<div id=\"enemy-info-" + enemyCount + "\">"
                    + outputHTML +
                    "<div class=\"clearfix\"></div>"
                    + "<table class=\"enemy-quote\"><tr><td>Quote:</td><td>" + enemyQuote + "</td></tr></table>"                    
                    + "</div>");
                enemyCount++;
            }

            // Boss names by boss index; indices from 21 up fall back to "---".
            string[] bossNames = {
                "Vampire",
                "Hydra",
                "Medusa",
                "Ankhegg",
                "Mindflare",
                "Golem",
                "Cyclops",
                "Chimera",
                "Marilith",
                "Kraken",
                "Ifrit",
                "Lich",
                "Garuda",
                "Dragon",
                "Julius (2)",
                "Dragon Zombie",
                "Jackal",
                "Julius (3)",
                "Fullmetalhaggar",
                "Mantis Ant",
                "Red Dragon"
            };

            string[] bossQuotes = {
                "Desc 0",
                "Desc 1",
                "Desc 2",
                "Desc 3",
                "Desc 4",
                "Desc 5",
                "Desc 6",
                "Desc 7",
                "Desc 8",
                "Desc 9",
                "Desc 10",
                "Desc 11",
                "Desc 12",
                "Desc 13",
                "Desc 14",
                "Desc 15",
                "Desc 16",
                "Desc 17",
                "Desc 18",
                "Desc 19",
                "Desc 20"
            };

            Console.WriteLine("");
            Console.WriteLine("");
            Console.WriteLine("");
            // Boss records are 24 bytes apart starting at 0x10739; boss i starts at 0x10739 + i *
            // 24.
            for (i = 0; i < 48; i++) {
                outputStr = "Boss " + i.ToString("X2") + ":";

                rompos = (0x10739) + i * 24;
                fs.Seek(rompos, SeekOrigin.Begin);
                
                // Byte 0 is skipped. Byte 1 is scaled by 16 for HP; bytes 2 and 3 are exp and
                // money, used unscaled.
                fs.ReadByte();
                hp = fs.ReadByte()*16;
                exp = fs.ReadByte();
                money = fs.ReadByte();

                string enemyName = "---";
                if (i < bossNames.Length) {
                    enemyName = bossNames[i];
                }

                string enemyQuote = "---";
                if (i < bossQuotes.Length) {
                    enemyQuote = bossQuotes[i];
                }

                // Shown as current HP next to the maximum. A byte of 0x20 gives hp 512, so the
                // line reads "511 / 512"; a byte of 0 gives "-1 / 0".
                int currHP = hp - 1;

                string outputHTML = "<div class=\"enemy-name\">" + enemyName + "</div>";
                outputHTML = outputHTML + "<img src=\"images/enemies/boss-" + i.ToString() + ".jpg\" class=\"enemy-image\" />";

                outputHTML += "<table class=\"enemy-stats\">";
                outputHTML = outputHTML + "<tr><td>HP:</td><td><span class=\"bosscurrhp\">" + currHP.ToString() + "</span> / " + hp.ToString() + "</td></tr>";
                outputHTML = outputHTML + "<tr><td>Exp:</td><td>" + exp.ToString() + "</td></tr>";
                outputHTML = outputHTML + "<tr><td>Money:</td><td>" + money.ToString() + "</td></tr>";
                outputHTML += "</table>";

                Console.WriteLine("<div id=\"enemy-info-boss-" + i + "\">"
                    + outputHTML
                    + "<div class=\"clearfix\"></div>"
                    + "<div class=\"enemy-desc\">" + enemyQuote + "</div></div>");
            }
            fs.Close();
        }
        
        /// <summary>
        /// Removes leading and trailing &lt;br /&gt; and &lt;hr /&gt; tags, spaces (including the
        /// full-width U+3000 space) that follow a tag, and redundant tag pairs from decoded HTML
        /// script text. Each pass strips only one tag at each end, so the block repeats a fixed 255
        /// times to handle runs of tags.
        /// </summary>
        private static string CleanScriptText(string str) {
            
            string str2 = str;
            int j = 0;
            for (j = 0; j < 255; j++) {
                // Spaces right after a closing angle bracket are dropped, both ASCII and
                // full-width.
                str2 = str2.Replace("> ", ">");
                str2 = str2.Replace(">　", ">");
                str2 = str2.Trim();

                // A "***" marker fixes the end of the string so Replace can remove only a trailing
                // <br />. E.g. "<br /><br />Hi<br />" becomes "<br />Hi" after the first pass and
                // "Hi" after the second.
                str2 = str2 + "***";
                str2 = str2.Replace("<br />***", "");
                str2 = "***" + str2;
                str2 = str2.Replace("***<br />", "");
                str2 = str2.Replace("***", "");

                // Same marker trick to remove one leading <hr />.
                str2 = "***" + str2;
                str2 = str2.Replace("***<hr />", "");
                str2 = str2.Replace("***", "");

                // And one trailing <hr />.
                str2 = str2 + "***";
                str2 = str2.Replace("<hr />***", "");
                str2 = str2.Replace("***", "");

                // Merges adjacent tags so an <hr /> absorbs a neighbouring <br /> or another <hr
                // />, and drops spaces after them.
                str2 = str2.Replace("<br /> ", "<br />");
                str2 = str2.Replace("<hr /><hr />", "<hr />");
                str2 = str2.Replace("<hr /><br />", "<hr />");
                str2 = str2.Replace("<br /><hr />", "<hr />");
                str2 = str2.Replace("<br />　", "<br />");
                str2 = str2.Replace("<hr /> ", "<hr />");
                str2 = str2.Replace("<hr />　", "<hr />");

                // Three consecutive line breaks become two; repeated passes bring longer runs down
                // to two as well.
                str2 = str2.Replace("<br /><br /><br />", "<br /><br />");

            }
            // Returns the text after all 255 passes.
            return str2;
        }
    }
}
