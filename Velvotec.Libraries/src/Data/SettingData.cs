using Velvotec.Libraries.IO;

namespace Velvotec.Libraries.Data
{
    /// <summary>
    /// Settings of a program kept in "setting.dat" in the given directory (the program's own).
    /// Derived classes read and write their values through Dictionary.
    /// </summary>
    public class SettingData
    {
        private readonly StoragebleDictionary<string> _dictionary;

        public SettingData(Directory aCurrentDirectory)
        {
            if (aCurrentDirectory.IsNull()) { throw new System.ArgumentNullException("aCurrentDirectory"); }

            _dictionary = new StoragebleDictionary<string>(new System.IO.FileInfo(System.IO.Path.Combine(aCurrentDirectory.FullName, "setting.dat")));
        }

        protected StoragebleDictionary<string> Dictionary
        {
            get { return _dictionary; }
        }

        public void Load()
        {
            Dictionary.Load();
        }

        public void Save()
        {
            Dictionary.Save();
        }

        /// <summary>Drops every value, so each setting falls back to its default.</summary>
        public void Reset()
        {
            Dictionary.Clear();
        }
    }
}
