/*
 * Tests for the SMRPG TableReader in both directions: decoding bytes into text and HTML markup,
 * and encoding text back into bytes in a ROM file. One static table with A, B, C and a two-byte
 * kanji entry is shared by all tests and passed by ref to GetLine, as its signature requires.
 */
using System.IO;
using SMRPGDumper;
using Xunit;

namespace Tests
{
    public class SMRPGDumperTests
    {
        static TableReader table = new TableReader(TestFiles.Table("41=A", "42=B", "43=C", "1D10=漢"));

        static string Decode(bool isBattle, bool alternateCodes, params byte[] bytes)
        {
            using (FileStream f = TestFiles.Rom(bytes))
            {
                return table.GetLine(f, ref table, 0, 5000, isBattle, alternateCodes);
            }
        }

        static byte[] Written(FileStream rom, int length)
        {
            byte[] bytes = new byte[length];
            // Rewinds first, so the whole file is read no matter where the write left the stream
            // position.
            rom.Seek(0, SeekOrigin.Begin);
            rom.ReadExactly(bytes);
            return bytes;
        }

        [Fact]
        public void GetLineDecodesTextAndControlCodes()
        {
            // 0x01 becomes a line break and 0x03 a page break; the 0x00 ends the line, so the
            // final 0x41 is not shown.
            Assert.Equal("AB<br />C<hr class=\"newpage wait\" />",
                Decode(false, false, 0x41, 0x42, 0x01, 0x43, 0x03, 0x00, 0x41));
        }

        [Fact]
        public void WriteLineEncodesTextIntoTheRom()
        {
            using (FileStream rom = TestFiles.Rom(new byte[8]))
            {
                // Five bytes are counted: A, B, 0x05, C and a closing zero, which lands on a byte
                // that is already zero.
                Assert.Equal(5, table.WriteLine("AB[05]C", rom, 2));
                Assert.Equal(new byte[] { 0, 0, 0x41, 0x42, 0x05, 0x43, 0, 0 }, Written(rom, 8));
            }
        }

        [Fact]
        public void ScriptBattleAndAlternateCodes()
        {
            Assert.Equal("A<hr class=\"newline wait\" /><span class=\"allnewpage\" /></span><hr class=\"pause wait\">" +
                "<br /><span class=\"scriptchoice\"></span><span class=\"cc8\"></span><span class=\"scripttab9\"></span>" +
                "<span class=\"scripttabA\"></span><span class=\"scripttab\"></span><span class=\"param1A\">__</span>" +
                "<span class=\"param1C_05\"></span>B",
                Decode(false, false, 0x41, 0x02, 0x04, 0x05, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x99, 0x0C, 0x0D, 0x99,
                    0x1A, 0x1C, 0x05, 0x42, 0x06, 0x43, 0x00));
            // In script mode 0x06 ends the line before C; with isBattle set, 0x04 to 0x06 appear
            // as plain hex codes.
            Assert.Equal("A[04][05][06]B", Decode(true, false, 0x41, 0x04, 0x05, 0x06, 0x42, 0x00));
            // With alternateCodes set, 0x02 and 0x04 take the next byte as a parameter in their
            // class name.
            Assert.Equal("<span class=\"level-up-data_02_07\">__</span><span class=\"level-up-data_04_08\">__</span>",
                Decode(false, true, 0x02, 0x07, 0x04, 0x08, 0x00));
        }

        [Fact]
        public void KanjiFromTheTableOrShownByTheirCode()
        {
            // 0x1D 0x10 is found in the table; 0x1E 0x11 is not, so it is shown by its code, and
            // the encoder turns that form back into the same two bytes.
            Assert.Equal("漢[KANJI 1E11][7F]", Decode(false, false, 0x1D, 0x10, 0x1E, 0x11, 0x7F, 0x00));
            Assert.Equal(new byte[] { 0x1E, 0x11, 0x00 }, table.StringToHex("[KANJI 1E11]", true));
        }

        [Fact]
        public void StringToHexCodesAndClosingZero()
        {
            // é and the space produce no bytes with this table; true adds the closing zero.
            Assert.Equal(new byte[] { 0x41, 0x0A, 0x42, 0x00 }, table.StringToHex("A[0A]é B", true));
            // An explicit [00] at the end is not followed by a second zero.
            Assert.Equal(new byte[] { 0x41, 0x00 }, table.StringToHex("A[00]", true));
            Assert.Equal(201, table.EntryToHex(","));
        }

        [Fact]
        public void WriteLineCutsPadsAndFills()
        {
            using (FileStream rom = TestFiles.Rom(new byte[4]))
            {
                // A length of 2 cuts ABC to AB and writes no closing zero.
                Assert.Equal(2, table.WriteLine("ABC", rom, 0, 2));
                Assert.Equal(new byte[] { 0x41, 0x42, 0, 0 }, Written(rom, 4));
                // The fill byte pads the rest of the four-byte length after A.
                Assert.Equal(4, table.WriteLine("A", rom, 0, 4, 0xEE));
                Assert.Equal(new byte[] { 0x41, 0xEE, 0xEE, 0xEE }, Written(rom, 4));
                // An empty string writes a single 0xFF at the offset.
                Assert.Equal(1, table.WriteLine("", rom, 1));
                Assert.Equal(new byte[] { 0x41, 0xFF, 0xEE, 0xEE }, Written(rom, 4));
            }
        }
    }
}
