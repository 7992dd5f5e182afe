/*
 * Loads a text table of hex=text lines into two lookup maps and decodes byte strings with it. The
 * reader classes inherit this lookup along with the convertToHTML and showAllCodes output flags.
 * LoadTextTable must run before HexToEntry, EntryToHex or GetLine, because the maps are created
 * only there. The base GetLine decodes single bytes only, stopping at 0x00 or after maxLength
 * bytes.
 */
using System;
using System.Collections;
using System.IO;

namespace FF6Dumper
{
	public class TableReader
	{
		private Hashtable htoeEntries;
		private Hashtable etohEntries;
		private string tableFilename;
		private int maxLineWidth = 10;
		public bool convertToHTML = true;
		public bool showAllCodes = false;
		
		
		public TableReader(){}

		public TableReader(string filename)
		{
			LoadTextTable(filename);
		}
		
		public void LoadTextTable(string filename)
		{
			tableFilename = filename;
			string[] filecontents = File.ReadAllLines(tableFilename);
			htoeEntries = new Hashtable();
			etohEntries = new Hashtable();
			string[] tokens;
			foreach (string line in filecontents)
			{
				// Each line is split at the first '=' only, so values may contain '=', and lines
				// without one are skipped. A repeated key or value replaces the earlier entry in
				// its map.
				tokens = line.Split('=', 2);
				if (tokens.Length < 2)
					continue;
				htoeEntries[tokens[0]] = tokens[1];
				etohEntries[tokens[1]] = tokens[0];
			}
		}
		
		public string HexToEntry(int hex)
		{
			// Keys are built as uppercase hex without padding, except that values below 0x10 get
			// two digits: 0x5 becomes "05", 0xA3 becomes "A3" and 0x1B05 becomes "1B05". Table
			// keys must be written the same way to match.
			string hexString = string.Format("{0:X}", hex);
			if (hex < 0x10 )
			{
				hexString = hex.ToString("X2");
			}
			if (htoeEntries[hexString] != null)
				return (string)htoeEntries[hexString];
			return null;
		}
		
		public int EntryToHex(string entry)
		{
			string hex = (string)etohEntries[entry];
			if (hex != null)
			{
				// Returns -1 when the text has no entry. A stored key that is not valid hex makes
				// int.Parse throw.
				return int.Parse(hex, System.Globalization.NumberStyles.HexNumber);
			}
			return -1;
		}
		
		public bool IsPunctuation (string lastChar)
		{
			bool retVal = false;
			// The whole string is compared, so only input that is exactly one of these characters
			// matches.
			if (lastChar == "." || lastChar == "。" ||
				lastChar == "!" || lastChar == "?" ||
				lastChar == "‥" || lastChar == "…" ||
				lastChar == "」" || lastChar == "』" ){
				retVal = true;
			}
			return retVal;
		}
		
		public bool isSentenceEnder (string lastChar)
		{
			if (lastChar == "！" || lastChar == "〉" || lastChar == "♪" ||
		    	lastChar == "[" || lastChar == "]" ||
		    	lastChar == "(" || lastChar == ")" || lastChar == "・" ||
		    	lastChar == "‥" || lastChar == "：" || lastChar == "－" ||
		     	lastChar == "＆" || lastChar == "／" || lastChar == "～" ||
		    	lastChar == "「" || lastChar == "」"||
		     	lastChar == "『" || lastChar == "』" || lastChar == "？" ||
			    lastChar == "☆" || lastChar == "。" || lastChar == "♥" ) { 				return true;
			} else {
				return false;
			}

		}
		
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
				string entry = HexToEntry(nextByte);
				if (entry != null){
					retVal += entry;
				} else {					
					retVal += "[" + nextByte.ToString("X2") + "]";
				}
					nonSpecialCharCount++;
				previousByte = nextByte;
				nextByte = f.ReadByte();
				byteCount++;
			}
			return retVal;
		}
	}
}
