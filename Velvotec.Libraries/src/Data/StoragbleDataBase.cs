using System.IO;
using System.Reflection;
using File = Velvotec.Libraries.IO.File;

namespace Velvotec.Libraries.Data
{
    /// <summary>
    /// Base of a program's settings kept in a file beside its assembly. While that file is missing,
    /// the default settings file beside it (when there is one) is copied in its place.
    /// </summary>
    public abstract class StoragbleDataBase
    {
        private readonly Assembly _assembly;

        protected StoragbleDataBase(Assembly anAssembly)
        {
            if (anAssembly.IsNull()) { throw new System.ArgumentNullException("anAssembly"); }

            _assembly = anAssembly;
        }

        protected abstract string DefaultFileName { get; }

        protected abstract string FileName { get; }

        /// <summary>The settings file.</summary>
        protected File File
        {
            get
            {
                string directoryPath = Path.GetDirectoryName(_assembly.Location);
                File file = new File(Path.Combine(directoryPath, FileName));
                File defaultFile = new File(Path.Combine(directoryPath, DefaultFileName));
                if (!file.IsExists && defaultFile.IsExists) { System.IO.File.Copy(defaultFile.FullName, file.FullName); }
                return file;
            }
        }

        public abstract void Save();

        public abstract void Load();
    }
}
