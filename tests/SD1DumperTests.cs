/*
 * Tests for the SD1 dumper. Main runs on a 256 KB image holding a pointer list and two text
 * blocks, and the script reader decodes control codes that take parameter bytes. The base
 * TableReader's stop conditions are also checked. All readers use the script table shipped in the
 * test output's sd1 folder.
 */
using System;
using System.IO;
using SD1Dumper;
using Xunit;

namespace Tests
{
    public class SD1DumperTests
    {
        [Fact]
        public void MainDumpsTheScriptAndCountsTheTextBlocks()
        {
            string folder = TestFiles.FolderWithTables("sd1");
            byte[] rom = new byte[0x40000];
            // The pairs 00 01 and 00 02 lead to the blocks at 0x34100 and 0x34200, and FF FF
            // produces the empty line #001.
            new byte[] { 0x00, 0x01, 0xFF, 0xFF, 0x00, 0x02 }.CopyTo(rom, 0x20EF9);
            // Traced: 0x04 enters text mode, 0x1A is a line break, and the first 0x00 ends the
            // block. 0x05 is read as the parameter of 0xF0, and the second 0x00 ends the line.
            new byte[] { 0x04, 0x48, 0x69, 0x1A, 0x59, 0x6F, 0x00, 0xF0, 0x05, 0x00 }.CopyTo(rom, 0x34100);
            new byte[] { 0x04, 0x41, 0x00, 0x00 }.CopyTo(rom, 0x34200);
            File.WriteAllBytes(Path.Combine(folder, "sd1.gb"), rom);

            string output = TestFiles.RunMain(typeof(TableReader).Assembly, folder, out Exception error);

            // Console.ReadKey throws once the dump is printed where the test runner redirects input
            if (error != null)
                Assert.IsType<InvalidOperationException>(error);
            Assert.StartsWith("Line #000\t[TEXTMODE]Hi[NEWLINE]Yo[BLOCKEND][DELAY_05][END]\n" +
                "Line #001\t\nLine #002\t[TEXTMODE]A[BLOCKEND][END]\nLine #003\t\n", output);
            // The count of 2 matches the two blocks that begin with 0x04.
            Assert.EndsWith("TOTAL TEXT BLOCKS:2\n", output);
            Directory.Delete(folder, true);
        }

        static readonly string table = Path.Combine(AppContext.BaseDirectory, "sd1", "sd1-script-table.txt");

        static string Script(params byte[] bytes)
        {
            // Each call gets a fresh block array and total, which GetLine fills through the ref
            // argument, so nothing carries over between tests.
            TextBlock[] blocks = new TextBlock[4];
            int total = 0;
            using (FileStream f = TestFiles.Rom(bytes))
            {
                return new SD1TableReader_Script(table).GetLine(f, 0, -1, 0, blocks, ref total, false, 0);
            }
        }

        [Fact]
        public void ScriptCodesReadTheirParameterBytes()
        {
            // 0x02, 0xF3 and 0x03 read two, four and three parameter bytes, so the 0x00 after them
            // is the first byte back in script mode.
            Assert.Equal("[GOSUB1_12_34][$F3_01_02_03_04][FOR_01_02_03][BLOCKEND][END]",
                Script(0x02, 0x12, 0x34, 0xF3, 0x01, 0x02, 0x03, 0x04, 0x03, 0x01, 0x02, 0x03, 0x00, 0x00));
        }

        [Theory]
        [InlineData(0x08, "COND_8")]
        [InlineData(0x09, "COND_9")]
        [InlineData(0x0B, "COND_B")]
        [InlineData(0x0C, "COND_C")]
        public void CondCodesReadUpToZeroAndOneByteMore(byte code, string label)
        {
            // These codes read up to and including a zero byte, plus one more byte, so 0x07 is
            // still a parameter and the next 0x00 ends the line.
            Assert.Equal("[" + label + " 05 06 00 07][END]", Script(code, 0x05, 0x06, 0x00, 0x07, 0x00));
        }

        [Fact]
        public void ScriptCodesPrintTheirOwnByte()
        {
            // 0x84, 0x85 and 0xA4 show their byte after a dollar sign; 0x0D shows only its hex
            // value.
            Assert.Equal("[$84][$85][$A4][0D][END]", Script(0x84, 0x85, 0xA4, 0x0D, 0x00));
        }

        [Fact]
        public void TextModeCodes()
        {
            Assert.Equal("[TEXTMODE][OPENWIN]A[WAIT][YES_NO][CLEAR][NEWLINE_ALT][7F][FC_07][FD_02][END]",
                Script(0x04, 0x10, 0x41, 0x12, 0x13, 0x1B, 0x1F, 0x7F, 0xFC, 0x07, 0xFD, 0x02, 0x00));
            // After 0x11 closes the window, the first 0x00 ends the block and the second ends the
            // line.
            Assert.Equal("[TEXTMODE]A[CLOSEWIN][BLOCKEND][END]", Script(0x04, 0x41, 0x11, 0x00, 0x00));
        }

        [Fact]
        public void TableReaderStopsAtZeroOrMaxLength()
        {
            TableReader reader = new TableReader(table);
            using (FileStream f = TestFiles.Rom(0x41, 0x42, 0x00, 0x43))
            {
                Assert.Equal("AB", reader.GetLine(f, 0, -1));
                // Setting the maxLength field cuts the line at one character, even though the zero
                // byte comes later.
                reader.maxLength = 1;
                Assert.Equal("A", reader.GetLine(f, 0, -1));
            }
        }
    }
}
