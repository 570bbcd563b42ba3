// Packs the skin folder Skin/meSkinTI (SkinFileSystemReflector's form: sections as folders; .txt texts, .clr colours
// "#AARRGGBB", .png images, .gen files) into the skin archive Assets/meSkinTI.fat + .data with the core's BiomeArchive:
// each value under a new Guid (colours as SkinManager stores them: the ARGB int's bytes), then the Skin description
// under "SKIN" (the XML SkinManager.Save writes), then compacted and sorted, ready for mobile.
// From the repository root, after building the core:
//   csharp -r:007_NorreRex/bin/Debug/NorreRex.dll 017_DalviTor/Skin/pack-skin.csx
using System.IO;
using System.Text;
using System.Xml;
using NorreRex.LocalStorage.LocalStorage;

public static class SkinPacker
{
    const string SKIN_NAMESPACE = "http://vendor.example/";
    static BiomeArchive archive;

    public static void Pack(string source, string fat, string data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(fat));
        File.Delete(fat);
        File.Delete(data);
        archive = BiomeArchive.CreateArchive(fat, data);
        var text = new MemoryStream();
        using (var xml = XmlWriter.Create(text, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
        {
            xml.WriteStartElement("Skin", SKIN_NAMESPACE);
            xml.WriteElementString("Name", "meSkinTI");
            xml.WriteStartElement("Sections");
            foreach (string dir in Directory.GetDirectories(source).OrderBy(d => d, StringComparer.Ordinal)) Section(xml, dir);
            xml.WriteEndElement();
            xml.WriteEndElement();
        }
        archive.PersistFile(text.ToArray(), "SKIN", (ushort)BiomeArchive.FileType.GenericFile, true);
        archive.Defragment();
        archive.SortInMemory();
        archive.Dispose();
        Console.WriteLine("{0}: {1} bytes, {2}: {3} bytes", fat, new FileInfo(fat).Length, data, new FileInfo(data).Length);
    }

    static void Section(XmlWriter xml, string dir)
    {
        xml.WriteStartElement("SkinSection");
        xml.WriteElementString("Name", Path.GetFileNameWithoutExtension(dir));
        xml.WriteStartElement("Components");
        foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)) Component(xml, file);
        xml.WriteEndElement();
        xml.WriteStartElement("Sections");
        foreach (string sub in Directory.GetDirectories(dir).OrderBy(d => d, StringComparer.Ordinal)) Section(xml, sub);
        xml.WriteEndElement();
        xml.WriteEndElement();
    }

    static void Component(XmlWriter xml, string file)
    {
        string ext = Path.GetExtension(file);
        string kind;
        byte[] value;
        BiomeArchive.FileType type;
        if (ext == ".png") { kind = "Image"; value = File.ReadAllBytes(file); type = BiomeArchive.FileType.Bitmap; }
        else if (ext == ".clr") { kind = "Color"; value = BitConverter.GetBytes(unchecked((int)Convert.ToUInt32(File.ReadAllText(file).Substring(1), 16))); type = BiomeArchive.FileType.ColorBytes; }
        else if (ext == ".txt") { kind = "Text"; value = Encoding.UTF8.GetBytes(File.ReadAllText(file)); type = BiomeArchive.FileType.String; }
        else if (ext == ".gen") { kind = "GenericFile"; value = File.ReadAllBytes(file); type = BiomeArchive.FileType.GenericFile; }
        else return;
        string store = Guid.NewGuid().ToString();
        archive.PersistFile(value, store, (ushort)type, true);
        xml.WriteStartElement("SkinComponent");
        xml.WriteElementString("Name", Path.GetFileNameWithoutExtension(file));
        xml.WriteElementString("StoreValueName", store);
        xml.WriteElementString("Kind", kind);
        xml.WriteElementString("Set", "true");
        xml.WriteEndElement();
    }
}

SkinPacker.Pack("017_DalviTor/Skin/meSkinTI", "017_DalviTor/Assets/meSkinTI.fat", "017_DalviTor/Assets/meSkinTI.data");
