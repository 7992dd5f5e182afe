using System;
using System.Globalization;
using System.IO;
using SMRPGDumper;

// Usage: TABLE ROM OFFSET [TEXT]  (OFFSET in hex)
// Writes TEXT at OFFSET when it is given, then prints the line at OFFSET.
class Program {
    static void Main(string[] args) {
        TableReader table = new TableReader(args[0]);
        int offset = int.Parse(args[2], NumberStyles.HexNumber);
        using (FileStream rom = new FileStream(args[1], FileMode.Open)) {
            if (args.Length > 3)
                table.WriteLine(args[3], rom, offset);
            Console.WriteLine(table.GetLine(rom, ref table, offset));
        }
    }
}
