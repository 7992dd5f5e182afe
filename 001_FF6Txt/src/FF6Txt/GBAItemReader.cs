using System.IO;

namespace FF6Dumper
{
	/// <summary>
	/// Item-name reader: 0x04 ends the string, and 0xC2 starts a two-byte code that is never looked
	/// up in the table.
	/// </summary>
	internal class GBAItemTableReader_Script : TableReader
	{
		//Create a new table reader with the filename, this will load the table for us.
		public GBAItemTableReader_Script(string filename) {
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
			while (nextByte != 0x04 && !(byteCount > maxLength))
			{
				if(nextByte == 0x04) { break; }

				if ((nextByte == 0xC2)) {
					//We're dealing with a two byte code
					int secondByte = f.ReadByte();
					byteCount++;
					
					// Only the C2 9D pair becomes <br />, and only with showAllCodes off and
					// convertToHTML on; otherwise it prints as raw bytes.
					if((nextByte == 0xC2) && (secondByte == 0x9D)) {
						if(showAllCodes) {
							retVal += "[C2][9D]";
						} else {
							retVal += (convertToHTML ? "<br />" : "[C2][9D]");					
						}
					} else {
						retVal += "[" + nextByte.ToString("X2") + "][" + secondByte.ToString("X2") + "]";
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
			return retVal;
		}
	}
}
