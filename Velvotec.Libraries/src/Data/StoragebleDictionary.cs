/*
 * Keeps object values under keys in memory and persists them to one file with BinaryFormatter
 * through BinarySerializeUtility. The constructor loads at once, Load replaces the contents with
 * the file's, and Save writes a plain copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Velvotec.Libraries.Runtimes.Serialization;

namespace Velvotec.Libraries.Data
{
    /// <summary>
    /// ファイルに保存できるディクショナリです。生成時にファイルがあれば、その内容を読み込みます。
    /// </summary>
    /// <typeparam name="TKey">ディクショナリ内のキーの型を指定します。</typeparam>
    public class StoragebleDictionary<TKey> : Dictionary<TKey, object>
    {
        private readonly FileInfo _fileInfo;

        /// <param name="aFileInfo">ディクショナリを格納するファイルです。</param>
        public StoragebleDictionary(FileInfo aFileInfo)
        {
            if (aFileInfo.IsNull()) { throw new ArgumentNullException("aFileInfo"); }

            _fileInfo = aFileInfo;
            // A new instance therefore already holds whatever the file held.
            Load();
        }

        /// <summary>ファイルの内容で置き換えます。ファイルが無ければ空になります。</summary>
        public void Load()
        {
            Clear();
            if (!System.IO.File.Exists(_fileInfo.FullName)) { return; }

            // The file must deserialize to a Dictionary<TKey, object>, which is what Save writes;
            // any other content fails this cast with InvalidCastException after Clear has already
            // emptied the dictionary.
            foreach (KeyValuePair<TKey, object> entry in (Dictionary<TKey, object>)BinarySerializeUtility.Desirialize(_fileInfo))
            {
                this[entry.Key] = entry.Value;
            }
        }

        /// <summary>全ての値をファイルに保存します。</summary>
        public void Save()
        {
            // A plain Dictionary copy is saved rather than this, so the file holds neither this
            // subclass nor its FileInfo, and Load's cast back succeeds.
            BinarySerializeUtility.Serialize(new Dictionary<TKey, object>(this), _fileInfo.FullName);
        }
    }
}
