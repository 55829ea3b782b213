// Stand-in for Windows' xcopy.exe: copies files and directory trees with the switches /E, /Y and /I.
namespace XCopy
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// xcopy source [destination] [/E] [/Y] [/I]: copies the files that source names (a folder, a file or
    /// a wildcard pattern) into destination. Exit codes as xcopy's: 0 copied, 1 no file found, 4 bad command line.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var paths = new List<string>();
            bool subdirectories = false, overwrite = false, assumeDirectory = false;

            foreach (var arg in args)
            {
                switch (arg.ToUpperInvariant())
                {
                    case "/E": subdirectories = true; break;
                    case "/Y": overwrite = true; break;
                    case "/I": assumeDirectory = true; break;
                    default:
                        if (arg.StartsWith("/", StringComparison.Ordinal) && arg.Length == 2)
                        {
                            Console.WriteLine("Invalid switch - " + arg);
                            return 4;
                        }

                        paths.Add(arg);
                        break;
                }
            }

            if (paths.Count < 1 || paths.Count > 2)
            {
                Console.WriteLine(paths.Count < 1 ? "Invalid number of parameters" : "Too many parameters - " + paths[2]);
                return 4;
            }

            string source = paths[0];
            string destination = paths.Count > 1 ? paths[1] : Directory.GetCurrentDirectory();
            string folder = source, pattern = "*";

            if (!Directory.Exists(source))
            {
                folder = Path.GetDirectoryName(source);
                pattern = Path.GetFileName(source);
                if (string.IsNullOrEmpty(folder))
                {
                    folder = ".";
                }

                if (!Directory.Exists(folder))
                {
                    Console.WriteLine("File not found - " + pattern);
                    return 4;
                }
            }

            if (!Directory.Exists(destination) && !assumeDirectory)
            {
                Console.Write("Does " + destination + " specify a file name or directory name on the target (F = file, D = directory)? ");
                string answer = Console.ReadLine();
                if (answer == null || !answer.Trim().StartsWith("D", StringComparison.OrdinalIgnoreCase))
                {
                    // The destination names the target file: every file found is copied onto it.
                    int copied = 0;
                    foreach (var file in Directory.GetFiles(folder, pattern))
                    {
                        copied += CopyFile(file, destination, overwrite || copied > 0) ? 1 : 0;
                    }

                    return copied == 0 ? NoFiles() : Report(copied);
                }
            }

            int count = CopyFolder(folder, pattern, destination, subdirectories, overwrite);
            return count == 0 && !subdirectories ? NoFiles() : Report(count);
        }

        private static int CopyFolder(string folder, string pattern, string destination, bool subdirectories, bool overwrite)
        {
            Directory.CreateDirectory(destination);
            int count = 0;

            foreach (var file in Directory.GetFiles(folder, pattern))
            {
                if (CopyFile(file, Path.Combine(destination, Path.GetFileName(file)), overwrite))
                {
                    count++;
                }
            }

            if (subdirectories)
            {
                foreach (var sub in Directory.GetDirectories(folder))
                {
                    count += CopyFolder(sub, pattern, Path.Combine(destination, Path.GetFileName(sub)), true, overwrite);
                }
            }

            return count;
        }

        private static bool CopyFile(string source, string target, bool overwrite)
        {
            if (File.Exists(target) && !overwrite)
            {
                Console.Write("Overwrite " + target + " (Yes/No)? ");
                string answer = Console.ReadLine();
                if (answer == null || !answer.Trim().StartsWith("Y", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            Console.WriteLine(source);
            File.Copy(source, target, true);
            return true;
        }

        private static int NoFiles()
        {
            Console.WriteLine("File not found");
            return 1;
        }

        private static int Report(int count)
        {
            Console.WriteLine(count + " File(s) copied");
            return 0;
        }
    }
}
