/*
 * Keeps a per-user cache of downloaded server items in isolated storage so previews need not fetch
 * an unchanged version again. Each cached item is a file named by an integer id plus ".cache", and
 * two dictionaries map id to entry and server path to id. A single shared instance loads the index
 * file cache.dat on first access. Add and Remove change only the in-memory maps and the item
 * files, so Save must run for the index to keep them; Clear saves by itself. An entry counts as
 * current while its stored date equals the item's check-in date.
 */
namespace TeamEXPRO
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Drawing;

    public sealed class PreviewServerCacheManager
    {
        /// <summary>
        /// Next id to hand out; it names the next cache file and is saved to and restored from
        /// cache.dat. It only grows, so removed ids are not handed out again.
        /// </summary>
        public int _id;
        /// <summary>
        /// Entries keyed by id; holds the same entries as the lookup table below, which maps the
        /// other way.
        /// </summary>
        private readonly Dictionary<int, CacheItem> _cachedItems;
        /// <summary>
        /// Server path to id; each path here has an entry in _cachedItems under that id.
        /// </summary>
        private readonly Dictionary<string, int> _cachedItemsLookupTable;
        private static PreviewServerCacheManager _instance;
        private const string CacheInformationFileName = "cache.dat";

        /// <summary>
        /// Set to true in the constructor; Load and Save do nothing while it is false.
        /// </summary>
        public bool Enabled { get; private set; }

        /// <summary>
        /// Drops the entry from both maps and deletes its file; an unknown path changes nothing.
        /// The index file is not rewritten here.
        /// </summary>
        public void Remove(string itemServerPath)
        {
            if(!Exists(itemServerPath))
            {
                return;
            }

            int id = _cachedItemsLookupTable[itemServerPath];

            _cachedItems.Remove(id);
            _cachedItemsLookupTable.Remove(itemServerPath);
            
            // A failure to delete the file is swallowed, so the entry leaves the maps even if its
            // file stays.
            try
            {
                using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    store.DeleteFile(string.Format("{0}.cache", id));
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Bytes used by the assembly's isolated store, which holds cache.dat as well as the item
        /// files.
        /// </summary>
        public long Size
        {
            get
            {
                using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    return store.UsedSize;
                }
            }
        }

        /// <summary>
        /// Quota of the same store, the upper bound for Size.
        /// </summary>
        public long TotalSize
        {
            get
            {
                using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
                {
                    return store.Quota;
                }
            }
        }

        public void Clear()
        {
            // Takes the first key on each pass and breaks out before the enumerator moves on,
            // because Remove changes the dictionary being enumerated. The loop ends when the table
            // is empty, then the empty index is saved.
            while (_cachedItemsLookupTable.Count > 0)
            {
                foreach (var kvp in _cachedItemsLookupTable)
                {
                    Remove(kvp.Key);
                    break;
                }
            }

            Save();
        }

        /// <summary>
        /// Returns the cached file's contents as text, or String.Empty when the path is not cached.
        /// </summary>
        public string GetText(string itemServerPath){
            if(_cachedItems == null)
            {
                return null;
            }

            if(Exists(itemServerPath))
            {
                var id = _cachedItemsLookupTable[itemServerPath];
                string filePath = String.Format("{0}.cache", id);

                var store = IsolatedStorageFile.GetUserStoreForAssembly();
                using (var stream = store.OpenFile(filePath, FileMode.Open, FileAccess.Read))
                {
                    StreamReader textReader = new StreamReader(stream);
                    string text = textReader.ReadToEnd();

                    stream.Close();
                    store.Close();

                    return text;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Returns null when the path is not cached, unlike GetText, which returns String.Empty.
        /// </summary>
        public Image GetImage(string itemServerPath)
        {
            if (_cachedItems == null)
            {
                return null;
            }

            if (Exists(itemServerPath))
            {
                var id = _cachedItemsLookupTable[itemServerPath];
                string filePath = String.Format("{0}.cache", id);

                var store = IsolatedStorageFile.GetUserStoreForAssembly();
                using (var stream = store.OpenFile(filePath, FileMode.Open, FileAccess.Read))
                {
                    // The image reads its stream for as long as it lives, so it gets a copy in
                    // memory rather than the store file closed below.
                    var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    Image returnImage = Image.FromStream(memoryStream);

                    stream.Close();
                    store.Close();

                    return returnImage;
                }
            }

            return null;
        }

        /// <summary>
        /// Null or empty paths count as not cached, so the lookup table is never queried with a
        /// null key.
        /// </summary>
        public bool Exists(string itemServerPath)
        {
            if (String.IsNullOrEmpty(itemServerPath))
            {
                return false;
            }

            return _cachedItemsLookupTable.ContainsKey(itemServerPath);
        }

        /// <summary>
        /// Returns the item's contents as a string or an Image, depending on cacheType. With None,
        /// a current existing entry comes back as an image, while a freshly downloaded one is
        /// recorded but null is returned.
        /// </summary>
        public object Add(SourceControlItem item, CacheType cacheType)
        {
            if (_cachedItems == null)
            {
                return null;
            }

            if (Exists(item.FullServerPath))
            {
                var existingId = _cachedItemsLookupTable[item.FullServerPath];
                var existingCacheItem = _cachedItems[existingId];

                // if this cache entry is valid and not being overwritten then just return the old one
                if (existingCacheItem.ModifiedDate == item.CheckInDate) 
                {
                    if (cacheType == CacheType.Text)
                    {
                        return this.GetText(item.FullServerPath);
                    }

                    return this.GetImage(item.FullServerPath);
                }

                // The stale entry leaves both maps and its file is deleted; the fresh copy below
                // gets a new id.
                Remove(item.FullServerPath);
            }

            // download the item from the server
            var fullFilePath = string.Format("{0}.cache", _id);

            // Example: with _id at 7 the download target is 7.cache; on success the entry gets id
            // 7 and _id becomes 8.
            item.GetLatest(false, fullFilePath, true);
            
            // look for the file 
            var store = IsolatedStorageFile.GetUserStoreForAssembly();

            // Only if the isolated store then holds a file by that name is the entry recorded and
            // _id advanced; otherwise nothing is added and null is returned.
            if (store.FileExists(fullFilePath))
            {
                // The stored date is the item's check-in date, which a later Add compares.
                var modifiedDate = item.CheckInDate;
                var cacheItem = new CacheItem(_id, item.FullServerPath, modifiedDate);

                _cachedItems.Add(_id, cacheItem);
                _cachedItemsLookupTable.Add(item.FullServerPath, _id);

                _id++;

                store.Close();

                if(cacheType == CacheType.Image)
                {
                    return GetImage(item.FullServerPath);
                }
                else if(cacheType == CacheType.Text)
                {
                    return GetText(item.FullServerPath);
                }
            }

            store.Close();
            return null;
        }

        /// <summary>
        /// Created on first access; the private constructor runs Load, so the index is read once
        /// per instance.
        /// </summary>
        public static PreviewServerCacheManager Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new PreviewServerCacheManager();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Enabled is set before Load because Load returns early while it is false.
        /// </summary>
        private PreviewServerCacheManager()
        {
            this.Enabled = true;

            _cachedItems = new Dictionary<int, CacheItem>();
            _cachedItemsLookupTable = new Dictionary<string, int>();

            Load();
        }

        /// <summary>
        /// Index layout: a version number that is read and ignored, the next id, a record count,
        /// then that many records in CacheItem.Write format. The maps are cleared first, so a
        /// missing index leaves an empty cache. A repeated id or path in the file makes
        /// Dictionary.Add throw, and the finally block still closes the reader, stream and store.
        /// </summary>
        private void Load()
        {
            if(!Enabled)
            {
                return;
            }

            _cachedItems.Clear();
            _cachedItemsLookupTable.Clear();

            var store = IsolatedStorageFile.GetUserStoreForAssembly();
            if (!store.FileExists(CacheInformationFileName))
            {
                store.Close();
                return;
            }

            var stream = store.OpenFile(CacheInformationFileName, FileMode.Open, FileAccess.Read);
            var reader = new BinaryReader(stream);

            try
            {
                reader.ReadInt32(); // version

                _id = reader.ReadInt32();
                var recordCount = reader.ReadInt32();

                for (var i = 0; i < recordCount; i++)
                {
                    // Placeholder values; Read overwrites all three fields.
                    var cacheItem = new CacheItem(0, "", DateTimeOffset.MinValue);
                    cacheItem.Read(reader);

                    _cachedItems.Add(cacheItem.Id, cacheItem);
                    _cachedItemsLookupTable.Add(cacheItem.ServerPath, cacheItem.Id);
                }
            }
            finally
            {
                reader.Close();
                stream.Close();
                store.Close();
            }
        }

        /// <summary>
        /// Overwrites cache.dat with the current maps, writing version 1, which Load skips, and
        /// _id, so the next id survives a restart.
        /// </summary>
        public void Save()
        {
            if (!Enabled)
            {
                return;
            }

            var store = IsolatedStorageFile.GetUserStoreForAssembly();
            var stream = store.CreateFile(CacheInformationFileName);
            var writer = new BinaryWriter(stream);
           
            writer.Write(1); // version
            writer.Write(_id);

            // The count comes from _cachedItems, which holds one record per lookup-table path, so
            // Load can add each record to both maps.
            writer.Write(_cachedItems.Count);

            foreach (var kvp in _cachedItems)
            {
                kvp.Value.Write(writer);
            }

            writer.Close();
            stream.Close();
            store.Close();
        }

        /// <summary>
        /// One index record: the id naming its file, the server path, and the check-in date used to
        /// spot stale entries.
        /// </summary>
        internal class CacheItem
        {
            public int Id;
            public string ServerPath;
            public DateTimeOffset ModifiedDate;

            public CacheItem(int id, string serverPath, DateTimeOffset modifiedDate)
            {
                this.Id = id;
                this.ServerPath = serverPath;
                this.ModifiedDate = modifiedDate;
            }

            public void Read(BinaryReader br)
            {
                // Reads fields in the order Write emits them: id, path, then the date as a
                // round-trip string.
                Id = br.ReadInt32();
                ServerPath = br.ReadString();
                this.ModifiedDate = DateTimeOffset.Parse(br.ReadString(), CultureInfo.InvariantCulture);
            }

            public void Write(BinaryWriter bw)
            {
                bw.Write(this.Id);
                bw.Write(this.ServerPath);
                // The round-trip "o" format under the invariant culture lets Read's Parse restore
                // the date with its offset.
                bw.Write(this.ModifiedDate.ToString("o", CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Selects what Add returns: Image gives an Image, Text gives a string; Add has no separate
        /// branch for None.
        /// </summary>
        public enum CacheType{
            None = 0,
            Image = 1,
            Text = 2
        }
    }
}
