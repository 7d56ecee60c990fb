// Stand-in for the Unity engine (UnityEngine): renderers, materials, shaders, textures, fonts and lights as plain holders (no rendering).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using UnityEngine.Rendering;

namespace UnityEngine;

public class Renderer : Component
{
    [NonSerialized] bool ownsMaterial;
    Material currentMaterial;

    public bool enabled { get; set; } = true;
    public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

    // Like Unity: reading material gives this renderer its own copy of the shared one.
    public Material material
    {
        get
        {
            if (!ownsMaterial)
            {
                // The copy keeps the shared material's name here, while Unity gives the renderer's
                // own copy a name ending in " (Instance)".
                currentMaterial = currentMaterial == null ? new Material(Shader.Find("Standard")) : new Material(currentMaterial);
                ownsMaterial = true;
            }
            return currentMaterial;
        }
        set { currentMaterial = value; ownsMaterial = true; }
    }
}

public class MeshRenderer : Renderer { }

public sealed class MeshFilter : Component { }

public class Material : Object
{
    public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }

    public Material(Material source)
    {
        shader = source.shader;
        name = source.name;
        color = source.color;
        mainTexture = source.mainTexture;
        mainTextureOffset = source.mainTextureOffset;
        mainTextureScale = source.mainTextureScale;
        renderQueue = source.renderQueue;
    }

    internal override Object CopyAsset() => new Material(this) { name = name + "(Clone)" };

    public Shader shader { get; set; }
    public Color color { get; set; } = Color.white;
    public Texture mainTexture { get; set; }
    public Vector2 mainTextureOffset { get; set; }
    public Vector2 mainTextureScale { get; set; } = Vector2.one;
    public int renderQueue { get; set; } = 2000;
}

public sealed class Shader : Object
{
    static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();

    Shader(string name) { this.name = name; }

    // Every shader name is known: the stand-in draws nothing.
    public static Shader Find(string name)
    {
        if (name == null) return null;
        // Any name gets a shader here, made on the first call and reused for later calls with that
        // name, while Unity's Shader.Find returns null for a shader it cannot find.
        if (!known.TryGetValue(name, out var s)) known[name] = s = new Shader(name);
        return s;
    }
}

public class Texture : Object
{
    public virtual int width { get; set; }
    public virtual int height { get; set; }
}

public sealed class Texture2D : Texture
{
    public Texture2D(int width, int height) { this.width = width; this.height = height; }

    // Reads the size from a PNG header; the pixels are not decoded.
    public bool LoadImage(byte[] data)
    {
        // Only PNG data is accepted here, so JPEG data returns false and leaves the old size,
        // while Unity's LoadImage decodes both PNG and JPG and replaces the pixels.
        if (!Png.TryReadSize(data, out int w, out int h)) return false;
        width = w;
        height = h;
        return true;
    }
}

public sealed class Font : Object { }

public sealed class Light : Behaviour { }

// Minimal PNG: reading the size from the header, and writing a blank (black) RGB image.
internal static class Png
{
    static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
    static uint[] crcTable;

    internal static bool TryReadSize(byte[] data, out int width, out int height)
    {
        width = height = 0;
        if (data == null || data.Length < 24) return false;
        for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;
        if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R') return false;
        width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
        height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
        return width > 0 && height > 0;
    }

    internal static byte[] Blank(int width, int height)
    {
        var raw = new MemoryStream();
        using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
        {
            var row = new byte[1 + width * 3];
            for (int y = 0; y < height; y++) z.Write(row, 0, row.Length);
        }
        var png = new MemoryStream();
        png.Write(Signature, 0, 8);
        var header = new byte[13];
        WriteBigEndian(header, 0, width);
        WriteBigEndian(header, 4, height);
        header[8] = 8; // bit depth
        header[9] = 2; // RGB
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", raw.ToArray());
        Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var buf = new byte[12 + data.Length];
        WriteBigEndian(buf, 0, data.Length);
        for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
        Array.Copy(data, 0, buf, 8, data.Length);
        WriteBigEndian(buf, 8 + data.Length, (int)Crc(buf, 4, 4 + data.Length));
        s.Write(buf, 0, buf.Length);
    }

    static void WriteBigEndian(byte[] b, int at, int v)
    {
        b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    static uint Crc(byte[] b, int start, int count)
    {
        if (crcTable == null)
        {
            crcTable = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                crcTable[n] = c;
            }
        }
        uint crc = 0xFFFFFFFFu;
        for (int i = start; i < start + count; i++) crc = crcTable[(crc ^ b[i]) & 0xFF] ^ (crc >> 8);
        return crc ^ 0xFFFFFFFFu;
    }
}
