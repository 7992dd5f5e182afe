using System;
using System.IO;
using System.Reflection;

// The programs' Main use the working folder and Console, which belong to the whole process.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class TestFiles
    {
        public static string NewFolder()
        {
            // A random name keeps each test's files apart from other runs.
            string folder = Path.Combine(Path.GetTempPath(), "romtext-" + Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        // A folder holding the tables that ship with a program (copied to ff6/ or sd1/ by Tests.csproj).
        public static string FolderWithTables(string part)
        {
            string folder = NewFolder();
            foreach (string table in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, part)))
                File.Copy(table, Path.Combine(folder, Path.GetFileName(table)));
            return folder;
        }

        public static string Table(params string[] lines)
        {
            string path = Path.Combine(NewFolder(), "table.txt");
            File.WriteAllLines(path, lines);
            return path;
        }

        public static FileStream Rom(params byte[] bytes)
        {
            string path = Path.Combine(NewFolder(), "rom.bin");
            File.WriteAllBytes(path, bytes);
            return new FileStream(path, FileMode.Open);
        }

        // Runs a program's Main in folder; returns what it printed and what it threw.
        public static string RunMain(Assembly program, string folder, out Exception error)
        {
            // Main takes a string array, passed here as its single argument.
            return Run(program.EntryPoint, new object[] { new string[0] }, folder, out error);
        }

        // Runs a static method of a program in folder, as RunMain does.
        public static string Run(MethodInfo method, object[] args, string folder, out Exception error)
        {
            // The working folder and Console.Out are process-wide, so both are restored in finally
            // even when the method throws.
            string oldFolder = Directory.GetCurrentDirectory();
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            error = null;
            Directory.SetCurrentDirectory(folder);
            Console.SetOut(output);
            try
            {
                method.Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                // Invoke wraps what the method throws, so the inner exception is returned for
                // tests to check. Any other failure of Invoke still propagates.
                error = e.InnerException;
            }
            finally
            {
                Console.SetOut(oldOut);
                Directory.SetCurrentDirectory(oldFolder);
            }
            // Returned even after a throw, so tests can check what was printed before it.
            return output.ToString();
        }
    }
}
