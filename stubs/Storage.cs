// Stand-in for XNA's Microsoft.Xna.Framework.Storage (the console's storage device), which neither
// MonoGame nor any package serves. The one device is a folder under the user's data folder
// (Environment.SpecialFolder.LocalApplicationData, which follows XDG_DATA_HOME on Linux).
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public static event EventHandler<EventArgs> DeviceChanged;

        readonly string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PieCollect");

        public bool IsConnected
        {
            get { return Directory.Exists(root); }
        }

        public StorageDevice()
        {
            Directory.CreateDirectory(root);
        }

        public StorageContainer OpenContainer(string titleName)
        {
            return new StorageContainer(Path.Combine(root, titleName));
        }
    }

    public class StorageContainer : IDisposable
    {
        public string Path { get; private set; }

        internal StorageContainer(string path)
        {
            Path = path;
            Directory.CreateDirectory(path);
        }

        public void Dispose()
        {
        }
    }
}
