/*
 * Turns byte runs read from a FileStream into text, using a table file of key=value lines that
 * maps hex byte codes to strings. TableReader loads the table into two Hashtables, looks entries
 * up in either direction, and has a plain reader that stops at a zero byte. SD1TableReader_Script
 * switches between a command mode, where bytes become bracketed code names with argument bytes,
 * and a text mode, where bytes go through the table; it tracks nested blocks and records where
 * text blocks start. SD1StoryTableReader_Script reads until a 0x01 byte and wraps lines. Each
 * reader needs LoadTextTable to run first.
 */
using System;
using System.IO;
using System.Collections;

namespace SD1Dumper
{
    /// <summary>
    /// One entry per text block found by SD1TableReader_Script.GetLine. The caller owns the array
    /// and passes it in; the reader fills the next free slot each time it meets a 0x04 command
    /// byte.
    /// </summary>
    public struct TextBlock {
        public int parentLineID;
        public int subLineID;
        public int romStart;
        /// <summary>
        /// cpuStart is always set to romStart minus 0x30000, so a romStart of 0x31000 gives a
        /// cpuStart of 0x1000.
        /// </summary>
        public int cpuStart;
        public String text;
    }

	/// <summary>
	/// Base reader that holds the code table and the output settings that the script and story
	/// readers inherit.
	/// </summary>
	public class TableReader
	{
		/// <summary>
		/// Cap on the bytes one GetLine call reads. It counts the opening byte, each later byte
		/// and, in the script reader, argument bytes too.
		/// </summary>
		public int maxLength = 5000;
		/// <summary>
		/// When true, the readers emit HTML such as &lt;br /&gt; in place of bracketed control
		/// names, and command codes are dropped from the output.
		/// </summary>
		public bool convertToHTML = false;
        /// <summary>
        /// Read only by the script reader's command mode: when false, no command code is written,
        /// including the [END] marker.
        /// </summary>
        public bool showAllCodes = true;

        public Boolean debugOn = true;

        /// <summary>
        /// Maps table keys (hex text such as "A3") to their strings; HexToEntry reads it.
        /// </summary>
        private Hashtable htoeEntries;
		/// <summary>
		/// Reverse of htoeEntries, mapping a string back to its hex key text; EntryToHex reads it.
		/// </summary>
		private Hashtable etohEntries;

		String tableFilename;
		
		/// <summary>
		/// Leaves both tables null, so LoadTextTable has to be called before any lookup or GetLine
		/// call. Indexing a null Hashtable throws NullReferenceException.
		/// </summary>
		public TableReader()
		{
		}

		public TableReader(String filename)
		{
			LoadTextTable(filename);
		}

		/// <summary>
		/// Replaces both tables with new ones built from the file, so a second call discards the
		/// earlier table rather than merging it.
		/// </summary>
		public void LoadTextTable(String filename)
		{
			tableFilename = filename;
			string[] lines = File.ReadAllLines(tableFilename);
			htoeEntries = new Hashtable();
			etohEntries = new Hashtable();
			string[] tokens;

			foreach(string line in lines)
			{
				// Splits at the first '=' only, so a value may itself contain '=': "41=a=b" maps
				// "41" to "a=b". Lines with no '=' are skipped.
				tokens = line.Split('=', 2);
				if (tokens.Length < 2)
					continue;
				// The indexer overwrites, so for a repeated key the later line wins. For a
				// repeated value the reverse table keeps the key from the later line.
				htoeEntries[tokens[0]] = tokens[1];
				etohEntries[tokens[1]] = tokens[0];
			}
		}

		/// <summary>
		/// Builds the key text from the number and returns the mapped string, or null when the
		/// table has no such key. Lookups are case sensitive, so table keys must use uppercase hex.
		/// </summary>
		public String HexToEntry(int hex)
		{
			string s = String.Format("{0:X}", hex);
			// Values under 16 get a leading zero to match two-digit keys: 0x5 looks up "05", while
			// 0xA3 looks up "A3" and 0x1A3 looks up "1A3".
			if (hex < 16)
				s = hex.ToString("X2");
			if (htoeEntries[s] != null)
				return (String)htoeEntries[s];
			else return null;
		}

		/// <summary>
		/// Inverse of HexToEntry. It returns the key as a number, or -1 when the string is not in
		/// the table.
		/// </summary>
		public int EntryToHex(String entry)
		{
			String s = (String)etohEntries[entry];
			if (s != null)
			{
				// The stored key is parsed as hex, so "1A3" returns 419. A key that is not valid
				// hex makes int.Parse throw FormatException.
				return 
					int.Parse(s, 
						System.Globalization.NumberStyles.HexNumber);
			}
			else return -1;
		}

		/// <summary>
		/// True only for the listed characters, which include both ASCII and Japanese punctuation.
		/// The argument is compared as a whole string, so a multi-character value never matches.
		/// </summary>
		public bool IsPunctuation(String lastChar)
		{
			bool periodPunct = false;
			//日本語で句読点になる文字
			if(	lastChar == "." || lastChar == "。" ||
				lastChar == "!" ||
				lastChar == "?" ||
				lastChar == "‥" || lastChar == "…" ||
				lastChar == "」" ||
				lastChar == "』")
			{
				periodPunct = true;
			}
			return periodPunct;
		}

		/// <summary>
		/// Matches a larger, mostly full-width set of symbols and brackets than IsPunctuation. The
		/// two sets share "‥", "」", "』" and "。", while the ASCII ".", "!" and "?" appear only in
		/// IsPunctuation.
		/// </summary>
		public bool isSentenceEnder(String lastChar)
		{
			if( lastChar == "！" || lastChar == "〉" ||
				lastChar == "♪" || lastChar == "[" || lastChar == "]" ||
				lastChar == "(" || lastChar == ")" || lastChar == "・" ||
				lastChar == "‥" || lastChar == "：" ||	lastChar == "－" ||
				lastChar == "＆" || lastChar == "／" || lastChar == "～" ||
				lastChar == "「" || lastChar == "」" || lastChar == "『" ||
				lastChar == "』" || lastChar == "？" || lastChar == "☆" ||
				lastChar == "。" || lastChar == "♥")
			{
				return true;
			}
			else
			{
				return false;
			}
		}

        /// <summary>
        /// Seeks to loc and turns each byte into its table string until a zero byte, which is
        /// consumed but not added to the output. With bytes 41 42 00 the result is the entries for
        /// "41" and "42". Each byte is looked up by itself, so table keys above FF are never
        /// reached here.
        /// </summary>
        public virtual String GetLine(FileStream f, int loc, int nextPointerLoc)
        {
			string s = "";
            int curr = 0;
            int currCounter = 0;
            int totalChars = 0;
			int prev = 0;
			f.Seek(loc, SeekOrigin.Begin);
			
			curr = f.ReadByte(); currCounter++;
			// The first read already sets currCounter to 1, so at most maxLength bytes are
			// converted before the loop gives up without a zero byte.
			while (curr != 0x00 && currCounter <= maxLength)
			{
                string t = HexToEntry(curr);
				if (t != null)
				{
					s += t;
				}
				else
				{
					// A byte with no table entry is shown as its two-digit hex in brackets, for
					// example "[9F]", so no byte is silently lost.
					s += "[" + curr.ToString("X2") + "]";
				}
                totalChars++;

				prev = curr;
				curr = f.ReadByte(); currCounter++;
			}
			return s;
        }

    }

    /// <summary>
    /// Script reader. Its GetLine takes a different parameter list from the base one, so it is an
    /// overload and the three-argument base GetLine is still callable on this class.
    /// </summary>
    class SD1TableReader_Script : TableReader
    {
        public SD1TableReader_Script(String filename)
        {
            LoadTextTable(filename);
        }

        /// <summary>
        /// Walks a script from loc. doEOLCheck selects the mode: false means command mode, where
        /// the switch names each byte and reads its argument bytes; true means text mode, where
        /// bytes go through the table and only a few control bytes are special. currBlockDepth
        /// counts open blocks, and the call ends when a closing byte takes it below zero. Trace for
        /// 04 41 42 00 00: TEXTMODE opens depth 1 and records a block, 41 and 42 become text, 00
        /// gives [BLOCKEND] at depth 0, and the last 00 gives [END] at depth -1.
        /// </summary>
        public virtual String GetLine(FileStream f, int loc, int nextPointerLoc, int conditionalDepth,
            TextBlock[] textBlocks, ref int textBlockTotal, Boolean stopAtFirstEOL, int parentLineID)
        {
            string s = "";
            int curr = 0;
            int currCounter = 0;
            int totalChars = 0;
            int prev = 0;
            int currBlockDepth = 0;
            int currSubLine = 0;

            Boolean doEOLCheck = false;

            // With stopAtFirstEOL the walk starts in text mode and ends at the first zero byte.
            // That byte is checked before any processing, so no END or BLOCKEND marker is emitted
            // for it.
            if (stopAtFirstEOL)
            {
                doEOLCheck = true;
            }

            f.Seek(loc, SeekOrigin.Begin);

            curr = f.ReadByte(); currCounter++;

            // The loop runs only while depth is zero or more, so one unmatched closing byte ends
            // the call. Reaching maxLength also ends it, and in that case no end marker is
            // written.
            while ( currCounter<=maxLength && currBlockDepth>=0)
            {
                if(curr==0 && stopAtFirstEOL)
                {
                    break;
                }

                int shownSize = 0;

                // Defaults to the byte's bare hex, so any byte the switch does not rename is shown
                // as, for example, "[0D]" with no '$' and no arguments.
                string ctrlCodeStr = curr.ToString("X2");
                string ctrlCodeArgs;
                int j;
                string cond8s;
                int k;
                string cond9s;
                int l;
                string condBs;
                int m;
                string condCs;
                int n, o;

                // Command mode. The switch picks a display name and shownSize, the number of
                // argument bytes read after it. Some cases also change depth or switch to text
                // mode.
                if (doEOLCheck == false)
                {
                    switch (curr)
                    {
                        // The name is chosen before the decrement: END when no block is open,
                        // otherwise BLOCKEND. In HTML mode only a BLOCKEND produces output, a
                        // horizontal rule.
                        case 0x00:
                            {
                                shownSize = 0;
                                ctrlCodeStr = (currBlockDepth == 0) ? "END" : "BLOCKEND";
                                if(ctrlCodeStr == "BLOCKEND")
                                {
                                    s += (convertToHTML) ? "<hr />" : "";
                                }
                                currBlockDepth--;
                                doEOLCheck = false;
                            }
                            break;

                        case 0x01:
                            {
                                ctrlCodeStr = "$01";
                                shownSize = 1;
                            }
                            break;
                        case 0x02:
                            shownSize = 2;
                            ctrlCodeStr = "GOSUB1";
                            doEOLCheck = false;
                            break;
                        // FOR opens a nested block, so a later zero byte closes it as BLOCKEND
                        // instead of ending the call.
                        case 0x03:
                            ctrlCodeStr = "FOR";
                            shownSize = 3;
                            currBlockDepth++;
                            break;
                        // Opens a block and switches to text mode for the following bytes. It also
                        // writes the next textBlocks slot and advances textBlockTotal, which the
                        // caller sees through ref. A full array makes the write throw
                        // IndexOutOfRangeException.
                        case 0x04:
                            shownSize = 0;
                            ctrlCodeStr = "TEXTMODE";
                            doEOLCheck = true;
                            currBlockDepth++;
                            // f.Position is already past the 0x04 byte, so romStart is the offset
                            // of the block's first text byte. subLineID counts 0, 1, 2 and so on
                            // within this call.
                            textBlocks[textBlockTotal].romStart = (int)(f.Position);
                            textBlocks[textBlockTotal].cpuStart = (int)(f.Position) - 0x30000;
                            textBlocks[textBlockTotal].parentLineID = parentLineID;
                            textBlocks[textBlockTotal].subLineID = currSubLine++;
                            textBlockTotal++;
                            break;

                        case 0x05://GOSUB2
                            shownSize = 2;
                            ctrlCodeStr = "GOSUB2";
                            break;
                        case 0x06:
                            ctrlCodeStr = "$06";
                            shownSize = 1;
                            break;
                        case 0x07:
                            ctrlCodeStr = "$07";
                            shownSize = 1;
                            break;
                        // Variable-length argument: bytes are read up to and including a zero
                        // byte, then one more byte is read. For 08 05 03 00 07 the output is
                        // "COND_8 05 03 00 07". shownSize stays 0, so no "_XX" arguments follow.
                        // Cases 0x09, 0x0B and 0x0C work the same way.
                        case 0x08:
                            cond8s = "";
                            j = 0;
                            do
                            {
                                j = f.ReadByte();
                                currCounter++;
                                cond8s += " " + j.ToString("X2");
                            } while (j != 0x00);
                            j = f.ReadByte();
                            currCounter++;
                            cond8s += " " + j.ToString("X2");
                            ctrlCodeStr = "COND_8" + cond8s;
                            break;
                        case 0x09:
                            cond9s = "";
                            k = 0;
                            do
                            {
                                k = f.ReadByte();
                                currCounter++;
                                cond9s += " " + k.ToString("X2");
                            } while (k != 0x00);
                            k = f.ReadByte();
                            currCounter++;
                            cond9s += " " + k.ToString("X2");
                            ctrlCodeStr = "COND_9" + cond9s;
                            break;
                        case 0x0a:
                            ctrlCodeStr = "$0A";
                            shownSize = 2;
                            break;
                        case 0x0B:
                            condBs = "";
                            l = 0;
                            do
                            {
                                l = f.ReadByte();
                                currCounter++;
                                condBs += " " + l.ToString("X2");
                            } while (l != 0x00);
                            l = f.ReadByte();
                            currCounter++;
                            condBs += " " + l.ToString("X2");
                            ctrlCodeStr = "COND_B" + condBs;
                            break;
                        case 0x0C:
                            condCs = "";
                            m = 0;
                            do
                            {
                                m = f.ReadByte();
                                currCounter++;
                                condCs += " " + m.ToString("X2");
                            } while (m != 0x00);
                            m = f.ReadByte();
                            currCounter++;
                            condCs += " " + m.ToString("X2");
                            ctrlCodeStr = "COND_C" + condCs;
                            break;
                        // In command mode 0x10 and 0x11 are only named as "$10" and "$11" and do
                        // not change mode. They act as OPENWIN and CLOSEWIN only in text mode.
                        case 0x10:
                            ctrlCodeStr = "$10";
                            shownSize = 0;
                            break;
                        case 0x11:
                            ctrlCodeStr = "$11";
                            shownSize = 0;
                            break;
                        case 0x14:
                            ctrlCodeStr = "$14";
                            shownSize = 0;
                            break;
                        case 0x18:
                            ctrlCodeStr = "$18";
                            shownSize = 0;
                            break;

                        case 0x19:
                            ctrlCodeStr = "$19";
                            shownSize = 2;
                            break;

                        case 0x80:
                            ctrlCodeStr = "$80";
                            shownSize = 0;
                            break;

                        case 0x81:
                            ctrlCodeStr = "$81";
                            shownSize = 0;
                            break;

                        case 0x84:
                            ctrlCodeStr = "$84";
                            shownSize = 0;
                            break;

                        case 0x85:
                            ctrlCodeStr = "$85";
                            shownSize = 0;
                            break;

                        case 0x86:
                            ctrlCodeStr = "$86";
                            shownSize = 0;
                            break;
                        case 0x87:
                            ctrlCodeStr = "$87";
                            shownSize = 0;
                            break;
                        case 0x88:
                            ctrlCodeStr = "$88";
                            shownSize = 0;
                            break;
                        case 0x89:
                            ctrlCodeStr = "$89";
                            shownSize = 0;
                            break;
                        case 0x8A:
                            ctrlCodeStr = "$8A";
                            shownSize = 2;
                            break;

                        case 0x98:
                            ctrlCodeStr = "$98";
                            shownSize = 0;
                            break;

                        case 0x99:
                            ctrlCodeStr = "$99";
                            shownSize = 2;
                            break;

                        case 0x9C:
                            ctrlCodeStr = "$9C";
                            shownSize = 1;
                            break;

                        case 0xA4:
                            ctrlCodeStr = "$A4";
                            shownSize = 0;
                            break;

                        case 0xA5:
                            ctrlCodeStr = "$A5";
                            shownSize = 0;
                            break;

                        case 0xA6:
                            ctrlCodeStr = "$A6";
                            shownSize = 0;
                            break;

                        case 0xA9:
                            ctrlCodeStr = "$A9";
                            shownSize = 0;
                            break;

                        case 0xAC:
                            shownSize = 0;
                            ctrlCodeStr = "OPENMAP";
                            break;

                        case 0xAD:
                            shownSize = 0;
                            ctrlCodeStr = "DISPLAYMAP";
                            break;

                        case 0xAE:
                            shownSize = 0;
                            ctrlCodeStr = "CLOSEMAP";
                            break;


                        case 0xB0:
                            ctrlCodeStr = "$B0";
                            shownSize = 3;
                            break;

                        case 0xBA:
                            ctrlCodeStr = "$BA";
                            shownSize = 3;
                            break;

                        case 0xBC:
                            shownSize = 0;
                            ctrlCodeStr = "FADEIN";
                            break;

                        case 0xBD:
                            shownSize = 0;
                            ctrlCodeStr = "FADEOUT";
                            break;
                        case 0xBF:
                            shownSize = 0;
                            ctrlCodeStr = "FLASHSCREEN";
                            break;

                        case 0xC0:
                            ctrlCodeStr = "$C0";
                            shownSize = 0;
                            break;

                        case 0xC2:
                            ctrlCodeStr = "$C2";
                            shownSize = 1;
                            break;

                        case 0xC4:
                            ctrlCodeStr = "$C4";
                            shownSize = 1;
                            break;

                        case 0xC5:
                            ctrlCodeStr = "$C5";
                            shownSize = 1;
                            break;

                        case 0xC6:
                            ctrlCodeStr = "NAMINGSCREEN";
                            shownSize = 0;
                            break;

                        case 0xC8:
                            ctrlCodeStr = "RESETGAME";
                            shownSize = 0;
                            break;

                        case 0xC9:
                            ctrlCodeStr = "$C9";
                            shownSize = 2;
                            break;

                        case 0xCA:
                            ctrlCodeStr = "$CA";
                            shownSize = 2;
                            break;

                        case 0xD1:
                            ctrlCodeStr = "$D1";
                            shownSize = 2;
                            break;

                        case 0xD4:
                            ctrlCodeStr = "$D4";
                            shownSize = 1;
                            break;

                        case 0xD6:
                            ctrlCodeStr = "$D6";
                            shownSize = 1;
                            break;

                        case 0xD8:
                            ctrlCodeStr = "$D8";
                            shownSize = 1;
                            break;

                        case 0xDA:
                            ctrlCodeStr = "$DA";
                            shownSize = 1;
                            break;

                        case 0xDB:
                            ctrlCodeStr = "$DB";
                            shownSize = 1;
                            break;

                        case 0xDC:
                            ctrlCodeStr = "$DC";
                            shownSize = 0;
                            break;

                        case 0xDE:
                            ctrlCodeStr = "$DE";
                            shownSize = 0;
                            break;

                        case 0xE0:
                            ctrlCodeStr = "$E0";
                            shownSize = 0;
                            break;

                        case 0xE1:
                            shownSize = 0;
                            ctrlCodeStr = "MOVESCREEN_R";
                            break;

                        case 0xE2:
                            ctrlCodeStr = "$E2";
                            shownSize = 0;
                            break;

                        case 0xE3:
                            ctrlCodeStr = "$E3";
                            shownSize = 0;
                            break;

                        case 0xE4:
                            ctrlCodeStr = "$E4";
                            shownSize = 0;
                            break;

                        case 0xE6:
                            ctrlCodeStr = "$E6";
                            shownSize = 0;
                            break;

                        case 0xE7:
                            ctrlCodeStr = "$E7";
                            shownSize = 0;
                            break;

                        case 0xE8:
                            shownSize = 0;
                            ctrlCodeStr = "MOVESCREEN_D";
                            break;

                        case 0xEA:
                            shownSize = 0;
                            ctrlCodeStr = "MOVESCREEN_L";
                            break;

                        case 0xEC:
                            ctrlCodeStr = "$EC";
                            shownSize = 0;
                            break;

                        case 0xEF:
                            shownSize = 2;
                            ctrlCodeStr = "SCREEN_LOAD";
                            break;

                        case 0xF0:
                            shownSize = 1;
                            ctrlCodeStr = "DELAY";
                            break;

                        case 0xF3:
                            ctrlCodeStr = "$F3";
                            shownSize = 4;
                            break;

                        case 0xF4:
                            ctrlCodeStr = "$F4";
                            shownSize = 4;
                            break;

                        case 0xF6:
                            ctrlCodeStr = "$F6";
                            shownSize = 1;
                            break;

                        case 0xF8:
                            shownSize = 1;
                            ctrlCodeStr = "MUSIC";
                            break;

                        case 0xF9:
                            shownSize = 1;
                            ctrlCodeStr = "SOUND";
                            break;

                        case 0xFB:
                            ctrlCodeStr = "$FB";
                            shownSize = 0;
                            break;

                        case 0xFC:
                            ctrlCodeStr = "$FC";
                            shownSize = 1;
                            break;

                        case 0xFD:
                            ctrlCodeStr = "$FD";
                            shownSize = 1;
                            break;

                        case 0xFE:
                            ctrlCodeStr = "$FE";
                            shownSize = 1;
                            break;

                        // These listed bytes, and any byte reaching default, keep the bare hex
                        // name and take no argument bytes.
                        case 0x0D: break;
                        case 0x0E: break;
                        case 0x0F: break;
                        case 0x12: break;
                        case 0x13: break;
                        case 0x15: break;
                        case 0x16: break;
                        case 0x17: break;
                        case 0x82: break;
                        case 0x83: break;
                        case 0x9A: break;
                        case 0x9B: break;
                        case 0x9D: break;
                        case 0x9E: break;
                        case 0x9F: break;
                        case 0xA0: break;
                        case 0xA1: break;
                        case 0xA2: break;
                        case 0xA3: break;
                        case 0xA7: break;
                        case 0xA8: break;
                        case 0xAA: break;
                        case 0xAB: break;
                        case 0xAF: break;
                        case 0xB1: break;
                        case 0xB2: break;
                        case 0xB3: break;
                        case 0xB4: break;
                        case 0xB5: break;
                        case 0xB6: break;
                        case 0xB7: break;
                        case 0xB8: break;
                        case 0xB9: break;
                        case 0xBB: break;
                        case 0xBE: break;
                        case 0xC1: break;
                        case 0xC3: break;
                        case 0xC7: break;
                        case 0xCB: break;
                        case 0xCC: break;
                        case 0xCD: break;
                        case 0xCE: break;
                        case 0xCF: break;
                        case 0xD0: break;
                        case 0xD2: break;
                        case 0xD3: break;
                        case 0xD5: break;
                        case 0xD7: break;
                        case 0xD9: break;
                        case 0xDD: break;
                        case 0xDF: break;
                        case 0xE5: break;
                        case 0xE9: break;
                        case 0xEB: break;
                        case 0xED: break;
                        case 0xEE: break;
                        case 0xF1: break;
                        case 0xF2: break;
                        case 0xF5: break;
                        case 0xF7: break;
                        case 0xFA: break;

                        default: break;
                    }//switch(curr)

                    // Reads shownSize argument bytes and appends each as "_XX", so F0 with
                    // argument 3C is shown as "[DELAY_3C]". These bytes count toward maxLength.
                    ctrlCodeArgs = "";

                    for (n = 0; n < shownSize; n++)
                    {
                        o = f.ReadByte();
                        ctrlCodeArgs += "_" + o.ToString("X2");
                        currCounter++;
                    }
                    // The bracketed form is written only outside HTML mode, so command codes never
                    // appear in HTML output.
                    if(showAllCodes)
                    {
                        s += (convertToHTML) ? "" :  "[" + ctrlCodeStr + ctrlCodeArgs + "]";
                    }
                }
                else
                {
                    // In text mode a zero byte closes the current block and returns to command
                    // mode. The marker depends on the depth after the decrement: below zero it
                    // ends the call with END, otherwise it writes BLOCKEND.
                    if (curr == 0x00)
                    {
                        currBlockDepth--;
                        if (currBlockDepth < 0)
                        {
                            s += (convertToHTML) ? "<br /><br />" : "[END]";
                        }
                        else
                        {
                            s += (convertToHTML) ? "<br /><br />" : "[BLOCKEND]";
                        }
                        
                        doEOLCheck = false;
                    }
                    else
                    {
                        // Writes OPENWIN and stays in text mode.
                        if (curr == 0x10)
                        {
                            s += (convertToHTML) ? "" : "[OPENWIN]";
                            doEOLCheck = true;
                        }
                        else
                        {
                            // CLOSEWIN sends the following bytes back to command mode without
                            // changing block depth.
                            if (curr == 0x11)
                            {
                                s += (convertToHTML) ? "" : "[CLOSEWIN]";
                                doEOLCheck = false;
                            }
                            else
                            {
                                if (curr == 0x12)
                                {
                                    s += (convertToHTML) ? "<br />" : "[WAIT]";
                                }
                                else
                                {
                                    if (curr == 0x13)
                                    {
                                        s += (convertToHTML) ? "(Y/N)" : "[YES_NO]";
                                    }
                                    else
                                    {
                                        if (curr == 0x1A)
                                        {
                                            s += (convertToHTML) ? "<br />" : "[NEWLINE]";
                                        }
                                        else
                                        {
                                            if (curr == 0x1B)
                                            {
                                                s += (convertToHTML) ? "<br />" : "[CLEAR]";
                                            }
                                            else
                                            {
                                                if (curr == 0x1F)
                                                {
                                                    s += (convertToHTML) ? "<br />" : "[NEWLINE_ALT]";
                                                }
                                                else
                                                {
                                                    // In text mode 0xFC always takes one argument byte
                                                    // and is shown as "[FC_XX]", or as "___" in HTML
                                                    // mode.
                                                    if (curr == 0xFC)
                                                    {
                                                        o = f.ReadByte();
                                                        currCounter++;
                                                        s += (convertToHTML) ? "___" : "[FC_" + o.ToString("X2") + "]";
                                                    }
                                                    else
                                                    {
                                                        // 0xFD takes one argument byte and also closes a
                                                        // block. If this drops depth below zero, the call
                                                        // ends just after the argument byte while text mode
                                                        // is still active.
                                                        if (curr == 0xFD)
                                                        {

                                                            o = f.ReadByte();
                                                            currCounter++;
                                                            currBlockDepth--;
                                                            s += (convertToHTML) ? "" : "[FD_" + o.ToString("X2") + "]";

                                                        }
                                                        else
                                                        {
                                                            // Any other byte is a table character, with the same
                                                            // bracketed-hex fallback as the base reader.
                                                            string t = HexToEntry(curr);
                                                            if (t != null)
                                                            {
                                                                s += t;
                                                            }
                                                            else
                                                            {
                                                                s += "[" + curr.ToString("X2") + "]";
                                                            }
                                                            totalChars++;
                                                        }
                                                    }
                                                }//0x1F
                                            }//0x1B
                                        }//0x1A
                                    }//0x13
                                }//0x12
                            }//0x11
                        }//0x10
                    }//0x00
                }

                // Once depth is below zero the next byte is not read, so the stream is left just
                // after the byte that ended the script.
                if (currBlockDepth >= 0)
                {
                    prev = curr;
                    curr = f.ReadByte(); currCounter++;
                }
            }
            return s;
        }
    }

    /// <summary>
    /// Story reader. Its text ends at a 0x01 byte, zero bytes mark line ends, and long lines wrap.
    /// </summary>
    class SD1StoryTableReader_Script:TableReader
    {
        public SD1StoryTableReader_Script(String filename)
        {
            LoadTextTable(filename);
        }
        /// <summary>
        /// This has the same signature as the base GetLine and is declared virtual rather than
        /// override, so it hides the base method. A call through a TableReader-typed reference runs
        /// the base version, which stops at zero bytes instead.
        /// </summary>
        public virtual String GetLine(FileStream f, int loc, int nextPointerLoc)
        {
            string s = "";
            int curr = 0;
            int currCounter = 0;
            int totalChars = 0;

            f.Seek(loc, SeekOrigin.Begin);

            curr = f.ReadByte(); currCounter++;
            // Stops at 0x01 or after maxLength bytes. The 0x01 byte is consumed but not added to
            // the output.
            while (curr != 0x01 && currCounter <= maxLength)
            {
                // A zero byte becomes a line break (CRLF, or <br /> in HTML mode) and restarts the
                // wrap count.
                if (curr == 0)
                {
                    s += (convertToHTML) ? "<br />" : "\r\n";
                    totalChars = 0;
                }
                else
                {
                    string t = HexToEntry(curr);
                    if (t != null)
                    {
                        s += t;
                    }
                    else
                    {
                        s += "[" + curr.ToString("X2") + "]";
                    }
                    totalChars++;
                    // Wraps after the 18th character since the last break: 20 mapped bytes with no
                    // zero byte give 18 characters, a break, then 2 more. An unmapped byte counts
                    // as one character even though it shows as four.
                    if (totalChars > 17)
                    {
                        s += (convertToHTML) ? "<br />" : "\r\n";
                        totalChars = 0;
                    }
                }

                curr = f.ReadByte(); currCounter++;
            }
            return s;
        }
    }
}
