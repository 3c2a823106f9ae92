/*
 * Keeps a local cache of data files, each named by the SHA-1 of its contents, plus a JSON index on
 * disk that maps asset ids to those hashes. The constructor loads the index and drops entries
 * whose file is missing or whose contents no longer hash to their name. GetData reads an asset
 * through that index. UpdateAndDownloadAll brings the cache in line with a new list of entries: it
 * deletes unlisted files, downloads missing or corrupted ones through Downloader, and rewrites the
 * index.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;

public class Assets
{
    private string m_pathBase;
    private Dictionary<string, string> m_index = new Dictionary<string, string>();

    /// <summary>
    /// The path defaults to the persistent data path. Any exception from reading, parsing or
    /// validating the index is swallowed.
    /// </summary>
    public Assets(string pathBase = null)
    {
        m_pathBase = pathBase ?? Application.persistentDataPath;

        FileInfo fi = new FileInfo(Index);
        if (fi != null && fi.Exists)
        {
            string json = File.ReadAllText(Index);
            try
            {
                m_index = new JsonReader(json).Deserialize(typeof(Dictionary<string,string>)) as Dictionary<string,string>;
                ValidateIndex();
            }
            catch (Exception)
            {
            }
        }
    }

    private string Index
    {
        get { return Path("assets_index.json"); }
    }

    private string Path(string filename)
    {
        return m_pathBase + "/" + filename;
    }

    /// <summary>
    /// Cached files take priority over Resources, and Resources is tried only when useFallback is
    /// set. If neither source has the id, the failure is logged and null is returned.
    /// </summary>
    public string GetData(string id, bool useFallback = false)
    {
        if (m_index.ContainsKey(id))
        {
            return File.ReadAllText(Path(m_index[id]));
        }

        if (useFallback)
        {
            TextAsset asset = Resources.Load<TextAsset>(id);
            if (asset != null)
            {
                return asset.text;
            }
        }

        Debug.LogError("Failed to load file: " + id);
        return null;
    }

    public Dictionary<string, string> GetIndex()
    {
        return m_index;
    }

    /// <summary>
    /// Keeps only entries whose file exists and whose contents hash to the name stored as the
    /// value.
    /// </summary>
    private void ValidateIndex()
    {
        m_index = m_index.Where(pair => IsValidFile(Path(pair.Value), pair.Value))
                         .ToDictionary(pair => pair.Key, pair => pair.Value);
    }

    /// <summary>
    /// Formats the SHA-1 as lowercase two-digit hex, 40 characters in all, and compares that
    /// exactly with hash, so a hash written in uppercase never matches.
    /// </summary>
    private bool IsValidFile(string path, string hash)
    {
        FileInfo fi = new FileInfo(path);
        if (fi == null || !fi.Exists)
        {
            return false;
        }

        SHA1Managed sha = new SHA1Managed();
        byte[] checksum = sha.ComputeHash(File.ReadAllBytes(path));
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < checksum.Length; ++i)
        {
            sb.AppendFormat("{0:x2}", checksum[i]);
        }
        return hash == sb.ToString();
    }

    private bool ContainsHash(AssetEntry[] index, string hash)
    {
        for (int i = 0; i < index.Length; ++i)
        {
            if (index[i].Hash == hash)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs as a coroutine. The old index is used only to decide which files to delete, and it is
    /// replaced at the end.
    /// </summary>
    public IEnumerator UpdateAndDownloadAll(AssetEntry[] index, AssetCallback callback)
    {
        // remove old files
        foreach (var file in m_index)
        {
            // Deletes cached files whose hash is absent from the new list; m_index itself stays
            // unchanged until the rebuild below.
            if (!ContainsHash(index, file.Value))
            {
                FileInfo fi = new FileInfo(Path(file.Value));
                if (fi != null && fi.Exists)
                {
                    fi.Delete();
                }
            }
        }

        // which files do we need?
        AssetEntry[] needed = index.Where(entry => !IsValidFile(Path(entry.Hash), entry.Hash)).ToArray();

        // download missing files, overwrite corrupted ones and inform bootstrap
        var download = Downloader.Download(needed, (entry, data) => {
            // The callback receives the data before it is written to disk.
            callback(entry.Name, data);
            Save(data, Path(entry.Hash));
        });

        // Drives the download by hand and yields one frame per step; values yielded by the
        // download are not passed on.
        while (download.MoveNext())
            yield return null;

        // The index is rebuilt from the full list; an entry that needed a download stays only once its
        // file is present and valid.
        m_index.Clear();

        for (int i = 0; i < index.Length; ++i)
        {
            if (!needed.Contains(index[i]) || IsValidFile(Path(index[i].Hash), index[i].Hash))
            {
                m_index[index[i].Name] = index[i].Hash;
            }
        }

        // save overall index
        Save(JsonWriter.SerializeDictionaryStrict(m_index), Index);

        Debug.Log("asset download done");
    }

    /// <summary>
    /// Overwrites any existing file at path.
    /// </summary>
    private void Save(string data, string path)
    {
        using (StreamWriter file = new StreamWriter(path))
        {
            file.Write(data);
        }
    }

    public delegate void AssetCallback(string name, string data);
}
