using System;
using System.Collections;
using System.IO;
using System.Linq;

namespace SMRPGDumper {
    /// <summary>
    /// Holds a text table in two maps, hex string to text and text to hex string, so that ROM bytes
    /// can be decoded and text encoded back.
    /// </summary>
    public class TableReader {
        private Hashtable htoeEntries; //Hex to table entry
        private Hashtable etohEntries; //Table entry to hex
        private string tableFilename;
        private int maxLineWidth = 10;

        public TableReader() {
        }

        public TableReader(string filename) {
            LoadTextTable(filename);
        }

        //converts a table file into a text table used to convert the game's 
        //hexadecimal values into plaintext
        public void LoadTextTable(string filename) {
            tableFilename = filename;
            string[] tbl = File.ReadAllLines(tableFilename); //load the table file
            //create Hashtables to store the converted table
            htoeEntries = new Hashtable();
            etohEntries = new Hashtable();

            string[] tokens;
            foreach (string line in tbl) {
                // Splitting on the first '=' only lets an entry's text contain '=' itself; lines
                // with no '=' are skipped.
                tokens = line.Split('=', 2);
                if (tokens.Length < 2)
                    continue;
                htoeEntries[tokens[0]] = tokens[1];
                // A repeated key or entry overwrites the earlier one, so the reverse map keeps the
                // last hex listed for a text.
                etohEntries[tokens[1]] = tokens[0];
            }
        }

        //converts a hexadecimal value to its associated plaintext entry
        public string HexToEntry(int hex) {
            // Lookups match the table's keys exactly, so keys must be uppercase hex without extra
            // leading zeros above 0F; 0x1E41 becomes "1E41".
            string h = string.Format("{0:X}", hex);
            // Values below 16 are stored in the table with two digits,
            //  so a single-digit value has to be padded to be found
            if (hex < 16)
                h = hex.ToString("X2"); //pad the hex value with a 0, if necessary

            if (htoeEntries[h] != null)
                return (string)htoeEntries[h];
            return null;
        }

        //converts a plaintext entry to its associated hexadecimal value
        //performs a reverse lookup of the text table
        public int EntryToHex(string entry) {
            // A comma always encodes as 201, whatever the table holds.
            if (entry == ",") //get around problem with splitting CSV files
                return 201;
            string h = (string)etohEntries[entry];
            if (h != null) {
                // A table value that isn't valid hex makes this throw.
                return int.Parse(h,
                    System.Globalization.NumberStyles.HexNumber);
            }
            // -1 marks text not in the table; StringToHex drops such characters.
            return -1;
        }

        public bool IsPunctuation(string lastChar) {
            bool isPunctuation = false;
            //Takes last char from GetLine and checks for punctuation,
            //but not including a quote ('“') or parentheses ('('), which Mario
            //would not end a statement with in Japanese.
            if (lastChar == "." || lastChar == "。" || lastChar == "!" ||
                    lastChar == "?" || lastChar == "‥" || lastChar == "…" ||
                    lastChar == "」" || lastChar == "』") {
                isPunctuation = true;
            }
            return isPunctuation;
        }

        public bool isSentenceEnder(string lastChar) {
            //Takes last char from GetLine and checks whether it can end
            //a sentence.
            if (lastChar == "！" || lastChar == "〉" || lastChar == "♪" ||
                lastChar == "[" || lastChar == "]" || lastChar == "(" ||
                lastChar == ")" || lastChar == "・" || lastChar == "‥" ||
                lastChar == "：" || lastChar == "－" || lastChar == "＆" ||
                lastChar == "／" || lastChar == "～" || lastChar == "「" ||
                lastChar == "」" || lastChar == "『" || lastChar == "』" ||
                lastChar == "？" || lastChar == "☆" || lastChar == "。" ||
                lastChar == "♥") {
                return true;
            } else
                return false;
        }

        //reads a line of text at the given location in the file and 
        //converts it into plaintext, with control codes written as HTML markup
        public string GetLine(FileStream f, ref TableReader t, int loc, 
                int maxLength = 5000, bool isBattle = false, 
                bool alternateCodes = false) {
            //stores all of the text from the current line
            string strCurrentLine = "";
            int curHex = 0;
            int param = 0; //parameter byte following a control code
            int numEntries = 0; //counts the number of bytes read for the line
            int numInlineCommands = 0; //counts the number of table entries per line
            int lastHex = 0;
            //jump to the text's current location in the file
            f.Seek(loc, SeekOrigin.Begin);
            //read the first hex value into curHex
            curHex = f.ReadByte();
            // The first byte counts toward maxLength, and so does every parameter byte read below.
            numEntries++;
            //loop until the end of the text or the maximum length is reached
            while (curHex != 0 && numEntries <= maxLength) {
                //End of text section
                if (curHex == 0) {
                    break;	//Zero should be the end of the script text
                } else if (curHex == 6 && !isBattle) {
                    //End of the script section
                    strCurrentLine = (strCurrentLine == null ? "" : strCurrentLine);
                    // Byte 6 isn't added to the output. In battle text it and the other codes
                    // gated on !isBattle (04, 05, 07 to 0B, 0D, 1A) fall through to the table
                    // lookup as ordinary characters.
                    break; //Break loop and return value
                }

                //New line
                if (curHex == 0x01)
                    if (isSentenceEnder(HexToEntry(lastHex)))
                        strCurrentLine += "<br />";
                    else
                        strCurrentLine += "<br />";
                else if (curHex == 0x02) {
                    if (alternateCodes) {
                        // The parameter byte is consumed here so it isn't decoded as a character.
                        param = f.ReadByte();
                        numEntries++;
                        strCurrentLine += "<span class=\"level-up-data_02_" + param.ToString("X2") + "\">__</span>";
                    } else {
                        strCurrentLine += "<hr class=\"newline wait\" />";
                    }
                } else if (curHex == 0x03) {
                    strCurrentLine += "<hr class=\"newpage wait\" />";
                } else if (curHex == 0x04 && !isBattle) {
                    if (alternateCodes) {
                        param = f.ReadByte();
                        numEntries++;
                        strCurrentLine += "<span class=\"level-up-data_04_" + param.ToString("X2") + "\">__</span>";
                    } else {
                        strCurrentLine += "<span class=\"allnewpage\" /></span>";
                    }
                } else if (curHex == 0x05 && !isBattle) {
                    strCurrentLine += "<hr class=\"pause wait\">";
                } else if (curHex == 0x07 && !isBattle) {
                    strCurrentLine += "<br /><span class=\"scriptchoice\"></span>";
                } else if (curHex == 0x08 && !isBattle) {
                    strCurrentLine += "<span class=\"cc8\"></span>";
                } else if (curHex == 0x09 && !isBattle) {
                    strCurrentLine += "<span class=\"scripttab9\"></span>";
                } else if (curHex == 0x0A && !isBattle) {
                    strCurrentLine += "<span class=\"scripttabA\"></span>";
                } else if (curHex == 0x0B && !isBattle) {
                    // The parameter is read only to skip it; it doesn't appear in the markup.
                    param = f.ReadByte();
                    numEntries++;
                    strCurrentLine += "<span class=\"scripttab\"></span>";
                } else if (curHex == 0x0C) {
                } else if (curHex == 0x0D && !isBattle) {
                    //skip the event parameter
                    param = f.ReadByte();
                    numEntries++;
                } else if (curHex == 0x1A && !isBattle) {
                    strCurrentLine += "<span class=\"param1A\">__</span>";
                } else if (curHex == 0x1C) {
                    param = f.ReadByte();
                    numEntries++;
                    strCurrentLine += "<span class=\"param1C_" + param.ToString("X2") + "\"></span>";
                }

                //1D, 1E, 1F are kanji leads, with the next byte being the
                //actual tile lookup
                else if (curHex == 0x1D || curHex == 0x1E || curHex == 0x1F) {
                    //add the next byte and "combine" the hex
                    param = f.ReadByte();
                    numEntries++;
                    // Lead 0x1E with 0x41 gives 0x1E41, looked up under the four-digit key "1E41".
                    int kanjiCode = ((byte)curHex << 8) | (byte)param;
                    // Text lookups use t's table, while the newline check calls this instance's
                    // HexToEntry.
                    string ent = t.HexToEntry(kanjiCode);
                    // The [KANJI XXXX] form is read back by StringToHex as two bytes, so an
                    // unmapped kanji still round-trips.
                    if (ent == "" || ent == null) {
                        strCurrentLine += "[KANJI " +
                            kanjiCode.ToString("X4") + "]";
                    } else {
                        strCurrentLine += ent;
                    }
                } else {
                    //get the plaintext value of the current hex value
                    string strTerm = t.HexToEntry(curHex);
                    // Unknown bytes are written as [XX], which StringToHex turns back into the
                    // same byte when parseBrackets is set.
                    if (strTerm != null)
                        strCurrentLine += strTerm;

                    else
                        strCurrentLine += "[" + curHex.ToString("X2") + "]";
                    numInlineCommands++;
                }
                // Kept for the newline check on the previous character.
                lastHex = curHex;
                //read another character at the current location in the .rom
                curHex = f.ReadByte();
                numEntries++;
            }
            return strCurrentLine;
        }

        //use the specified text table to write the specified string at the 
        //  given location in the .rom
        public int WriteLine(string str, FileStream romFile, long loc,
                int maxLength = -1, byte fillerByte = 0xFF) {
            //[XX] codes are expanded to their byte values
            byte[] bytes = StringToHex(str, true);
            // StringToHex returns null when nothing in the string encodes, so a single filler byte
            // is written instead.
            if (bytes == null) {
                bytes = new byte[] { fillerByte };
            }

            // With a fixed length the terminator becomes filler, so the padded region ends in
            // filler bytes rather than a 0.
            if (maxLength != -1 && bytes.Length > 1 && bytes[bytes.Length - 1] == 0)
                bytes[bytes.Length - 1] = fillerByte;

            int numHexWritten = maxLength; //counts the number of bytes written
            // A longer encoding is cut to maxLength, dropping its tail: with maxLength 8, 12 bytes
            // write only 8. 5 bytes write 5 plus 3 filler.
            if (numHexWritten == -1 || maxLength > bytes.Count())
                numHexWritten = bytes.Count();

            int numWritten = 0;   //The number of bytes definitely written to the ROM

            romFile.Seek(loc, SeekOrigin.Begin);
            for (numWritten = 0; numWritten < numHexWritten; numWritten++) {
                romFile.WriteByte(bytes[numWritten]);
            }

            int numFiller = 0;
            if (maxLength != -1) {
                numFiller = maxLength - numWritten;
                for (int k = 0; k < numFiller; k++) {
                    romFile.WriteByte(fillerByte);
                }
            }

            // Equals maxLength when one is given, else the encoded length.
            return numHexWritten + numFiller;
        }

        //Convert a string of plaintext into hexadecimal bytes for the game.
        public byte[] StringToHex(string str, bool parseBrackets = false) {
            ArrayList arr = new ArrayList();
            byte[] hexArray = null;
            int curHex = 0;
            int i = 0;
            int valFound = -1;
            int endBracket;
            string codeValue;

            //iterate through each character of the string
            while (i < str.Length) {
                //if the current characters are a [XX] code, then 
                //just save the code's value
                valFound = -1;
                if (parseBrackets) {
                    // A '[' that is the last character or has no closing ']' is encoded as plain
                    // text.
                    if (str[i] == '[' && i + 1 < str.Length) {
                        endBracket = str.IndexOf("]", i);
                        if (endBracket != -1) {
                            codeValue = str.Substring(i + 1, endBracket - i - 1).Replace("KANJI", "").Trim();
                            // Non-hex text inside the brackets makes this throw.
                            valFound = Convert.ToInt32(codeValue, 16);
                            // A value above FF is written high byte first; bits above 16 are lost.
                            if (valFound > 0xFF)
                                arr.Add((byte)(valFound >> 8));
                            arr.Add((byte)valFound);
                            // Points at the ']' so the i++ below moves past the whole code.
                            i = endBracket;
                        }
                    }
                }

                if (valFound == -1) {
                    // Each character is looked up alone, so table entries longer than one
                    // character never match here.
                    curHex = EntryToHex(str[i] + "");
                    //ignore any characters not part of the table
                    if (curHex != -1)
                        arr.Add((byte)curHex);
                }
                i++;
            }

            //convert the byte arraylist into a byte array and make sure
            //to end the string with a 0, if there isn't one
            if (arr.Count > 0) {
                // A string already ending in a 0 byte (e.g. from "[00]") gets no second
                // terminator. An empty result stays null.
                if ((byte)arr[arr.Count - 1] == 0) {
                    hexArray = new byte[arr.Count];
                    for (i = 0; i < arr.Count; i++) {
                        hexArray[i] = (byte)arr[i];
                    }
                } else {
                    hexArray = new byte[arr.Count + 1];
                    for (i = 0; i < arr.Count; i++) {
                        hexArray[i] = (byte)arr[i];
                    }
                    hexArray[i] = 0;
                }
            }
            return hexArray;
        }
    }
}
