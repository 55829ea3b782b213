// Stand-in for Windows' xcopy.exe: copies files and directory trees with the switches /E, /Y and /I.
namespace XCopy
{
    using System.IO;

    /// <summary>
    /// xcopy "folder\*" destination /E /Y /I: copies the files and subfolders of folder into destination,
    /// overwriting, creating destination as a folder.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            CopyFolder(Path.GetDirectoryName(args[0]), args[1]);
        }

        private static void CopyFolder(string folder, string destination)
        {
            Directory.CreateDirectory(destination);

            foreach (var file in Directory.GetFiles(folder))
            {
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), true);
            }

            foreach (var sub in Directory.GetDirectories(folder))
            {
                CopyFolder(sub, Path.Combine(destination, Path.GetFileName(sub)));
            }
        }
    }
}
