/*
 * Decodes one script string into plain text with every control code written as a bracketed tag,
 * stopping at 0x00 or after maxLength bytes. The inherited showAllCodes and convertToHTML fields
 * are set on every call, so the caller's settings are overwritten and the HTML forms never appear.
 * Pause, space and wait parameters are written as two-digit hex rather than expanded. Bytes 0x17,
 * 0x18 and 0x1B to 0x1F start two-byte table entries. The result is trimmed, and an empty result
 * is replaced by a marker holding its offset.
 */
using System;
using System.IO;

namespace FF6Dumper
{
	internal class FF6TEditionTableReader_Script : TableReader
	{
		//Create a new table reader with the filename, this will load the table for us.
		public FF6TEditionTableReader_Script(string filename) {
			LoadTextTable(filename);
		}

		//Read all tokens until the end of the string
		public virtual string GetLine(FileStream f, int loc, int maxLength = 5000, bool isBattle = false, bool alternateCodes = false)
		{			
           	string retVal = "";			
			int nextByte = 0;
			int byteCount = 0;
			int nonSpecialCharCount = 0; 
			int previousByte = 0;
			
			showAllCodes = true;
			convertToHTML = false;
			
			f.Seek (loc,SeekOrigin.Begin); //Seek to where we want to start reading the string from;
			nextByte = f.ReadByte();
			byteCount++;
			while (nextByte != 0x00 && !(byteCount > maxLength))
			{
				if(nextByte == 0x00) { break; }
				if (nextByte == 0x01)
				{
					if (showAllCodes){
						retVal = retVal + (convertToHTML ? "<br />" : "\n");
					} else {
						retVal = retVal + (convertToHTML ? "<br />" : "\n");
					}
				} else if (nextByte == 0x10) {
					if (showAllCodes == true) {
                                                retVal += "[LONGPAUSE]";
                                        }
				} else if (nextByte == 0x12) {
                                        if (showAllCodes == true) {
                                                retVal += "[SHORTPAUSE]";
                                        }
				} else if (nextByte == 0x11) {
					int eachSecond = f.ReadByte();
					byteCount++;
					retVal = retVal + "[PAUSE_" + eachSecond.ToString("X2") + "]";
				} else if (nextByte == 0x13) {
					if(showAllCodes) {
						retVal = retVal + (convertToHTML ? "<hr class=\"newpage\" />" : "\n[NEWPAGE]\n");
					} else {
						retVal = retVal + (convertToHTML ? "<hr class=\"newpage\" />" : "\n\n");
					}
				} else if(nextByte == 0x14) {
					int numSpaces = f.ReadByte();
					byteCount++;	
					// The count is kept as a tag rather than expanded into spaces, so a count of 5
					// yields [SPACE_05].
					retVal += (convertToHTML ? "&nbsp;" : "[SPACE_" + numSpaces.ToString("X2") + "]");
			
				} else if(nextByte == 0x15) {
					if(showAllCodes) {
						retVal = retVal + (convertToHTML ? "<div class=\"choice\"></div>" : "[CHOICE]");
					}
				} else if(nextByte == 0x16) {
					int eachSecond = f.ReadByte();
					byteCount++;
					if(showAllCodes) {
						retVal = retVal + "[WAIT_" + eachSecond.ToString("X2") + "]";
					}
				} else if(nextByte == 0x19) {
					retVal = retVal + (convertToHTML ? "<div class=\"money\">GP</div>" : "[GP]");
				} else if(nextByte == 0x1A) {
					retVal = retVal + (convertToHTML ? "<div class=\"item\">Item</div>" : "[ITEM]");
				} else if (nextByte == 0x17 || nextByte == 0x18 || nextByte == 0x1B || nextByte == 0x1C || nextByte == 0x1D || nextByte == 0x1E || nextByte == 0x1F) {
					int secondByte = f.ReadByte();
					byteCount++;
					// The two bytes form one lookup key: 0x1B then 0x05 gives 0x1B05, which is
					// looked up as "1B05". If the table has no such entry, both bytes are written
					// out, as [1B][05].
					retVal += HexToEntry((nextByte << 8) + secondByte ) ?? "[" + nextByte.ToString("X2") + "][" + secondByte.ToString("X2") + "]";
				} else {										
					string entry = HexToEntry(nextByte);
					if (entry != null){
						retVal = retVal + entry;
					} else {
						retVal = retVal + "[" + nextByte.ToString("X2") + "]";
					}
					nonSpecialCharCount++;
				}
				previousByte = nextByte;
				nextByte = f.ReadByte();
				byteCount++;
			}
			if(retVal == "") {
				// Offsets print as six hex digits, so a string at 0x1234 whose first byte is 0x00
				// returns "BLANK LINE: 0x001234".
				retVal = "BLANK LINE: 0x" + loc.ToString("X6");
			}
			return retVal.Trim();
		}
	}
	
}
