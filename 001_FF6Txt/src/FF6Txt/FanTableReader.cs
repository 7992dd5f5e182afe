/*
 * Decodes a script string with the same code handling as the FF3 reader, but adds two
 * parameterised codes. With alternateCodes set, 0x02 followed by a slot byte becomes _CHAR<n>_.
 * The code 0x1F consumes a parameter, which is shown as [1F_n] when showAllCodes is set. Reading
 * stops at 0x00 or after maxLength bytes, and bytes with no code or table entry appear as
 * bracketed hex. The inherited output flags are not reset here, so their defaults give HTML output
 * with most codes hidden.
 */
using System.IO;

namespace FF6Dumper
{
	internal class FanTableReader_Script : TableReader
	{
		//Create a new table reader with the filename, this will load the table for us.
		public FanTableReader_Script(string filename) {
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
			
			f.Seek (loc,SeekOrigin.Begin); //Seek to where we want to start reading the string from;
			nextByte = f.ReadByte();
			byteCount++;
			while (nextByte != 0x00 && !(byteCount > maxLength))
			{
				if(nextByte == 0x00) { break; }
				if (nextByte == 0x01)
				{
					// With showAllCodes set and HTML off, line breaks become [NEWLINE] tags rather
					// than real newlines.
					if (showAllCodes){
						retVal = retVal + (convertToHTML ? "<br />" : "[NEWLINE]");
					} else {
						retVal = retVal + (convertToHTML ? "<br />" : "\n");
					}
                                } else if (alternateCodes && nextByte == 0x02)
                                {
                                        int charSlot = f.ReadByte();
                                        // The slot number is written in decimal, so a slot byte of
                                        // 3 gives _CHAR3_. Without alternateCodes, 0x02 is looked
                                        // up in the table as a single byte.
                                        retVal = retVal + "_CHAR" + charSlot.ToString() +"_";
                                        byteCount++;
				} else if ((nextByte == 0x10) || (nextByte == 0x11) || (nextByte == 0x12)) {
					int eachSecond = 0;
					if (nextByte == 0x10)
                                        {
                                                eachSecond = 60;
                                        }
					else if(nextByte == 0x12)
                                        {       //This pause is the 'press any key' prompt.
                                                eachSecond = 1;
                                        }
					else if (nextByte == 0x11)
					{
						// The parameter is multiplied by 15, so a byte of 2 gives [PAUSE_30].
						eachSecond = f.ReadByte() * 15;
						byteCount++;
					}
					if (showAllCodes == true) {
						retVal += "[PAUSE_" + eachSecond.ToString() + "]"; 
					}
				} else if (nextByte == 0x13) {
					if(showAllCodes) {
						retVal = retVal + (convertToHTML ? "<hr class=\"newpage\" />" : "[NEWPAGE]");
					} else {
						retVal = retVal + (convertToHTML ? "<hr class=\"newpage\" />" : "\n\n");
					}
				} else if(nextByte == 0x14) {
					int numSpaces = f.ReadByte();
					byteCount++;	
					for(int i = 0; i < numSpaces; i++) {
						retVal += (convertToHTML ? "&nbsp;" : " ");
					}
				} else if(nextByte == 0x15) {
					if(showAllCodes) {
						retVal = retVal + (convertToHTML ? "<div class=\"choice\"></div>" : "[CHOICE]");
					}
				} else if(nextByte == 0x16) {
					// The wait parameter is scaled the same way. It is consumed even when
					// showAllCodes hides the tag.
					int eachSecond = f.ReadByte() * 15;
					byteCount++;
					if(showAllCodes) {
						retVal = retVal + "[WAIT_" + eachSecond.ToString() + "]";
					}
                                } else if(nextByte == 0x1F) {
                                        // The slot byte is read before the showAllCodes check, so
                                        // it is skipped, not decoded as text, when the tag is
                                        // hidden.
                                        int charSlot = f.ReadByte();
                                        byteCount++;
					if(showAllCodes) {
						retVal = retVal + "[1F_" + charSlot.ToString() + "]";
					}
				} else if(nextByte == 0x19) {
					retVal = retVal + (convertToHTML ? "<div class=\"money\">GP</div>" : "[GP]");
				} else if(nextByte == 0x1A) {
					retVal = retVal + (convertToHTML ? "<div class=\"item\">Item</div>" : "[ITEM]");
				} else if(nextByte == 0x1B) {
					retVal = retVal + (convertToHTML ? "<div class=\"skill\">Skill</div>" : "[SKILL]");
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
			return retVal;
		}
	}
}
