/*
 * Fetches the text of asset entries with Unity's WWW and hands each successful body to a callback,
 * as a coroutine that yields frames while requests run. Download picks one of three strategies:
 * one request after another, all requests at once, or a single combined request whose response
 * packs every body. Failed requests are logged and their entries skipped, so the callback may run
 * for fewer entries than were passed in.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Pathfinding.Serialization.JsonFx;
using System.Collections.Generic;

public static class Downloader
{
    public enum Mode
    {
        Serial,
        Parallel,
        MultiRequest
    }

    public delegate void Callback(AssetEntry entry, string data);

    /// <summary>
    /// Returns null for a mode outside the three listed.
    /// </summary>
    public static IEnumerator Download(AssetEntry[] index, Callback callback, Mode mode = Mode.MultiRequest)
    {
        switch (mode)
        {
        case Mode.Serial:
            return DownloadSerial(index, callback);
        case Mode.Parallel:
            return DownloadParallel(index, callback);
        case Mode.MultiRequest:
            return DownloadMultiRequest(index, callback);
        }

        return null;
    }

    /// <summary>
    /// Starts from the first entry's full URI and appends only the last path segment of each later
    /// entry, so a/b/x with a/c/y gives a/b/x/y. Needs at least one entry.
    /// </summary>
    static string MultiRequestURI(AssetEntry[] index)
    {
        StringBuilder uri = new StringBuilder(index[0].URI);

        for (int i = 1; i < index.Length; ++i)
        {
            uri.Append('/');
            uri.Append(index[i].URI.Substring(index[i].URI.LastIndexOf('/')+1));
        }

        return uri.ToString();
    }

    /// <summary>
    /// The response is a run of blocks, each a four-byte length in the machine's byte order
    /// followed by that many UTF-8 bytes, matched to entries by position. For example, a length of
    /// 5 plus five bytes moves the offset from 0 to 9. Unpacking stops at the end of the buffer or
    /// after the last entry.
    /// </summary>
    static void UnpackMultiRequest(AssetEntry[] index, Callback callback, ArraySegment<byte> buffer)
    {
        for (int offset = 0, entryIndex = 0; offset < buffer.Count && entryIndex < index.Length; entryIndex++)
        {
            int size = BitConverter.ToInt32(buffer.Array, buffer.Offset + offset);
            string text = Encoding.UTF8.GetString(buffer.Array, buffer.Offset + offset + 4, size);
            callback(index[entryIndex], text);
            offset += 4 + size;
        }
    }

    static IEnumerator DownloadSerial(AssetEntry[] index, Callback callback)
    {
        for (int i = 0; i < index.Length; ++i)
        {
            using (WWW www = new WWW(index[i].URI))
            {
                while (!www.isDone) yield return null;

                if (string.IsNullOrEmpty(www.error))
                {
                    callback(index[i], www.text);
                }
                else
                {
                    Debug.LogErrorFormat("Asset download: {0}", www.error);
                }
            }
        }
    }

    /// <summary>
    /// Starts every request before polling, so callbacks arrive in completion order, not index
    /// order.
    /// </summary>
    static IEnumerator DownloadParallel(AssetEntry[] index, Callback callback)
    {
        if (index.Length > 0)
        {
            List<KeyValuePair<AssetEntry, WWW>> www = new List<KeyValuePair<AssetEntry, WWW>>(index.Length);

            for (int i = 0; i < index.Length; ++i)
            {
                www.Add(new KeyValuePair<AssetEntry, WWW>(index[i], new WWW(index[i].URI)));
            }

            while (www.Count > 0)
            {
                // Walks backwards so RemoveAt does not shift entries that have not been checked
                // yet.
                for (int i = www.Count - 1; i >= 0; --i)
                {
                    if (www[i].Value.isDone)
                    {
                        if (string.IsNullOrEmpty(www[i].Value.error))
                        {
                            callback(www[i].Key, www[i].Value.text);
                        }
                        else
                        {
                            Debug.LogErrorFormat("Asset download: {0}", www[i].Value.error);
                        }

                        www[i].Value.Dispose();
                        www.RemoveAt(i);
                    }
                }

                yield return null;
            }
        }
    }

    static IEnumerator DownloadMultiRequest(AssetEntry[] index, Callback callback)
    {
        // With zero or one entry there is nothing to combine, so it falls back to the serial path.
        if (index.Length > 1)
        {
            string uri = MultiRequestURI(index);

            using (WWW www = new WWW(uri))
            {
                while (!www.isDone) yield return null;

                // A single error here loses every entry in the batch.
                if (string.IsNullOrEmpty(www.error))
                {
                    UnpackMultiRequest(index, callback, new ArraySegment<byte>(www.bytes));
                }
                else
                {
                    Debug.LogErrorFormat("Asset download: {0}", www.error);
                }
            }
        }
        else
        {
            var en = DownloadSerial(index, callback);
            while (en.MoveNext())
                yield return en.Current;
        }
    }
}
