/*
 * Tests the zip and XML helpers of Obdalia.Pub.Utils by round-tripping data. Files are zipped and
 * unzipped into fresh folders, then checked by name and content. Strings, XPath literals and data
 * rows are written as XML and read back. TcZipFileMgrTests builds a temp folder in its constructor
 * and deletes it in Dispose. xUnit makes a new instance for each fact, so every fact starts from
 * the same three source files.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using Obdalia.Pub.Utils;
using Xunit;

public class TcZipFileMgrTests : IDisposable
{
    /// <summary>
    /// The GUID in the folder name keeps the per-fact instances from sharing or deleting each
    /// other's files.
    /// </summary>
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "tczip-" + Guid.NewGuid().ToString("N"));

    public TcZipFileMgrTests()
    {
        Directory.CreateDirectory(Path.Combine(_dir, "src"));
        File.WriteAllText(Path.Combine(_dir, "src", "a.txt"), "alpha");
        File.WriteAllText(Path.Combine(_dir, "src", "b.csv"), "1,2,3");
        // skip.log is there only so the .log exclusion in the folder test has something to leave
        // out.
        File.WriteAllText(Path.Combine(_dir, "src", "skip.log"), "not zipped");
    }

    /// <summary>
    /// The recursive delete removes the sources, the archives and every unzip target under _dir.
    /// </summary>
    public void Dispose() { Directory.Delete(_dir, true); }

    private string Unzipped(string name)
    {
        // Each unzip target is created first and handed over with a trailing directory separator,
        // e.g. .../out/.
        string dest = Path.Combine(_dir, name) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(dest);
        return dest;
    }

    [Fact]
    public void ZipsAFolderLeavingOutExcludedExtensionsAndUnzipsIt()
    {
        string zip = Path.Combine(_dir, "folder.zip");
        // The third argument lists extensions to leave out, so only a.txt and b.csv should come
        // back.
        new TcZipFileMgr().ZipFile(zip, Path.Combine(_dir, "src"), new[] { ".log" });
        string dest = Unzipped("out");
        new TcZipFileMgr().UnZipFile(zip, dest);

        // Sorting the names makes the check independent of the order of the archive entries.
        Assert.Equal(new[] { "a.txt", "b.csv" }, Directory.GetFiles(dest).Select(Path.GetFileName).OrderBy(f => f).ToArray());
        Assert.Equal("alpha", File.ReadAllText(Path.Combine(dest, "a.txt")));
    }

    [Fact]
    public void ZipsAListOfFilesAndUnzipsFromAStream()
    {
        string zip = Path.Combine(_dir, "list.zip");
        // The exclusion list is null here; only the one listed file goes into the archive.
        new TcZipFileMgr().ZipFiles(zip, new[] { Path.Combine(_dir, "src", "b.csv") }, null);
        string dest = Unzipped("out2");
        using (FileStream fs = File.OpenRead(zip))
            new TcZipFileMgr().UnZipFileStream(fs, dest);

        Assert.Equal("1,2,3", File.ReadAllText(Path.Combine(dest, "b.csv")));
        // Single confirms that only the listed file came out, not the rest of src.
        Assert.Single(Directory.GetFiles(dest));
    }

    [Fact]
    public void TestsArchiveValidity()
    {
        string zip = Path.Combine(_dir, "ok.zip");
        // This overload has no exclusion list, so all three files are zipped.
        new TcZipFileMgr().ZipFile(zip, Path.Combine(_dir, "src"));
        Assert.True(TcZipFileMgr.TestZipFileValidity(zip, true));

        string bad = Path.Combine(_dir, "bad.zip");
        byte[] bytes = File.ReadAllBytes(zip);
        // Flipping every bit of bytes 40 through 59 damages the archive but keeps its length, so
        // the check with true must reject it.
        for (int i = 40; i < 60; i++) bytes[i] ^= 0xFF;
        File.WriteAllBytes(bad, bytes);
        Assert.False(TcZipFileMgr.TestZipFileValidity(bad, true));
        // Plain text in place of an archive must fail even with the second argument false.
        File.WriteAllText(bad, "not a zip");
        Assert.False(TcZipFileMgr.TestZipFileValidity(bad, false));
    }

    [Fact]
    public void ZipsBytesInMemory()
    {
        // ZipBytes returns an archive with one entry, x.txt, as bytes; UnZipFileStream reads it
        // from memory without any file.
        byte[] zipped = new TcZipFileMgr().ZipBytes("x.txt", new byte[] { 1, 2, 3 });
        string dest = Unzipped("out3");
        new TcZipFileMgr().UnZipFileStream(new MemoryStream(zipped), dest);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(dest, "x.txt")));
    }
}

public class TcXmlTests
{
    [Fact]
    public void EscapesAndUnescapesElementText()
    {
        // The text holds markup characters and the control character U+0001, which comes back as
        // the reference &#x1;.
        string text = "a<b & c>d\u0001e";
        string escaped = TcXml.SerializeElement(text);
        Assert.Equal("a&lt;b &amp; c&gt;d&#x1;e", escaped);
        Assert.Equal(text, TcXml.DeserializeElement(escaped));
        // In attribute form the double quote and the newline are escaped as well.
        Assert.Equal("say &quot;hi&quot;&#xA;", TcXml.SerializeAttribute("say \"hi\"\n"));
    }

    [Fact]
    public void BuildsAnXPathLiteralThatMatchesValuesWithApostrophes()
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml("<r><n>O'Brien's</n><n>Other</n></r>");
        // The built literal goes straight into the predicate. A value with apostrophes cannot sit
        // inside a plain single-quoted literal, so a match shows the expression quotes it.
        XmlNode hit = doc.SelectSingleNode("/r/n[. = " + TcXml.BuildXPathString("O'Brien's") + "]");
        Assert.NotNull(hit);
        Assert.Equal("O'Brien's", hit.InnerText);
    }

    [Fact]
    public void WritesADataRowAndReadsItBackAsANode()
    {
        DataTable t = new DataTable();
        t.Columns.Add("Name", typeof(string));
        t.Columns.Add("When", typeof(DateTime));
        t.Rows.Add("A & B", new DateTime(2024, 1, 31, 14, 5, 0));

        string xml = TcXml.DataRowToXml(t.Rows[0], "Row");
        XmlNode node = TcXml.StringToXml(xml);

        Assert.Equal("Row", node.Name);
        Assert.Equal("A & B", node["Name"].InnerText);
        // The DateTime comes back in ISO form, with no time zone and no fractional seconds.
        Assert.Equal("2024-01-31T14:05:00", node["When"].InnerText);
        // The default's type sets the result type (int here), and the default is returned when the
        // child is missing.
        Assert.Equal(42, TcXml.GetValueFromXml(TcXml.StringToXml("<r><v>42</v></r>"), "v", 0));
        Assert.Equal(7, TcXml.GetValueFromXml(node, "Missing", 7));
    }
}
