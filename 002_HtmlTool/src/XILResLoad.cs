/*
 * Implements IResLoad.GetStream. It reads a file under the persistent-data root into a
 * MemoryStream. If the file is absent, it fetches the same relative path from streaming assets and
 * returns the bytes the handler captured.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using wxb;

public class XILResLoad : IResLoad
{
    public XILResLoad()
    {
        RootPath = UrlUtil.LOCAL_PATH_GEN;
    }

    private string RootPath { get; set; }

    async Task<Stream> IResLoad.GetStream(string path)
    {
        string url = RootPath + path;
        if (File.Exists(url) == false)
        {
            var download = new DownLoadHandler();
            url = UrlUtil.LOCAL_URL + path;
            download.stream = null;
            // The result stays null if DownOver has not run when the await completes.
            await BundleUpdate.DownDataFile(url, download.DownOver);
            return download.stream;
        }
        try
        {
            return new MemoryStream(File.ReadAllBytes(url));
        }
        catch (Exception e)
        {
            // A failed read is logged and returns null.
            L.LogException(e);
        }
        return null;
    }

    class DownLoadHandler
    {
        public Stream stream;
        public void DownOver(byte[] data)
        {
            stream = new MemoryStream(data);
        }
    }
}
