using System;
using System.IO;

namespace FF6Dumper
{
	internal class GBATableReader_Script : TableReader
	{
		//Create a new table reader with the filename, this will load the table for us.
		public GBATableReader_Script(string filename) {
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
			while (nextByte != 0x0E && !(byteCount > maxLength))
			{
				if(nextByte == 0x0E) { break; }

				
				if ((nextByte >= 0xC0) && (nextByte <= 0xCF)) {
					//We're dealing with a two byte code
					int secondByte = f.ReadByte();
					byteCount++;
					string entry = HexToEntry((nextByte << 8) + secondByte);
					if(entry != null) {
						retVal += entry;
					} else {
						//Some 2 byte codes are single byte control codes, add those here:
						if((nextByte == 0xC4) && (secondByte == 0x8E)) {
							if(showAllCodes) {
								retVal += (convertToHTML ? "<br />" : "\n");	
							} else {
								retVal += (convertToHTML ? "<br />" : "\n");					
							}
						} else if ((nextByte == 0xC4) && ((secondByte == 0xBE) || (secondByte == 0xB8))) {
							if(showAllCodes) {
                                				retVal += (convertToHTML ? "<hr class=\"newpage\" />" : "\n[NEWPAGE]\n");
                                			} else {
                                               			retVal += (convertToHTML ? "<hr class=\"newpage\" />" : "\n\n");
                                        		}
						} else if ((nextByte == 0xC4) && (secondByte == 0xBA)) {
							if (isBattle) {
							   retVal += "[WAIT]";
							} else {
							   int wait = (f.ReadByte() << 8) + f.ReadByte();
							   wait -= 50565;
							   wait = wait*5 + 15; wait /= 3;
							   retVal += "[WAIT_" + wait.ToString("X2") + "]";
							}
						} else if ((nextByte >= 0xC5) && (nextByte <= 0xC9)) {
							int eachSecond = (nextByte << 8) + secondByte;
							eachSecond -= 50565;
							eachSecond = eachSecond*5 + 15; eachSecond /= 15;
							retVal += "[PAUSE_" + eachSecond.ToString("X2") + "]";
						} else {
							retVal += "[" + nextByte.ToString("X2") + "][" + secondByte.ToString("X2") + "]";
						}					
					}
				} else {	
					//We're dealing with a normal one byte character
					string entry = HexToEntry(nextByte);
					if (entry != null){
						retVal += entry;
					} else {					
						retVal += "[" + nextByte.ToString("X2") + "]";
					}
					nonSpecialCharCount++;
				}
				previousByte = nextByte;
				nextByte = f.ReadByte();
				byteCount++;
			}

			// Remove leading and trailing whitespace, then turn double newlines into section breaks.
			retVal = retVal.Trim();
			retVal = retVal.Replace("\n\n", "\n[NEWPAGE]\n");
			retVal = retVal.Replace("\n\n", "\n");
			return retVal;
		}
	}
}
