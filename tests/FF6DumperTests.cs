/*
 * Tests for the FF6 dumper, run in temporary folders. Main runs against two nearly identical 6 MB
 * images, the fan enemy-text dump is called through reflection, and each table reader variant
 * decodes a few bytes written to a small file. The reader tests share one table file. Each test
 * that builds a folder deletes it in a finally block, so a failed assertion does not leave files
 * behind.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using FF6Dumper;
using Xunit;

namespace Tests
{
    public class FF6DumperTests
    {
        [Fact]
        public void MainComparesTheTwoImagesAndWritesTheScriptBanks()
        {
            string folder = TestFiles.FolderWithTables("ff6");
            try
            {
                // The zero-filled array is saved as the older image before it is patched, so the
                // two images differ only in the four bytes at 0x58F10E.
                byte[] rom = new byte[0x600000];
                File.WriteAllBytes(Path.Combine(folder, "ff6t-ex.smc"), rom);
                // "Fire" in the shipped tables, as the newer image's first attack name
                new byte[] { 0x85, 0xA2, 0xAB, 0x9E }.CopyTo(rom, 0x58F10E);
                File.WriteAllBytes(Path.Combine(folder, "ff6t-ex-163.smc"), rom);

                // RunMain catches what Main throws and returns it in error, so the test can assert
                // on it instead of failing inside the call.
                string output = TestFiles.RunMain(typeof(TableReader).Assembly, folder, out Exception error);

                Assert.Null(error);
                // Only the attack-name block differs, so it alone reports changes and lists the
                // new string; 28 other blocks must report no change.
                Assert.Contains("FF6T-EX Attack Name strings:\t CHANGES FOUND!!!\n\tFire\n", output);
                Assert.Contains("FF6T-EX Song Name strings:\t NO CHANGE\n", output);
                Assert.Equal(28, Regex.Matches(output, " strings:\t NO CHANGE").Count);
                foreach (string image in new[] { "ff6t-ex.smc", "ff6t-ex-163.smc" })
                {
                    // Each image gets its own bank dumps, named after the image file.
                    Assert.Equal(3451, File.ReadAllLines(Path.Combine(folder, image + "-bank1-j.txt")).Length);
                    Assert.True(File.Exists(Path.Combine(folder, image + "-bank2-j.txt")));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FanEnemyTextDumpReadsAllItsPointers()
        {
            string folder = TestFiles.NewFolder();
            try
            {
                File.WriteAllLines(Path.Combine(folder, "fan-item-table.txt"), new[] { "80=A" });
                // The table maps only 0x80; the image reaches two bytes past the one byte set at
                // 0x310000.
                byte[] rom = new byte[0x310002];
                rom[0x310000] = 0x80;
                File.WriteAllBytes(Path.Combine(folder, "ff6skyrender.smc"), rom);
                // DumpFanEnemyText is private and static, so it is found by reflection and invoked
                // with no instance and no arguments.
                MethodInfo dump = typeof(TableReader).Assembly.GetType("FF6Dumper.Program")
                    .GetMethod("DumpFanEnemyText", BindingFlags.NonPublic | BindingFlags.Static);

                string output = TestFiles.Run(dump, null, folder, out Exception error);

                Assert.Null(error);
                Assert.EndsWith("<div id=\"fan-enemytext-511\">A</div>\n", output);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // A blank line is skipped, and the text of 3D is the equals sign
        static readonly string table = TestFiles.Table("80=A", "81=B", "05=x", "", "3D==", "205=Hero", "1B20=Kan");

        [Fact]
        public void BattleReaderControlCodes()
        {
            // Traced: 0x80 is A, 0x01 shows as [01], 0x02 0x05 matches the two-byte entry Hero,
            // and 0x1B 0x20 matches Kan. 0x12 followed by 00 to 03 names ACTOR to COMMAND, while
            // 0x12 0x09 falls back to [12][09]. 0x05 prints [SHORTPAUSE] even though the table
            // maps it to x.
            FF6TableReader_Battle reader = new FF6TableReader_Battle(table);
            using (FileStream f = TestFiles.Rom(0x80, 0x01, 0x02, 0x05, 0x04, 0x05, 0x06, 0x07, 0x12, 0x00, 0x12, 0x01,
                0x12, 0x02, 0x12, 0x03, 0x12, 0x09, 0x1B, 0x20, 0x7F, 0x00))
            {
                Assert.Equal("A[01]Hero[COLOR][SHORTPAUSE][LONGPAUSE][WAIT][ACTOR][ITEM][SKILL][COMMAND][12][09]Kan[7F]\n--------------------",
                    reader.GetLine(f, 0, 5000, true));
                // With the later arguments left at their defaults, 0x01 becomes a line break, and
                // the limit of 5 stops after the fifth byte, 0x04.
                Assert.Equal("A\nHero[COLOR]\n--------------------", reader.GetLine(f, 0, 5));
            }
        }

        [Fact]
        public void BattleReaderStopsOnFFOnlyWhenAsked()
        {
            FF6TableReader_Battle reader = new FF6TableReader_Battle(table);
            using (FileStream f = TestFiles.Rom(0x80, 0xFF, 0x81, 0x00))
            {
                // By default 0xFF prints as [FF] and reading continues to B; passing true as the
                // fifth argument stops at 0xFF.
                Assert.Equal("A[FF]B\n--------------------", reader.GetLine(f, 0));
                Assert.Equal("A\n--------------------", reader.GetLine(f, 0, 5000, false, true));
            }
        }

        [Fact]
        public void ItemReaderStopsAtFFAndFindsLowCodesUnderTwoDigits()
        {
            FF6TableReader_Item reader = new FF6TableReader_Item(table);
            // Unlike the battle reader, this reader takes 0x05 from the table as x and 0x3D as the
            // equals sign, prints 0x00 as [00], and stops at 0xFF before 0x81.
            using (FileStream f = TestFiles.Rom(0x80, 0x05, 0x3D, 0x00, 0xFF, 0x81))
            {
                Assert.Equal("Ax=[00]", reader.GetLine(f, 0));
            }
        }

        [Fact]
        public void GBAItemReaderKeepsTwoByteCodes()
        {
            GBAItemTableReader_Script reader = new GBAItemTableReader_Script(table);
            // 0xC2 0x9D becomes a line break, while 0xC2 0x80 prints as [C2][80] and does not
            // match the table's 0x80.
            using (FileStream f = TestFiles.Rom(0x80, 0xC2, 0x9D, 0xC2, 0x80, 0x81, 0x04))
            {
                Assert.Equal("A<br />[C2][80]B", reader.GetLine(f, 0));
            }
        }

        [Fact]
        public void TEditionScriptReaderCodesAndBlankLines()
        {
            FF6TEditionTableReader_Script reader = new FF6TEditionTableReader_Script(table);
            // Traced: 0x11 and 0x14 take a parameter byte, as [PAUSE_03] and [SPACE_02], and 0x13
            // puts [NEWPAGE] on its own line.
            using (FileStream f = TestFiles.Rom(0x80, 0x11, 0x03, 0x14, 0x02, 0x13, 0x81, 0x10, 0x12, 0x15, 0x16, 0x04,
                0x19, 0x1A, 0x01, 0x00))
            {
                Assert.Equal("A[PAUSE_03][SPACE_02]\n[NEWPAGE]\nB[LONGPAUSE][SHORTPAUSE][CHOICE][WAIT_04][GP][ITEM]",
                    reader.GetLine(f, 0));
                // Offset 15 holds the final 0x00, so the line is empty and reported with its
                // offset as six hex digits.
                Assert.Equal("BLANK LINE: 0x00000F", reader.GetLine(f, 15));
            }
        }
    }
}
