// Stand-in for the Unity engine (UnityEngine): Resources (files in a folder), TextAsset, and WWW for local files only (no network).
using System;
using System.IO;
using System.Text;

namespace UnityEngine;

public class TextAsset : Object
{
    readonly byte[] data;

    internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }

    public string text => Resources.Decode(data);
    public override string ToString() => text;
}

public static class Resources
{
    internal static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
    static readonly string[] TextExtensions = { ".xml", ".txt", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
    static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

    // A text asset (for TextAsset or Object) or a texture (for Texture/Texture2D) named path plus one of the usual extensions.
    public static Object Load(string path, Type systemTypeInstance)
    {
        if (string.IsNullOrEmpty(path)) return null;
        var type = systemTypeInstance ?? typeof(Object);
        var name = Path.GetFileName(path);
        if (type.IsAssignableFrom(typeof(TextAsset)))
        {
            var file = FindFile(path, TextExtensions);
            if (file != null) return new TextAsset(name, File.ReadAllBytes(file));
        }
        if (type.IsAssignableFrom(typeof(Texture2D)))
        {
            var file = FindFile(path, ImageExtensions);
            if (file != null)
            {
                var texture = new Texture2D(2, 2) { name = name };
                // A JPEG file fails LoadImage in this stub and leaves the texture 2 by 2, while
                // Unity loads the image at its real size.
                texture.LoadImage(File.ReadAllBytes(file));
                return texture;
            }
        }
        return null;
    }

    static string FindFile(string path, string[] extensions)
    {
        var basePath = Path.Combine(folder, path.Replace('\\', '/'));
        foreach (var ext in extensions)
            if (File.Exists(basePath + ext)) return basePath + ext;
        return null;
    }

    internal static string Decode(byte[] data)
    {
        if (data == null) return "";
        int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
        return Encoding.UTF8.GetString(data, skip, data.Length - skip);
    }
}

// Reads file:// URLs and plain paths at once; http(s) answers an error at once and sends nothing.
public sealed class WWW : IDisposable
{
    public const string NoNetworkError = "Could not resolve host: no network in the stand-in";
    readonly byte[] data;

    public WWW(string url)
    {
        if (url == null) { error = "URL is null"; return; }
        if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            error = NoNetworkError;
            return;
        }
        var path = url;
        if (path.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
        {
            path = Uri.UnescapeDataString(path.Substring(7));
            if (path.Length > 2 && path[0] == '/' && path[2] == ':') path = path.Substring(1); // file:///C:/...
        }
        try { data = File.ReadAllBytes(path); }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
        {
            error = $"Couldn't open file {path}";
        }
    }

    public string error { get; }
    public bool isDone => true;
    public string text => Resources.Decode(data);

    public Texture2D texture
    {
        get
        {
            var t = new Texture2D(8, 8);
            if (data != null) t.LoadImage(data);
            return t;
        }
    }

    public void Dispose() { }
}
