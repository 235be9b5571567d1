// Replacement for XNA 3.1's Microsoft.Xna.Framework.Storage: a StorageDevice is a folder under the
// user's local application data, a StorageContainer one named folder in it, and TitleLocation the
// game's own folder.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static string Root = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "WindowsGame1");

        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(Root, titleName)).FullName);
        }
    }

    public class StorageContainer : IDisposable
    {
        public static string TitleLocation { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public string Path { get; private set; }

        internal StorageContainer(string path) { Path = path; }

        public void Dispose() { }
    }
}
