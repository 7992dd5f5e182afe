/*
 * Pulls text tables out of several ROM images and decodes each entry with a table reader. Entries
 * are found either through tables of 16-bit little-endian pointers (32-bit for the .gba image) or
 * as fixed-width records at a known offset. Every loader opens its own read-only FileStream and
 * writes its results into one of the static string arrays below. That array is the only place the
 * strings live until the next call that fills it. Main runs only FindDifferences, which dumps each
 * category from a new ROM and then an old ROM, copies the shared array after each dump, and prints
 * the new entries whose text changed. Some loaders also echo to the console or write text files.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace FF6Dumper
{
    /// <summary>
    /// All state is static. Running a loader twice replaces its array's contents in place, so any
    /// earlier result that is still needed must be copied out first.
    /// </summary>
    class Program
    {
        static Random rnd = new Random();
        static int WINDOW_TYPE = 0;
        static int TEXT_TYPE = 1;
        static int POS_TYPE = 2;
        static int menuLineCount = 0;
        static int menuDataFileCount = 0;

        /// <summary>
        /// Sized 3451, but DumpFF3Text fills only indices 0 to 3083, so the remaining slots stay
        /// null.
        /// </summary>
        static string[] ff3eStrings = new string[3451];

        /// <summary>
        /// Filled by the DumpFan loaders, one array per category; each loader writes index i for
        /// entry i of its pointer table.
        /// </summary>
        static string[] fanStrings = new string[3451];
        static string[] fanEnemies = new string[384];
        static string[] fanItems = new string[256];
        static string[] fanItemDescriptions = new string[256];
        static string[] fanEnemyMoves = new string[384];
        static string[] fanMoves = new string[512];
        static string[] fanBattleText = new string[256];
        static string[] fanPlaceNames = new string[512];
        static string[] fanEnemyText = new string[512];
        static string[] fanBattleDialogue = new string[256];


        /// <summary>
        /// Filled by DumpGBAText, which writes only the first 271 slots of gbaStrings and
        /// gbaItemDescriptions, both with the same strings.
        /// </summary>
        static string[] gbaStrings = new string[9451];
        static string[] gbaBattleDialogue = new string[512];
        static string[] gbaItemDescriptions = new string[512];
        static string[] gbaEnemyText = new string[446];
        static string[] gbaEnemies = new string[512];

        /// <summary>
        /// Filled by the DumpFF6 loaders that read "ff6.smc"; the sizes are upper bounds, and
        /// several loaders fill fewer entries.
        /// </summary>
        static string[] ff6Strings = new string[3451];
        static string[] ff6Items = new string[256];
        static string[] ff6ItemDescriptions = new string[256];
        static string[] ff6Enemies = new string[384];
        static string[] ff6EnemyMoves = new string[510];
        static string[] ff6Moves = new string[512];
        static string[] ff6EnemyText = new string[512];
        static string[] ff6BattleText = new string[256];
        static string[] ff6PlaceNames = new string[512];
        static string[] ff6BattleDialogue = new string[512];

        /// <summary>
        /// The two script banks filled together by DumpFF6TEditionText: bank 1 takes 3451 entries
        /// and bank 2 takes 1262, matching the array lengths.
        /// </summary>
        static string[] ff6TEditionStringsBank1 = new string[3451];
        static string[] ff6TEditionStringsBank2 = new string[1262];
        /// <summary>
        /// The ff6T arrays are the shared hand-off between the DumpFF6T loaders and
        /// FindDifferences. Each loader overwrites its array from index 0, and FindDifferences
        /// copies the array right after each call.
        /// </summary>
        static string[] ff6TBattleDialogue = new string[512];
        static string[] ff6TBattleText = new string[512];
        static string[] ff6TItems = new string[280];
        /// <summary>
        /// Sized 280, but DumpFF6TEditionItemDescriptions fills indices 0 to 278. Index 279 stays
        /// null in both copies, so it always compares equal.
        /// </summary>
        static string[] ff6TItemDescriptions = new string[280];

        static string[] ff6TEnemyText = new string[256];
        static string[] ff6TEnemies = new string[512];
        static string[] ff6TEnemyMoves = new string[510];
        static string[] ff6TAttackNames = new string[202];
        static string[] ff6TRareItems = new string[30];
        static string[] ff6TPlaceNames = new string[512];
        static string[] ff6TMenuActions = new string[30];
        /// <summary>
        /// Sized 33, while DumpFF6TEditionStatusEffects writes indices 0 to 31; index 32 stays
        /// null.
        /// </summary>
        static string[] ff6TStatusEffects = new string[33];

        static string[] ff6TBlitzDescriptions = new string[8];
        static string[] ff6TBlueMagicDescriptions = new string[24];
        static string[] ff6TBlueMagicNames = new string[32];
        static string[] ff6TDanceNames = new string[8];
        static string[] ff6TEsperAttackDescriptions = new string[27];
        static string[] ff6TEsperAttackNames = new string[28];
        static string[] ff6TEsperNames = new string[28];
        static string[] ff6TJobNames = new string[94];
        static string[] ff6TMagicDescriptions = new string[54];
        static string[] ff6TMagicNames = new string[54];
        /// <summary>
        /// Sized 256, while DumpFF6TEditionRageDescriptions writes indices 0 to 254; index 255
        /// stays null.
        /// </summary>
        static string[] ff6TRageDescriptions = new string[256];
        static string[] ff6TRareItemDescriptions = new string[30];
        static string[] ff6TSwordtechDescriptions = new string[8];
        static string[] ff6TCharacterNames = new string[64];
        static string[] ff6TSongNames = new string[254];

        static string[] exStringsBank1 = new string[3451];
        static string[] exStringsBank2 = new string[1262];
        static string[] exEnemyMoves = new string[510];
        static string[] exAttackNames = new string[202];
        static string[] exEnemies = new string[512];

        static int[] kanjiChangesOnly = new int[] { 57, 188, 193, 282, 367, 445, 450, 533, 544, 558, 564, 582, 633, 634, 635, 636, 637, 655, 673, 716, 762, 798, 799, 811, 898, 903, 1129, 1183, 1277, 1285, 1445, 1472, 1545, 1548, 1579, 1659, 1660, 1726, 1728, 1770, 1772, 1773, 1774, 1779, 1871, 1911, 2156, 2420, 2568, 2571, 2625, 2789, 2792, 2796, 2932 };

        /// <summary>
        /// The relative file names resolve against the current working directory, so both ROMs and
        /// the table file must sit there.
        /// </summary>
        static void Main(string[] args)
        {
            // The first name is the old ROM and the second is the new one. "FF6T-EX" also serves
            // as the label and, inside FindDifferences, selects the 0x2A5000 enemy move offset.
            FindDifferences("ff6t-ex.smc", "ff6t-ex-163.smc", "FF6T-EX", "ex-battle-table.txt");
        }

        /// <summary>
        /// Prints a header and then every new string that differs from the old string at the same
        /// index. If nothing differs, it prints a single "NO CHANGE" line.
        /// </summary>
        static void CompareOldAndNewStrings(string[] oldStrings, string[] newStrings, string comparisonType)
        {
            int totalDifferences = 0;
            // Iterates over newStrings' length and indexes oldStrings the same way, so oldStrings
            // must be at least as long or the loop throws IndexOutOfRangeException.
            for (int i = 0; i < newStrings.Length; i++)
            {
                // String != in C# compares contents, so two null slots (never-filled entries)
                // count as equal, while null against "" counts as a change.
                if (newStrings[i] != oldStrings[i])
                {
                    // The header goes out only before the first difference, so a category with
                    // three changed entries prints one header followed by three tab-indented
                    // lines.
                    if (totalDifferences == 0)
                    {
                        Console.WriteLine(comparisonType + " strings:\t CHANGES FOUND!!!");
                    }
                    // Only the new text is printed, without its index or the old value, so the
                    // output shows what changed to but not where or from what.
                    Console.WriteLine("\t" + newStrings[i]);
                    totalDifferences++;
                }
            }
            if (totalDifferences == 0)
            {
                Console.WriteLine(comparisonType + " strings:\t NO CHANGE");
            }
        }

        /// <summary>
        /// Runs the same pattern for each text category. It dumps the new ROM into the shared ff6T
        /// array, copies that array into newStrings, dumps the old ROM into the same array, copies
        /// it into oldStrings, and then compares. The copies are essential: the second dump
        /// overwrites the first in place, so comparing the shared array directly would always
        /// report no change. battleTableFilename is passed only to the loaders that take a table
        /// name; the others use fixed table files.
        /// </summary>
        static void FindDifferences(string oldFilename, string newFilename, string comparisonType, string battleTableFilename)
        {
            // Compare attack names (FF#t)
            int total = ff6TAttackNames.Length;
            string currentType = comparisonType + " Attack Name";
            // Fresh arrays of the shared array's length are needed because Array.CopyTo throws if
            // the destination is shorter than the source.
            string[] oldStrings = new string[ff6TAttackNames.Length];
            string[] newStrings = new string[ff6TAttackNames.Length];
            // New is dumped first and copied before the old dump replaces the shared contents;
            // swapping the dump and copy order would make both copies hold the old ROM.
            DumpFF6TEditionAttackNames(newFilename, battleTableFilename);
            ff6TAttackNames.CopyTo(newStrings, 0);
            DumpFF6TEditionAttackNames(oldFilename, battleTableFilename);
            ff6TAttackNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Battle Dialogue
            total = ff6TBattleDialogue.Length;
            currentType = comparisonType + " Battle Dialog";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TBattleDialogue(newFilename);
            ff6TBattleDialogue.CopyTo(newStrings, 0);
            DumpFF6TBattleDialogue(oldFilename);
            ff6TBattleDialogue.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Menu Actions
            total = ff6TMenuActions.Length;
            currentType = comparisonType + " Menu Action";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TMenuActions(newFilename, battleTableFilename);
            ff6TMenuActions.CopyTo(newStrings, 0);
            DumpFF6TMenuActions(oldFilename, battleTableFilename);
            ff6TMenuActions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Status Effects
            total = ff6TStatusEffects.Length;
            currentType = comparisonType + " Status Effect";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionStatusEffects(newFilename);
            ff6TStatusEffects.CopyTo(newStrings, 0);
            DumpFF6TEditionStatusEffects(oldFilename);
            ff6TStatusEffects.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Battle Text
            total = ff6TBattleText.Length;
            currentType = comparisonType + " Battle Text";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TBattleText(newFilename);
            ff6TBattleText.CopyTo(newStrings, 0);
            DumpFF6TBattleText(oldFilename);
            ff6TBattleText.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Blitz Descriptions
            total = ff6TBlitzDescriptions.Length;
            currentType = comparisonType + " Blitz Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionBlitzDescriptions(newFilename);
            ff6TBlitzDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionBlitzDescriptions(oldFilename);
            ff6TBlitzDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Blue Magic Descriptions
            total = ff6TBlueMagicDescriptions.Length;
            currentType = comparisonType + " Blue Mag Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionBlueMagicDescriptions(newFilename);
            ff6TBlueMagicDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionBlueMagicDescriptions(oldFilename);
            ff6TBlueMagicDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Blue Magic Names
            total = ff6TBlueMagicNames.Length;
            currentType = comparisonType + " Blue Mag Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionBlueMagicNames(newFilename, battleTableFilename);
            ff6TBlueMagicNames.CopyTo(newStrings, 0);
            DumpFF6TEditionBlueMagicNames(oldFilename, battleTableFilename);
            ff6TBlueMagicNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Character Names
            total = ff6TCharacterNames.Length;
            currentType = comparisonType + " Character Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionCharacterNames(newFilename);
            ff6TCharacterNames.CopyTo(newStrings, 0);
            DumpFF6TEditionCharacterNames(oldFilename);
            ff6TCharacterNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Compare Dance Names
            total = ff6TDanceNames.Length;
            currentType = comparisonType + " Dance Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionDanceNames(newFilename, battleTableFilename);
            ff6TDanceNames.CopyTo(newStrings, 0);
            DumpFF6TEditionDanceNames(oldFilename, battleTableFilename);
            ff6TDanceNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Enemy Move Names
            int enemyMoveTableOffset = 0x5F4500;
            // The enemy move table sits at a different offset for the "FF6T-EX" label; any other
            // comparisonType reads the 0x5F4500 default.
            if (comparisonType == "FF6T-EX")
            {
                enemyMoveTableOffset = 0x2A5000;
            }
            total = ff6TEnemyMoves.Length;
            currentType = comparisonType + " Enemy Move";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionEnemyMoves(newFilename, battleTableFilename, enemyMoveTableOffset);
            ff6TEnemyMoves.CopyTo(newStrings, 0);
            DumpFF6TEditionEnemyMoves(oldFilename, battleTableFilename, enemyMoveTableOffset);
            ff6TEnemyMoves.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Enemy Names
            total = ff6TEnemies.Length;
            currentType = comparisonType + " Enemy Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEnemies(newFilename);
            ff6TEnemies.CopyTo(newStrings, 0);
            DumpFF6TEnemies(oldFilename);
            ff6TEnemies.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Enemy Text
            total = ff6TEnemyText.Length;
            currentType = comparisonType + " Enemy Text";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEnemyText(newFilename, battleTableFilename);
            ff6TEnemyText.CopyTo(newStrings, 0);
            DumpFF6TEnemyText(oldFilename, battleTableFilename);
            ff6TEnemyText.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Esper attack descriptions
            total = ff6TEsperAttackDescriptions.Length;
            currentType = comparisonType + " Esper Atk Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionEsperAttackDescriptions(newFilename);
            ff6TEsperAttackDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionEsperAttackDescriptions(oldFilename);
            ff6TEsperAttackDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Esper Attack Names
            total = ff6TEsperAttackNames.Length;
            currentType = comparisonType + " Esper Atk Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEsperAttackNames(newFilename, battleTableFilename);
            ff6TEsperAttackNames.CopyTo(newStrings, 0);
            DumpFF6TEsperAttackNames(oldFilename, battleTableFilename);
            ff6TEsperAttackNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Esper Names
            total = ff6TEsperNames.Length;
            currentType = comparisonType + " Esper Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEsperNames(newFilename, battleTableFilename);
            ff6TEsperNames.CopyTo(newStrings, 0);
            DumpFF6TEsperNames(oldFilename, battleTableFilename);
            ff6TEsperNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Item Descriptions
            total = ff6TItemDescriptions.Length;
            currentType = comparisonType + " Item Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionItemDescriptions(newFilename);
            ff6TItemDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionItemDescriptions(oldFilename);
            ff6TItemDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Item Names
            total = ff6TItems.Length;
            currentType = comparisonType + " Item Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TItems(newFilename);
            ff6TItems.CopyTo(newStrings, 0);
            DumpFF6TItems(oldFilename);
            ff6TItems.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Job Names
            total = ff6TJobNames.Length;
            currentType = comparisonType + " Job Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionJobNames(newFilename);
            ff6TJobNames.CopyTo(newStrings, 0);
            DumpFF6TEditionJobNames(oldFilename);
            ff6TJobNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Magic descriptions
            total = ff6TMagicDescriptions.Length;
            currentType = comparisonType + " Magic Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionMagicDescriptions(newFilename);
            ff6TMagicDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionMagicDescriptions(oldFilename);
            ff6TMagicDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Magic Names
            total = ff6TMagicNames.Length;
            currentType = comparisonType + " Magic Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TMagicNames(newFilename, battleTableFilename);
            ff6TMagicNames.CopyTo(newStrings, 0);
            DumpFF6TMagicNames(oldFilename, battleTableFilename);
            ff6TMagicNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Place Names
            total = ff6TPlaceNames.Length;
            currentType = comparisonType + " Place Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            // Place names use a pointer table at 0x268400 and a text base of 0x58EA00 for both
            // ROMs; each pointer is added to 0x58EA00.
            DumpFF6TPlaceNames(newFilename, 0x268400, 0x58EA00);
            ff6TPlaceNames.CopyTo(newStrings, 0);
            DumpFF6TPlaceNames(oldFilename, 0x268400, 0x58EA00);
            ff6TPlaceNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Rage Descriptions
            total = ff6TRageDescriptions.Length;
            currentType = comparisonType + " Rage Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionRageDescriptions(newFilename);
            ff6TRageDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionRageDescriptions(oldFilename);
            ff6TRageDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Rare Item Descriptions
            total = ff6TRareItemDescriptions.Length;
            currentType = comparisonType + " Rare Item Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionRareItemDescriptions(newFilename);
            ff6TRareItemDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionRareItemDescriptions(oldFilename);
            ff6TRareItemDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Rare Item Names
            total = ff6TRareItems.Length;
            currentType = comparisonType + " Rare Item Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionRareItems(newFilename);
            ff6TRareItems.CopyTo(newStrings, 0);
            DumpFF6TEditionRareItems(oldFilename);
            ff6TRareItems.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Swordtech Descriptions
            total = ff6TSwordtechDescriptions.Length;
            currentType = comparisonType + " Swdtech Desc";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionSwordTechDescriptions(newFilename);
            ff6TSwordtechDescriptions.CopyTo(newStrings, 0);
            DumpFF6TEditionSwordTechDescriptions(oldFilename);
            ff6TSwordtechDescriptions.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Song Names
            total = ff6TSongNames.Length;
            currentType = comparisonType + " Song Name";
            oldStrings = new string[total];
            newStrings = new string[total];
            DumpFF6TEditionSongNames(newFilename);
            ff6TSongNames.CopyTo(newStrings, 0);
            DumpFF6TEditionSongNames(oldFilename);
            ff6TSongNames.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            // Script strings
            total = ff6TEditionStringsBank1.Length;
            currentType = comparisonType + " Script Bank 1";
            oldStrings = new string[total];
            newStrings = new string[total];
            // Each call reads both banks into their arrays and writes them to files named from the
            // ROM. For example, "ff6t-ex-163.smc" produces "ff6t-ex-163.smc-bank1-j.txt" and
            // "ff6t-ex-163.smc-bank2-j.txt", overwriting any existing copies.
            DumpFF6TEditionText(newFilename, newFilename + "-bank1-j.txt", newFilename + "-bank2-j.txt");
            ff6TEditionStringsBank1.CopyTo(newStrings, 0);
            DumpFF6TEditionText(oldFilename, oldFilename + "-bank1-j.txt", oldFilename + "-bank2-j.txt");
            ff6TEditionStringsBank1.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);

            total = ff6TEditionStringsBank2.Length;
            currentType = comparisonType + " Script Bank 2";
            oldStrings = new string[total];
            newStrings = new string[total];
            // The full two-bank dump runs again for each ROM, so both bank files are rewritten
            // again; only the bank 2 array is copied this time.
            DumpFF6TEditionText(newFilename, newFilename + "-bank1-j.txt", newFilename + "-bank2-j.txt");
            ff6TEditionStringsBank2.CopyTo(newStrings, 0);
            DumpFF6TEditionText(oldFilename, oldFilename + "-bank1-j.txt", oldFilename + "-bank2-j.txt");
            ff6TEditionStringsBank2.CopyTo(oldStrings, 0);
            CompareOldAndNewStrings(oldStrings, newStrings, currentType);
        }

        /// <summary>
        /// Dumps totalEntries menu strings. Each 16-bit pointer at offsetTableStart + 2*i is
        /// treated as an offset into textDataStart, and each output line records the location, two
        /// raw header bytes and the decoded text. The result goes to outputFileName, one line per
        /// entry, in table order.
        /// </summary>
        static void DumpMenu(string romName, string outputFileName, int offsetTableStart, int textDataStart, int totalEntries)
        {
            // The table file is fixed here, so every menu dump decodes with the same mapping
            // whatever ROM is passed.
            FF6TableReader_Item itemReader = new FF6TableReader_Item("ff6t-menu-table.txt");

            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            string[] menuData = new string[totalEntries];
            for(int i = 0; i < totalEntries; i++)
            {
                // Pointer slots are two bytes wide, so entry i's slot starts 2*i bytes into the
                // table.
                fs.Seek(offsetTableStart + (i * 2), SeekOrigin.Begin);
                // Little-endian assembly: bytes 0x34 then 0x12 give 0x1234.
                int dataOffset = fs.ReadByte() | (fs.ReadByte() << 8);

                // Clearing the low 16 bits keeps only the 64 KiB bank of the pointer table; for
                // example, 0x2CE2E0 gives 0x2C0000.
                int pointerBank = (offsetTableStart >> 16) << 16;
                fs.Seek(pointerBank + dataOffset, SeekOrigin.Begin);

                // finalOffset only labels the output line: with bank 0x2C0000 and pointer 0x1234
                // it reads 2C1234, even though the text is read from textDataStart + 0x1234.
                int finalOffset = pointerBank + dataOffset;
                int textOffset = textDataStart + dataOffset;
                fs.Seek(textOffset, SeekOrigin.Begin);
                // The first two bytes at the target are kept raw and shown as hex rather than
                // decoded, and decoding starts after them.
                byte byte1 = (byte)fs.ReadByte();
                byte byte2 = (byte)fs.ReadByte();
                string menuString = itemReader.GetLine(fs, textOffset + 2, 5000, true, false);

                // Produces lines such as "2C1234|[0A][03]" followed by the decoded text; X6 pads
                // the offset to six hex digits and X2 pads each byte to two.
                menuData[i] = finalOffset.ToString("X6") + "|[" + byte1.ToString("X2") + "][" + byte2.ToString("X2") + "]" + menuString;
            }
            // Encoding.UTF8 makes File.WriteAllLines emit a UTF-8 byte order mark at the start of
            // the file.
            File.WriteAllLines(outputFileName, menuData, Encoding.UTF8);

            fs.Close();
        }

        /// <summary>
        /// Same line format as DumpMenu, but each entry's location comes straight from the offsets
        /// array instead of a pointer table, so the printed offset is exactly the position that was
        /// read.
        /// </summary>
        static void DumpMenuFromOffsetList(string romName, string outputFileName, int[] offsets)
        {
            FF6TableReader_Item itemReader = new FF6TableReader_Item("ff6t-menu-table.txt");

            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            string[] menuData = new string[offsets.Length];
            for (int i = 0; i < offsets.Length; i++)
            {
                fs.Seek(offsets[i], SeekOrigin.Begin);
                byte byte1 = (byte)fs.ReadByte();
                byte byte2 = (byte)fs.ReadByte();
                // Decoding starts two bytes past the listed offset, after the two raw bytes read
                // just above.
                string menuString = itemReader.GetLine(fs, offsets[i] + 2, 5000, true, false);

                menuData[i] = offsets[i].ToString("X6") + "|[" + byte1.ToString("X2") + "][" + byte2.ToString("X2") + "]" + menuString;
            }
            File.WriteAllLines(outputFileName, menuData, Encoding.UTF8);

            fs.Close();
        }

        /// <summary>
        /// Reads 3084 script strings from "ff3.smc" into ff3eStrings. It uses the same pointer
        /// layout as DumpFF6Text: a cutoff word at 0xCE600, then the pointer table.
        /// </summary>
        static void DumpFF3Text()
        {
            string romName = "ff3.smc";

            FF3TableReader_Script ffIIIReader = new FF3TableReader_Script("english-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            fs.Seek(0xce600, SeekOrigin.Begin);
            // The first word is an entry index, the cutoff. Entries at or past it take their text
            // from the next 64 KiB bank.
            int strBankCutOff = fs.ReadByte() | (fs.ReadByte() << 8);

            for (int i = 0; i < 3084; i++)
            {
                // Pointer slots start two bytes after the cutoff word, so entry 0 is at 0xCE602
                // and entry 10 is at 0xCE616.
                int address = 0xCE602 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                // A pointer of 0xFFFF marks an entry with no text; it is stored as "" rather than
                // being decoded.
                if (pointer != 0xFFFF)
                {
                    int actualAddress = 0xd0000 + pointer;
                    // Example: pointer 0x1234 resolves to 0xD1234 below the cutoff and to 0xE1234
                    // at or past it.
                    if (i >= strBankCutOff)
                    {
                        actualAddress += 0x10000;
                    }
                    str = ffIIIReader.GetLine(fs, actualAddress, 5000, false, false);
                }

                ff3eStrings[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Decodes 3084 script strings from "ff6skyrenderv1.smc". Each pointer is placed in one of
        /// four 64 KiB banks by entry index instead of by a stored cutoff. Each string is stored in
        /// fanStrings and echoed to the console, wrapped in an indexed div when the reader's
        /// convertToHTML is set.
        /// </summary>
        static void DumpFanText()
        {
            string romName = "ff6skyrenderv1.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 3084; i++)
            {
                int address = 0xCE602 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                if (pointer != 0xFFFF)
                {
                    int actualAddress = pointer;
                        // Bank choice by index: entries 0–654 use 0x320000, 655–1524 use 0x330000,
                        // 1525–2285 use 0x340000, and the rest use 0x350000. For example, entry
                        // 700 with pointer 0x1234 reads 0x331234.
                        if (i < 655)
                        {
                            actualAddress += 0x320000;
                        }
                        else if (i < 1525)
                        {
                            actualAddress += 0x330000;
                        }
                        else if (i < 2286)
                        {
                            actualAddress += 0x340000;
                        }
                        else
                        {
                            actualAddress += 0x350000;
                        }
                    str = fanReader.GetLine(fs, actualAddress, 5000, false, false);
                }

                fanStrings[i] = str;

                // The div id carries the entry index, so the echoed output can be matched to
                // fanStrings[i].
                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-script-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// Reads 384 pointers from 0x303A00 and decodes each string at 0x300000 + pointer. Unlike
        /// DumpFanText, there is no 0xFFFF check, so every slot is decoded.
        /// </summary>
        static void DumpFanEnemies()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 384; i++)
            {
                int address = 0x303A00 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);

                fanEnemies[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-enemy-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// Same pattern as DumpFanEnemies, with 256 pointers at 0x313000, a text base of 0x310000,
        /// and "fan-item-table.txt".
        /// </summary>
        static void DumpFanItems()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0x313000 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x310000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);

                fanItems[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-item-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// 384 pointers from 0x303D00, resolved against 0x300000 and decoded with the item table;
        /// results go to fanEnemyMoves and the console.
        /// </summary>
        static void DumpFanEnemyMoves()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 384; i++)
            {
                int address = 0x303D00 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);

                fanEnemyMoves[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-enemymove-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// Builds fanMoves from one pointer table at 0x300D00 by skipping some table slots and
        /// inserting blank entries, so output positions do not match table slots. Output 0–53 come
        /// from slots 0–53, 54–80 from slots 64–90, 81–85 from slots 96–100, 86–92 are blank, and
        /// 93–382 come from slots 101–390. newCounter tracks the output position separately from i.
        /// </summary>
        static void DumpFanMoves()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            int newCounter = 0;
            for (int i = 0; i < 54; i++)
            {
                int address = 0x300D00 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanMoves[newCounter] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }
            for (int i = 54; i < 81; i++)
            {
                // The +10 shift skips table slots 54–63: i = 54 reads slot 64 and i = 80 reads
                // slot 90.
                int address = 0x300D00 + ((10 + i) * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanMoves[newCounter] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }
            for (int i = 86; i < 91; i++)
            {
                // Reads slots 96–100 into output positions 81–85, skipping slots 91–95.
                int address = 0x300D00 + ((10 + i) * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanMoves[newCounter] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }
            // Prints seven empty entries and advances newCounter from 86 to 93, but never assigns
            // fanMoves, so those seven array slots stay null while the console shows blank lines.
            for (int i = 86; i < 93; i++)
            {
                // leave empty
                string str = "";
                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }
            for (int i = 94; i < 384; i++)
            {
                // The shift drops to +7 so that i = 94 reads slot 101 and continues straight on
                // from the previous block; the last iteration, i = 383, reads slot 390 into
                // position 382.
                int address = 0x300D00 + ((7 + i) * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanMoves[newCounter] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }


            fs.Close();
        }
        /// <summary>
        /// 256 pointers from 0x305000 resolved against 0x300000, stored in fanBattleText and
        /// echoed.
        /// </summary>
        static void DumpFanBattleText()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0x305000 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanBattleText[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-battletext-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// 512 pointers from 0x305A00 resolved against 0x300000, stored in fanPlaceNames and
        /// echoed.
        /// </summary>
        static void DumpFanPlaceNames()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 512; i++)
            {
                int address = 0x305A00 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanPlaceNames[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-placename-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// The pointer table is at 0x304C00, but here the text base is 0x310000 rather than
        /// 0x300000 as in the neighbouring fan loaders.
        /// </summary>
        static void DumpFanEnemyText()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 512; i++)
            {
                int address = 0x304C00 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x310000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanEnemyText[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-enemytext-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// 256 pointers from 0x304A00 resolved against 0x300000. It is the one fan loader that
        /// passes true, true to GetLine.
        /// </summary>
        static void DumpFanBattleDialogue()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0x304A00 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x300000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, true, true);


                fanBattleDialogue[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-battledialogue-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// 256 pointers from 0x313200 resolved against the 0x310000 base, the same base
        /// DumpFanItems uses.
        /// </summary>
        static void DumpFanItemDescriptions()
        {
            string romName = "ff6skyrender.smc";

            FanTableReader_Script fanReader = new FanTableReader_Script("fan-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0x313200 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                address = 0x310000 + pointer;
                string str = "";
                str = fanReader.GetLine(fs, address, 5000, false, false);


                fanItemDescriptions[i] = str;

                if (fanReader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"fan-itemdescription-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }
        /// <summary>
        /// Reads 271 entries from "ff6.gba" using 32-bit little-endian pointers. The entries start
        /// 1529 slots into the table at 0x165508, and each pointer is relative to 0x1654F8. Each
        /// string is written to both gbaStrings[i] and gbaItemDescriptions[i].
        /// </summary>
        static void DumpGBAText()
        {
            string romName = "ff6.gba";

            GBATableReader_Script gbaReader = new GBATableReader_Script("gba-script-table.txt");
            GBAItemTableReader_Script gbaItemReader = new GBAItemTableReader_Script("gba-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            gbaReader.convertToHTML = false;

            int gbaItemCounter = 0;

            for (int i = 0; i < 271; i++)
            {
                // Slots are four bytes, so entry 0 reads slot 1529: 0x165508 + 1529*4 = 0x165508 +
                // 0x17E4 = 0x166CEC.
                int address = 0x165508 + ((i + 1529) * 4);
                fs.Seek(address, SeekOrigin.Begin);
                // Four bytes are assembled low byte first; bytes 10 20 00 00 give 0x2010.
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8) | (fs.ReadByte() << 16) | (fs.ReadByte() << 24);

                // Pointers are offsets from 0x1654F8, a base 16 bytes below the table address used
                // above.
                int actualAddress = 0x1654F8 + pointer;
                string str = gbaItemReader.GetLine(fs, actualAddress, 5000, false, false);

                gbaStrings[i] = str;

                // gbaItemCounter rises in step with i, so both arrays receive the same index and
                // text.
                gbaItemDescriptions[gbaItemCounter] = str;
                gbaItemCounter++;
            }

            fs.Close();
        }
        /// <summary>
        /// Decodes all 3451 script entries from "ff6.smc" into ff6Strings with the cutoff-word
        /// layout described for DumpFF3Text, then writes them to "ff6-j-script.txt".
        /// </summary>
        static void DumpFF6Text()
        {
            string romName = "ff6.smc";

            FF6TableReader_Script ff6Reader = new FF6TableReader_Script("ff6-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            fs.Seek(0xce600, SeekOrigin.Begin);
            // Entries whose index is at or past this word take their text from 0xE0000 + pointer
            // instead of 0xD0000 + pointer.
            int strBankCutOff = fs.ReadByte() | (fs.ReadByte() << 8);

            for (int i = 0; i < 3451; i++)
            {
                int address = 0xCE602 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                if (pointer != 0xFFFF)
                {
                    int actualAddress = 0xd0000 + pointer;
                    if (i >= strBankCutOff)
                    {
                        actualAddress += 0x10000;
                    }
                    str = ff6Reader.GetLine(fs, actualAddress, 5000, false, false);
                }

                ff6Strings[i] = str;
            }

            // Written without an explicit encoding, so File.WriteAllLines uses UTF-8 without a
            // byte order mark; null slots become empty lines.
            File.WriteAllLines("ff6-j-script.txt", ff6Strings);

            fs.Close();
        }

        /// <summary>
        /// Reads 256 fixed nine-byte records from 0x26F700 and decodes eight bytes of each,
        /// starting one byte in, so the first byte of every record is left out.
        /// </summary>
        static void DumpFF6Items()
        {
            string romName = "ff6.smc";

            FF6TableReader_Item ff6Reader = new FF6TableReader_Item("ff6-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 256; i++)
            {
                // With a nine-byte stride, record 2 starts at 0x26F712 and its text is read from
                // 0x26F713.
                int address = 0x26F700 + (i * 9);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6Reader.GetLine(fs, address + 1, 8, true, false);

                // Removes every "[FF]" token the reader produced, so trailing filler does not
                // remain in the stored name.
                str = str.Replace("[FF]", "");

                ff6Items[i] = str;
            }
            fs.Close();
        }

        /// <summary>
        /// Reads 384 fixed eight-byte names from 0xFC800. The block spans 384*8 = 0xC00 bytes and
        /// ends at 0xFD400, where DumpFF6EnemyMoves starts.
        /// </summary>
        static void DumpFF6Enemies()
        {
            string romName = "ff6.smc";

            FF6TableReader_Battle ff6Reader = new FF6TableReader_Battle("ff6-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 384; i++)
            {
                int address = 0xFC800 + (i * 8);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6Reader.GetLine(fs, address, 8, true, false);

                ff6Enemies[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 384 fixed eight-byte records from 0xFD400. Only the first 384 of ff6EnemyMoves'
        /// 510 slots are filled.
        /// </summary>
        static void DumpFF6EnemyMoves()
        {
            string romName = "ff6.smc";

            FF6TableReader_Battle ff6Reader = new FF6TableReader_Battle("ff6-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 384; i++)
            {
                int address = 0xFD400 + (i * 8);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6Reader.GetLine(fs, address, 8, true, false);

                ff6EnemyMoves[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Fills ff6Moves from four fixed-width tables that lie back to back: 54 five-byte entries
        /// from 0x2D7400 (0x10E bytes, ending at 0x2D750E), 202 eight-byte entries, 27 nine-byte
        /// entries, and 8 eight-byte entries. newCounter runs on across the blocks to 54 + 202 + 27
        /// + 8 = 291 entries.
        /// </summary>
        static void DumpFF6Moves()
        {
            string romName = "ff6.smc";

            FF6TableReader_Script ff6Reader = new FF6TableReader_Script("ff6-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            int newCounter = 0;

            for (int i = 0; i < 54; i++)
            {
                int address = 0x2D7400 + (i * 5);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                // The length passed to GetLine equals the record stride, here five bytes.
                str = ff6Reader.GetLine(fs, address, 5, true, false);

                ff6Moves[newCounter] = str;

                if (ff6Reader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"jpn-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }

            for (int i = 0; i < 202; i++)
            {
                // Starts exactly where the five-byte block ends (0x2D7400 + 54*5). Its 202*8 =
                // 0x650 bytes end at 0x2D7B5E.
                int address = 0x2D750E + (i * 8);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6Reader.GetLine(fs, address, 8, true, false);

                ff6Moves[newCounter] = str;

                if (ff6Reader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"jpn-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }
            for (int i = 0; i < 27; i++)
            {
                // Starts where the eight-byte block ends; 27*9 = 0xF3 bytes carry it to 0x2D7C51,
                // the start of the last block.
                int address = 0x2D7B5E + (i * 9);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6Reader.GetLine(fs, address, 9, true, false);

                ff6Moves[newCounter] = str;

                if (ff6Reader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"jpn-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }

            for (int i = 0; i < 8; i++)
            {
                // The same offset and stride that DumpFF6TEditionDanceNames reads.
                int address = 0x2D7C51 + (i * 8);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6Reader.GetLine(fs, address, 8, true, false);

                ff6Moves[newCounter] = str;

                if (ff6Reader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"jpn-move-" + newCounter + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }

                newCounter++;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 256 pointers from 0xFE000 and decodes each string at 0xF0000 + pointer. Each
        /// string is echoed to the console as well as stored.
        /// </summary>
        static void DumpFF6EnemyText()
        {
            string romName = "ff6.smc";

            FF6TableReader_Battle ff6Reader = new FF6TableReader_Battle("ff6-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0xFE000 + (i * 2);
                // Start of bank of 256 addresses
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = ff6Reader.GetLine(fs, 0xF0000 + pointer, 5000, false, false);
                ff6EnemyText[i] = str;
                Console.WriteLine(str);
            }

            fs.Close();
        }

        /// <summary>
        /// 256 pointers at 0x10FC00, with text in the bank starting at 0x100000.
        /// DumpFF6TBattleDialogue uses the same offsets on the other ROMs.
        /// </summary>
        static void DumpFF6BattleDialogue()
        {
            string romName = "ff6.smc";

            FF6TableReader_Battle ff6Reader = new FF6TableReader_Battle("ff6-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0x10FC00 + (i * 2);
                // Start of bank of 256 addresses
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6Reader.GetLine(fs, 0x100000 + pointer, 5000, false, false);
                ff6BattleDialogue[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// The pointer table at 0xF3940 lies below the 0x110000 bank that holds the text, so the
        /// table and the strings are in different banks.
        /// </summary>
        static void DumpFF6BattleText()
        {
            string romName = "ff6.smc";

            FF6TableReader_Battle ff6Reader = new FF6TableReader_Battle("ff6-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0x0F3940 + (i * 2);
                // Start of bank of 256 addresses
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6Reader.GetLine(fs, 0x110000 + pointer, 5000, false, false);
                ff6BattleText[i] = str;
                Console.WriteLine(str);

            }

            fs.Close();
        }

        /// <summary>
        /// Reads 73 place-name pointers from 0x268400, each relative to 0x2684C0. The 73 two-byte
        /// slots take 0x92 bytes, ending below the 0x2684C0 text base.
        /// </summary>
        static void DumpFF6PlaceNames()
        {
            string romName = "ff6.smc";

            FF6TableReader_Script ff6Reader = new FF6TableReader_Script("ff6-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);


            for (int i = 0; i < 73; i++)
            {
                int address = 0x268400 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6Reader.GetLine(fs, 0x2684C0 + pointer, 5000, true, true);

                ff6PlaceNames[i] = str;


                if (ff6Reader.convertToHTML)
                {
                    Console.WriteLine("<div id=\"jpn-placename-" + i + "\">" + str + "</div>");
                }
                else
                {
                    Console.WriteLine(str);
                }
            }

            fs.Close();
        }

        /// <summary>
        /// 256 pointers from 0x186E00 resolved against 0x2D6400 and decoded with the script table
        /// rather than the item table.
        /// </summary>
        static void DumpFF6ItemDescriptions()
        {
            string romName = "ff6.smc";

            FF6TableReader_Script ff6Reader = new FF6TableReader_Script("ff6-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 256; i++)
            {
                int address = 0x186E00 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6Reader.GetLine(fs, 0x2d6400 + pointer, 5000, false, false);
                ff6ItemDescriptions[i] = str;
            }
            fs.Close();
        }

        /// <summary>
        /// Reads both script banks of a ROM and writes each to the given file. Each bank has its
        /// own cutoff word, pointer table and 64 KiB text base. The cutoff is reread for bank 2, so
        /// the value from bank 1 does not carry over.
        /// </summary>
        static void DumpFF6TEditionText(string romName, string bank1Name, string bank2Name)
        {
            FF6TEditionTableReader_Script ff6TReader = new FF6TEditionTableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            int strBankCutOff = 0;
            int textOffset = 0;

            // Bank 1
            fs.Seek(0x550000, SeekOrigin.Begin);
            // Bank 1 cutoff: entries at or past this index read from 0x530000 + pointer instead of
            // 0x520000 + pointer.
            strBankCutOff = fs.ReadByte() | (fs.ReadByte() << 8);

            for (int i = 0; i < 3451; i++)
            {
                // The pointer table starts after the two-byte cutoff word, so entry i's slot is at
                // 0x550002 + 2*i.
                int address = 0x550000 + 2 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                if (pointer != 0xFFFF)
                {
                    // Example: pointer 0x0400 gives 0x520400 below the cutoff and 0x530400 at or
                    // past it.
                    textOffset = 0x520000 + pointer;
                    if (i >= strBankCutOff)
                    {
                        textOffset += 0x10000;
                    }
                    str = ff6TReader.GetLine(fs, textOffset, 5000, false, false);
                }

                ff6TEditionStringsBank1[i] = str;
            }

            // Written before bank 2 is read, so the bank 1 file exists even if bank 2 throws.
            File.WriteAllLines(bank1Name, ff6TEditionStringsBank1);

            // Bank 2
            fs.Seek(0x51E600, SeekOrigin.Begin);
            strBankCutOff = fs.ReadByte() | (fs.ReadByte() << 8);

            for (int i = 0; i < 1262; i++)
            {
                int address = 0x51E600 + 2 + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                // Bank 2 also treats a zero pointer as empty, so both 0 and 0xFFFF slots are
                // stored as "".
                if (pointer != 0xFFFF && pointer != 0)
                {
                    // Bank 2 text starts at 0x560000 and moves to 0x570000 at the cutoff; for
                    // example, pointer 0x0400 gives 0x560400 or 0x570400.
                    textOffset = 0x560000 + pointer;
                    if (i >= strBankCutOff)
                    {
                        textOffset += 0x10000;
                    }
                    str = ff6TReader.GetLine(fs, textOffset, 5000, false, false);
                }

                ff6TEditionStringsBank2[i] = str;
            }

            File.WriteAllLines(bank2Name, ff6TEditionStringsBank2);

            fs.Close();
        }

        /// <summary>
        /// Reads 127 pointers from pointerBlockStart and decodes each string at textDataOffset +
        /// pointer. The pointers are plain offsets, so the caller chooses both the table and the
        /// text base.
        /// </summary>
        static void DumpFF6TPlaceNames(string romName, int pointerBlockStart, int textDataOffset)
        {
            FF6TEditionTableReader_Script ff6TReader = new FF6TEditionTableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);


            for (int i = 0; i < 127; i++)
            {
                int address = pointerBlockStart + (i * 2);
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6TReader.GetLine(fs, textDataOffset + pointer, 5000, true, true);

                ff6TPlaceNames[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// Reads 510 fixed ten-byte records starting at startLoc, so the block spans 5100 bytes.
        /// The record at index i is at startLoc + 10*i; with the 0x5F4500 default, record 3 is at
        /// 0x5F451E.
        /// </summary>
        static void DumpFF6TEditionEnemyMoves(string romName, string tableName, int startLoc = 0x5F4500)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 510; i++)
            {
                int curPointer = startLoc + (i * 10);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 10, false, false);

                ff6TEnemyMoves[i] = str;

            }

            fs.Close();
        }



        /// <summary>
        /// Reads 202 nine-byte records from 0x58F10E, where DumpFF6TMagicNames' block ends
        /// (0x58F000 + 54*5). These records are one byte wider than the eight-byte ones
        /// DumpFF6Moves reads from "ff6.smc".
        /// </summary>
        static void DumpFF6TEditionAttackNames(string romName, string tableName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 202; i++)
            {
                int curPointer = 0x58F10E + (i * 9);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 9, false, false);

                ff6TAttackNames[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// Reads 30 six-byte records from 0x2CE2E0, passing the record width as the GetLine length.
        /// </summary>
        static void DumpFF6TMenuActions(string romName, string tableName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 30; i++)
            {
                int curPointer = 0x2CE2E0 + (i * 6);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 6, true, false);

                ff6TMenuActions[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 32 eight-byte records from 0x58EF00. They span 0x100 bytes and end at 0x58F000,
        /// where the magic names begin.
        /// </summary>
        static void DumpFF6TEditionBlueMagicNames(string romName, string tableName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 32; i++)
            {
                int curPointer = 0x58EF00 + (i * 8);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 8, false, false);

                ff6TBlueMagicNames[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// Reads the same eight entries at 0x2D7C51 that close DumpFF6Moves.
        /// </summary>
        static void DumpFF6TEditionDanceNames(string romName, string tableName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 8; i++)
            {
                int curPointer = 0x2D7C51 + (i * 8);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 8, true, false);

                ff6TDanceNames[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// Resolves 27 pointers from 0xFFE40 against a text base of 0x41CDA0, which is far from the
        /// table itself.
        /// </summary>
        static void DumpFF6TEditionEsperAttackDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 27; i++)
            {
                int curPointer = 0xFFE40 + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                curPointer = 0x41CDA0 + pointer;
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5000, false, false);

                ff6TEsperAttackDescriptions[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 27 nine-byte records at 0x2D7B5E, the same block DumpFF6Moves reads third.
        /// </summary>
        static void DumpFF6TEsperAttackNames(string romName, string tableName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 27; i++)
            {
                int curPointer = 0x2D7B5E + (i * 9);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 9, true, false);

                ff6TEsperAttackNames[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 28 eight-byte records from 0x58EE20. They end at 0x58EF00, so esper, blue magic,
        /// magic and attack names form one contiguous run.
        /// </summary>
        static void DumpFF6TEsperNames(string romName, string tableName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 28; i++)
            {
                int curPointer = 0x58EE20 + (i * 8);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 8, false, false);

                ff6TEsperNames[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 54 five-byte records from 0x58F000, which span 0x10E bytes.
        /// </summary>
        static void DumpFF6TMagicNames(string romName, string tableName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 54; i++)
            {
                int curPointer = 0x58F000 + (i * 5);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5, false, false);

                ff6TMagicNames[i] = str;

            }

            fs.Close();
        }


        static void DumpFF6TEditionMoves(string romName, string itemTableName, string battleTableName)
        {
            FF6TableReader_Item ff6Reader = new FF6TableReader_Item(itemTableName);
            FF6TableReader_Battle ff6BattleReader = new FF6TableReader_Battle(battleTableName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            fs.Close();
        }


        /// <summary>
        /// Reads 64 six-byte records from 0x478C0.
        /// </summary>
        static void DumpFF6TEditionCharacterNames(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 64; i++)
            {
                int curPointer = 0x478C0 + (i * 6);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 6, false, false);

                ff6TCharacterNames[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 30 eight-byte records from 0xEFBA0. The block ends at 0xEFC90, which is the text
        /// base for the rare item descriptions.
        /// </summary>
        static void DumpFF6TEditionRareItems(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");
            Console.OutputEncoding = Encoding.UTF8;

            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 30; i++)
            {
                int curPointer = 0xEFBA0 + (i * 8);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 8, false, false);

                ff6TRareItems[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// 30 pointers from 0xEFB60, each relative to 0xEFC90, where the rare item names end.
        /// </summary>
        static void DumpFF6TEditionRareItemDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");
            Console.OutputEncoding = Encoding.UTF8;

            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 30; i++)
            {
                int curPointer = 0xEFB60 + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                int textOffset = 0xEFC90 + pointer;
                fs.Seek(textOffset, SeekOrigin.Begin);

                string str = "";
                str = ff6TReader.GetLine(fs, textOffset, 5000, false, false);

                ff6TRareItemDescriptions[i] = str;
            }

            fs.Close();
        }


        /// <summary>
        /// Resolves 279 pointers from 0x41000 against 0x420000, filling indices 0 to 278 of the
        /// 280-slot array.
        /// </summary>
        static void DumpFF6TEditionItemDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");
            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 279; i++)
            {
                int curPointer = 0x41000 + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                int textOffset = 0x420000 + pointer;
                fs.Seek(textOffset, SeekOrigin.Begin);

                string str = "";

                str = ff6TReader.GetLine(fs, textOffset, 5000, false, false);

                ff6TItemDescriptions[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Resolves 54 pointers from 0x26F690 against 0x18C9A0.
        /// </summary>
        static void DumpFF6TEditionMagicDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 54; i++)
            {
                int curPointer = 0x26F690 + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                curPointer = 0x18C9A0 + pointer;
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5000, false, false);

                ff6TMagicDescriptions[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// Eight pointers from 0xFFFAE resolved against 0xFFD00. The table begins right after the
        /// eight blitz pointers at 0xFFF9E.
        /// </summary>
        static void DumpFF6TEditionSwordTechDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 8; i++)
            {
                int curPointer = 0xFFFAE + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                curPointer = 0xFFD00 + pointer;
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5000, false, false);

                ff6TSwordtechDescriptions[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// Resolves 255 pointers from 0x400E00 against 0x401000. The table ends at 0x400FFE, just
        /// below the text base.
        /// </summary>
        static void DumpFF6TEditionRageDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 255; i++)
            {
                int curPointer = 0x400E00 + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                curPointer = 0x401000 + pointer;
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5000, false, false);

                ff6TRageDescriptions[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// Uses the same offsets as DumpFF6BattleDialogue but with the fixed
        /// "ff6t-battle-table.txt" table, not the battle table FindDifferences receives.
        /// </summary>
        static void DumpFF6TBattleDialogue(string romName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle("ff6t-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0x10FC00 + (i * 2);
                // Start of bank of 256 addresses
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6TReader.GetLine(fs, 0x100000 + pointer, 5000, false, false);
                ff6TBattleDialogue[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Uses the same table location and text bank as DumpFF6BattleText, with the fixed
        /// "ff6t-battle-table.txt" table.
        /// </summary>
        static void DumpFF6TBattleText(string romName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle("ff6t-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0xF3940 + (i * 2);
                // Start of bank of 256 addresses
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6TReader.GetLine(fs, 0x110000 + pointer, 5000, false, false);
                ff6TBattleText[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 280 nine-byte records from 0x185000, decoding eight bytes from one byte into each
        /// record and stripping every "[FF]" token.
        /// </summary>
        static void DumpFF6TItems(string romName)
        {
            FF6TableReader_Item ff6TReader = new FF6TableReader_Item("ff6t-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 280; i++)
            {
                int address = 0x185000 + (i * 9);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, address, 9);
                // The stored value comes from this read, which skips the first byte of the record.
                str = ff6TReader.GetLine(fs, address + 1, 8);
                str = str.Replace("[FF]", "");

                ff6TItems[i] = str;
            }
            fs.Close();
        }

        /// <summary>
        /// Same layout as DumpFF6EnemyText (pointers at 0xFE000, text at 0xF0000 + pointer),
        /// decoded with the caller's table.
        /// </summary>
        static void DumpFF6TEnemyText(string romName, string tableFileName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle(tableFileName);

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 256; i++)
            {
                int address = 0xFE000 + (i * 2);
                // Start of bank of 256 addresses
                fs.Seek(address, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                string str = "";
                str = ff6TReader.GetLine(fs, 0xF0000 + pointer, 5000, false, false);
                ff6TEnemyText[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 512 eight-byte names from 0xFC400, which span 0x1000 bytes and end at 0xFD400.
        /// </summary>
        static void DumpFF6TEnemies(string romName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle("ff6t-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 512; i++)
            {
                int address = 0xFC400 + (i * 8);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, address, 8, true, false);

                ff6TEnemies[i] = str;
            }

            fs.Close();
        }



        /// <summary>
        /// Eight pointers from 0xFFF9E resolved against 0xFFC00. The table's 16 bytes end at
        /// 0xFFFAE, where the swordtech pointers begin.
        /// </summary>
        static void DumpFF6TEditionBlitzDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 8; i++)
            {
                int curPointer = 0xFFF9E + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                curPointer = 0xFFC00 + pointer;
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5000, false, false);

                ff6TBlitzDescriptions[i] = str;

            }

            fs.Close();
        }

        /// <summary>
        /// 24 pointers from 0xFFF3E resolved against 0x2DFD90.
        /// </summary>
        static void DumpFF6TEditionBlueMagicDescriptions(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-script-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 24; i++)
            {
                int curPointer = 0xFFF3E + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                curPointer = 0x2DFD90 + pointer;
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5000, false, false);

                ff6TBlueMagicDescriptions[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 94 seven-byte records from 0x403B40.
        /// </summary>
        static void DumpFF6TEditionJobNames(string romName)
        {
            FF6TableReader_Battle ff6TReader = new FF6TableReader_Battle("ff6t-battle-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 94; i++)
            {
                int curPointer = 0x403B40 + (i * 7);
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 7, true, false);

                ff6TJobNames[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// 254 pointers from 0xE1000 resolved against 0xE0000, a base below the table. Each "[FF]"
        /// token is replaced with a space, not removed as in the item loaders.
        /// </summary>
        static void DumpFF6TEditionSongNames(string romName)
        {
            FF6TableReader_Script ff6TReader = new FF6TableReader_Script("ff6t-menu-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);
            for (int i = 0; i < 254; i++)
            {
                int curPointer = 0xE1000 + (i * 2);
                fs.Seek(curPointer, SeekOrigin.Begin);
                int pointer = fs.ReadByte() | (fs.ReadByte() << 8);
                curPointer = 0xE0000 + pointer;
                fs.Seek(curPointer, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, curPointer, 5000, false, false);
                str = str.Replace("[FF]", " ");

                ff6TSongNames[i] = str;
            }

            fs.Close();
        }

        /// <summary>
        /// Reads 32 seven-byte records from 0x02ADE1 with the item table, starting at the record's
        /// first byte rather than skipping one as the item-name loaders do.
        /// </summary>
        static void DumpFF6TEditionStatusEffects(string romName)
        {
            FF6TableReader_Item ff6TReader = new FF6TableReader_Item("ff6t-item-table.txt");

            Console.OutputEncoding = Encoding.UTF8;
            FileStream fs = new FileStream(romName, FileMode.Open, FileAccess.Read);

            for (int i = 0; i < 32; i++)
            {
                int address = 0x02ADE1 + (i * 7);
                fs.Seek(address, SeekOrigin.Begin);
                string str = "";
                str = ff6TReader.GetLine(fs, address, 7);

                ff6TStatusEffects[i] = str;
            }

            fs.Close();
        }

    }
}
