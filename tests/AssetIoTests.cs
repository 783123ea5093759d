/*
 * Tests the asset and IO layers against real files under the test Root folder. A LoopbackServer
 * serves the cdn folder as the remote side, and persistent/abc stands for the local asset cache
 * that AssetManager fills and that Abc reads back. Asset tests cover how the web update decides
 * which bundles to fetch, version-table parsing, template caching and path and bundle-name rules.
 * The IO tests cover the cache and StreamingAssets helpers, binary and string encoding, type
 * lookup, pack files and the HTTP readers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CYBEVIK.Asset;
using CYBEVIK.Asset.Version;
using CYBEVIK.IO;
using CYBEVIK.Util.zip;
using Pro;
using Tests.Support;
using UnityEngine;
using Xunit;
using static Tests.Support.StartFixture;

namespace Tests
{
    // Assets (AssetManager, version tables, CYBEVIK_Resource, AssetCreator/Linker) and IO (IOUtil, Http, HttpFileReader, PackFolder/LZMA).
    public class AssetIoTests : EngineTest
    {
        public AssetIoTests()
        {
            CYBEVIK_IOUtil.InitPaths();
            // Cached templates live in static state, so without this a template such as props/box
            // loaded by one test would be reused by the next.
            CYBEVIK_Resource.ClearCachedResources();
        }

        /// <summary>
        /// Points at the same folder the tests seed as persistent/abc;
        /// IOUtil_ReadsAndWritesCacheAndStreamingAssetsFiles checks that this is
        /// CYBEVIK_IOUtil.Path_ABC.
        /// </summary>
        string Abc(string rel) => Path.Combine(Root, "persistent", "abc", rel);

        /// <summary>
        /// Only onFinished sets done, so Run waits for the end of the run. newNum starts at -1 so
        /// that a run where onFinished never came shows up in the count asserts.
        /// </summary>
        class Listener : CYBEVIK_AssetListener
        {
            public string finished, error; public int newNum = -1; public bool done;
            public bool onProcess(int process, int total, string bundleName, string err) => false;
            public void onFinished(string err, int loadedNum, int n, int totalNum) { finished = err; newNum = n; done = true; }
            public void onError(string err) => error = err;
        }

        /// <summary>
        /// relAndText holds pairs: path at even indexes, text at odd ones, so an odd count throws
        /// at i + 1. A fresh GUID-named source folder keeps packs from mixing files. Passing true
        /// writes the compressed form, as the zipped case of
        /// PackFolder_WrittenAndExtracted_KeepsFilesInsideTarget shows.
        /// </summary>
        void MakePack(string packPath, params string[] relAndText)
        {
            string src = Dir("packsrc" + Guid.NewGuid().ToString("N"));
            for (int i = 0; i < relAndText.Length; i += 2) WriteFile(Path.Combine(src, relAndText[i]), relAndText[i + 1]);
            var pack = new PackFolder();
            pack.ListFiles(src);
            pack.WriteToFile(packPath, true);
        }

        [Fact]
        public void AssetManager_LoadAllWeb_DownloadsChangedBundles_AndSavesVersionTable()
        {
            // Remote table: ui.abp goes to version 2 and depends on font, font.abp and lost.abp
            // stay at 1, and data.7z is new. The local table has ui.abp at 1 and no lost.abp file.
            WriteFile("cdn/asset_version.txt", "ui.abp,2->font\r\nfont.abp,1\r\nlost.abp,1\r\ndata.7z,5\r\n");
            WriteFile("cdn/ui.abp", "UI2");
            WriteFile("cdn/font.abp", "FONT-SERVER");
            WriteFile("cdn/lost.abp", "LOST");
            MakePack(Path.Combine(Root, "cdn", "data.7z"), "cfg/x.txt", "packed");
            WriteFile("persistent/abc/asset_version.txt", "ui.abp,1\r\nfont.abp,1\r\nlost.abp,1\r\n");
            WriteFile("persistent/abc/ui.abp", "UI1");
            WriteFile("persistent/abc/font.abp", "FONT-LOCAL");
            using var cdn = new LoopbackServer(Dir("cdn"));
            CYBEVIK_AssetManager.Inst.AssetUrl = cdn.Url;
            var listener = new Listener();

            CYBEVIK_AssetManager.Inst.loadAllWeb(listener);
            Assert.True(Run(() => listener.done));

            Assert.Null(listener.finished);
            // 3 = ui.abp (1 to 2) + lost.abp (same version but no local file) + data.7z (new).
            Assert.Equal(3, listener.newNum);
            Assert.Equal("UI2", File.ReadAllText(Abc("ui.abp")));
            Assert.Equal("FONT-LOCAL", File.ReadAllText(Abc("font.abp")));
            Assert.Equal("LOST", File.ReadAllText(Abc("lost.abp")));
            // The .7z bundle is unpacked into a folder named after it without the extension
            // instead of being stored as one file.
            Assert.Equal("packed", File.ReadAllText(Abc("data/cfg/x.txt")));
            // font.abp matches in version and exists locally, so it is never requested and keeps
            // its local text.
            Assert.DoesNotContain("GET font.abp", cdn.Requests);
            // The saved table equals the remote one, dependency suffix included. Order and blank
            // lines are ignored.
            Assert.Equal(new[] { "data.7z,5", "font.abp,1", "lost.abp,1", "ui.abp,2->font" },
                File.ReadAllLines(Abc("asset_version.txt")).Where(l => l.Length > 0).OrderBy(l => l, StringComparer.Ordinal));
            Assert.False(CYBEVIK_AssetManager.Inst.InLoading);
        }

        // A bundle whose download fails keeps its old version, so the next run fetches it again.
        [Fact]
        public void AssetManager_LoadAllWeb_FailedDownload_IsFetchedAgainNextTime()
        {
            WriteFile("cdn/asset_version.txt", "ui.abp,2\r\n");
            WriteFile("persistent/abc/asset_version.txt", "ui.abp,1\r\n");
            WriteFile("persistent/abc/ui.abp", "UI1");
            using var cdn = new LoopbackServer(Dir("cdn"));
            CYBEVIK_AssetManager.Inst.AssetUrl = cdn.Url;
            var listener = new Listener();
            CYBEVIK_AssetManager.Inst.loadAllWeb(listener);
            Assert.True(Run(() => listener.done));
            Assert.StartsWith("下载失败", listener.error);
            Assert.Contains("ui.abp,1", File.ReadAllLines(Abc("asset_version.txt")));

            // Only now does the server have the file. The local table still says 1, so the second
            // run sees a mismatch again.
            WriteFile("cdn/ui.abp", "UI2");
            listener = new Listener();
            CYBEVIK_AssetManager.Inst.loadAllWeb(listener);
            Assert.True(Run(() => listener.done));
            Assert.Equal("UI2", File.ReadAllText(Abc("ui.abp")));
        }

        [Fact]
        public void AssetManager_LoadAllWeb_WithoutServerTable_FinishesWithError()
        {
            using var cdn = new LoopbackServer(Dir("cdn"));
            CYBEVIK_AssetManager.Inst.AssetUrl = cdn.Url;
            var listener = new Listener();

            CYBEVIK_AssetManager.Inst.loadAllWeb(listener);

            Assert.True(Run(() => listener.done, 300));
            // A missing remote table ends the run through both callbacks. InLoading is cleared, so
            // a later loadAllWeb is not blocked.
            Assert.Equal("未能获取到资源版本表!", listener.finished);
            Assert.StartsWith("下载资源版本表失败：", listener.error);
            Assert.False(CYBEVIK_AssetManager.Inst.InLoading);
        }

        [Fact]
        public void VersionTable_ParsesLines_AndUpdatesOnlyChangedOrAllowedItems()
        {
            var table = new CYBEVIK_VersionTable("asset_version.txt", "t");
            // Expected parse: "ui/main,3->ui/common, font" gives CRC 3 and the trimmed
            // dependencies ui/common and font. "broken" (no comma) and "x," (empty CRC) are
            // dropped. The later of the two dup lines wins, so dup has CRC 2. CRLF endings and the
            // empty line do no harm.
            table.initFromData(Encoding.UTF8.GetBytes("ui/main,3->ui/common, font\nbroken\n,4\nx,\ndup,1\r\ndup,2\r\n\r\n"));

            Assert.Equal("3", table.getItem("ui/main").CRC);
            Assert.Equal(new[] { "ui/common", "font" }, table.getItem("ui/main").m_dependList);
            Assert.Null(table.getItem("broken"));
            Assert.Null(table.getItem("x"));
            Assert.Equal("2", table.getItem("dup").CRC);
            // updateVersion refuses a name that is not in the table and an unchanged CRC. It
            // accepts and stores only a new CRC for a known name.
            Assert.False(table.updateVersion("new", new CYBEVIK_VersionItem("1", null)));
            Assert.False(table.updateVersion("dup", new CYBEVIK_VersionItem("2", null)));
            Assert.True(table.updateVersion("dup", new CYBEVIK_VersionItem("3", null)));
            Assert.Equal("3", table.getItem("dup").CRC);
        }

        [Fact]
        public void Resource_LoadGameObject_ClonesCachedTemplateUntilCleared()
        {
            var source = new GameObject("box");
            EngineHost.RegisterResource("props/box", source);
            var parent = new GameObject("parent").transform;

            var first = CYBEVIK_Resource.LoadGameObject("props/box", parent);
            // Changes the source after the first load, to show whether later loads clone the
            // source or a cached template.
            new GameObject("extra").transform.SetParent(source.transform);
            var second = CYBEVIK_Resource.LoadGameObject("props/box");
            CYBEVIK_Resource.ClearCachedResources();
            var third = CYBEVIK_Resource.LoadGameObject("props/box");

            // The clone keeps the plain name without a clone suffix, is active, and goes under the
            // given parent.
            Assert.True(first != source && first.name == "box" && first.activeSelf);
            Assert.Same(parent, first.transform.parent);
            // second lacks "extra", so it came from the template cached by the first call. third,
            // loaded after the cache was cleared, picks up the change.
            Assert.Null(second.transform.Find("extra"));
            Assert.NotNull(third.transform.Find("extra"));
            Assert.Null(CYBEVIK_Resource.LoadGameObject("props/none"));
        }

        /// <summary>
        /// Path forms: bare Resources path, an Assets/Resources path with its extension, and
        /// "folder&amp;name", which picks the asset b out of cfg/texts. A missing path yields null.
        /// </summary>
        [Theory]
        [InlineData("cfg/items", "items")]
        [InlineData("Assets/Resources/cfg/items.bytes", "items")]
        [InlineData("cfg/texts&b", "b")]
        [InlineData("cfg/missing", null)]
        public void Resource_loadAsset_ResolvesResourcesPaths(string path, string expected)
        {
            WriteFile("Resources/cfg/items.txt", "items");
            WriteFile("Resources/cfg/texts/a.txt", "a");
            WriteFile("Resources/cfg/texts/b.txt", "b");

            var asset = CYBEVIK_Resource.loadAsset<TextAsset>(path);

            Assert.Equal(expected, asset == null ? null : Encoding.UTF8.GetString(asset.bytes));
        }

        /// <summary>
        /// Expected rules: the folder parts of a path with an extension are lowercased and joined
        /// with '_' plus ".abp", so "x.prefab" with no folder gives just ".abp". A name without an
        /// extension gets ".abp" appended. Names already ending in .abp (any case) or .7z are kept
        /// as they are.
        /// </summary>
        [Theory]
        [InlineData("UI/Main/x.prefab", "ui_main.abp")]
        [InlineData("font", "font.abp")]
        [InlineData("ui_main.ABP", "ui_main.ABP")]
        [InlineData("data.7z", "data.7z")]
        [InlineData("x.prefab", ".abp")]
        public void Resource_getBundleName_FollowsPathRules(string path, string bundle)
        {
            Assert.Equal(bundle, CYBEVIK_Resource.getBundleName(path));
        }

        [Fact]
        public void AssetCreator_PreloadsPathsUnderItself()
        {
            EngineHost.RegisterResource("props/box", new GameObject("box"));
            EngineHost.RegisterResource("props/cone", new GameObject("cone"));
            var creator = new GameObject("creator").AddComponent<CYBEVIK_AssetCreator>();
            creator.m_paths = new[] { "props/box", "props/cone" };

            Assert.True(EngineHost.RunUntil(() => creator.IsAllInited, 10));
            // One child per path, named after the source without a clone suffix and in m_paths
            // order.
            Assert.Equal(new[] { "box", "cone" }, Enumerable.Range(0, creator.transform.childCount).Select(i => creator.transform.GetChild(i).name));
        }

        [Fact]
        public void AssetLinker_getAsset_ByNameAndType()
        {
            var prefab = new GameObject("obritia_teleport");
            prefab.SetActive(false);
            var linker = prefab.AddComponent<CYBEVIK_AssetLinker>();
            Material first = new Material((Shader)null), later = new Material((Shader)null);
            var tex = new Texture2D(8, 8);
            linker.m_links = new[] { Link("mt", first), Link(null, first), Link("mt", later), Link("tex", tex), Link("none", null) };
            EngineHost.RegisterResource("props/abilities/obritia_teleport", prefab);

            var loaded = CYBEVIK_Resource.loadAsset<GameObject>("props/abilities/obritia_teleport").GetComponent<CYBEVIK_AssetLinker>();
            loaded.DoInit();

            // Two links share the name "mt" and the later one wins. A type mismatch or a null
            // asset yields null.
            Assert.Same(later, loaded.getAsset<Material>("mt"));
            Assert.Same(tex, loaded.getAsset<Texture2D>("tex"));
            Assert.Null(loaded.getAsset<Material>("tex"));
            Assert.Null(loaded.getAsset<Material>("none"));
        }

        static CYBEVIK_AssetLink Link(string name, UnityEngine.Object asset) => new CYBEVIK_AssetLink { m_name = name, m_asset = asset };

        [Fact]
        public void IOUtil_ReadsAndWritesCacheAndStreamingAssetsFiles()
        {
            Assert.Equal(Path.Combine(Root, "persistent") + "/abc/", CYBEVIK_IOUtil.Path_ABC);
            Assert.True(CYBEVIK_IOUtil.WriteToABC("t.txt", Encoding.UTF8.GetBytes("abc")));
            Assert.Equal("abc", File.ReadAllText(Abc("t.txt")));
            Assert.Equal("abc", Encoding.UTF8.GetString(CYBEVIK_IOUtil.ReadFromABC("t.txt")));
            Assert.Null(CYBEVIK_IOUtil.ReadFromABC("none.txt"));
            Assert.True(CYBEVIK_IOUtil.WriteToPersistent("p.txt", new byte[] { 7 }));
            Assert.Equal(new byte[] { 7 }, CYBEVIK_IOUtil.ReadFromPersistent("p.txt"));
            Assert.False(CYBEVIK_IOUtil.WriteToABC("x.txt", null));

            WriteFile("StreamingAssets/abs/s.txt", "streamed");
            WriteFile("StreamingAssets/img/a.png", "png");
            var read = CYBEVIK_IOUtil.ReadFromStreamingAssets("abs/s.txt");
            // The read is an enumerator. It must be stepped to its end before
            // GotData_StreamingAssets holds the bytes.
            while (read.MoveNext()) { }
            Assert.Equal("streamed", Encoding.UTF8.GetString(CYBEVIK_IOUtil.GotData_StreamingAssets));
            read = CYBEVIK_IOUtil.ReadFromStreamingAssets("abs/none.txt");
            while (read.MoveNext()) { }
            // A missing file resets the result to null instead of leaving the previous read's
            // bytes.
            Assert.Null(CYBEVIK_IOUtil.GotData_StreamingAssets);
            Assert.NotNull(CYBEVIK_Resource.LoadAsset_SA<Texture2D>("img/a.png"));
            Assert.Null(CYBEVIK_Resource.LoadAsset_SA<Texture2D>("img/none.png"));

            WriteFile("persistent/abc/old/deep/f.txt", "x");
            Assert.True(CYBEVIK_IOUtil.DeleteDirectory(Abc("old")));
            Assert.False(Directory.Exists(Abc("old")));
        }

        [Fact]
        public void IOUtil_BinaryStringAndHmacHelpers()
        {
            var ms = new MemoryStream();
            var writer = new BinaryWriter(ms);
            CYBEVIK_IOUtil.WriteInt(writer, -2);
            CYBEVIK_IOUtil.WriteBytes(writer, new byte[] { 1, 2, 3 });
            CYBEVIK_IOUtil.WriteString(writer, "赛车");
            writer.Flush();
            // Little-endian layout: -2 as four bytes (FE FF FF FF), then the byte array as a
            // 4-byte count 3 followed by 1, 2, 3. Only these 11 bytes are checked, not how the
            // string is encoded.
            Assert.Equal(new byte[] { 0xFE, 0xFF, 0xFF, 0xFF, 3, 0, 0, 0, 1, 2, 3 }, ms.ToArray().Take(11));

            var reader = new BinaryReader(new MemoryStream(ms.ToArray()));
            Assert.Equal(-2, CYBEVIK_IOUtil.ReadInt(reader));
            Assert.Equal(new byte[] { 1, 2, 3 }, CYBEVIK_IOUtil.ReadBytes(reader));
            Assert.Equal("赛车", CYBEVIK_IOUtil.ReadString(reader));

            Assert.Equal("赛车", CYBEVIK_IOUtil.GetStringFromBytes(CYBEVIK_IOUtil.GetBytesFromString("赛车")));
            // In this overload the encoding name comes first; a null string gives null.
            Assert.Null(CYBEVIK_IOUtil.GetBytesFromString("utf-8", null));
            // Message first, key second. The expected digest is 20 bytes (40 hex digits).
            Assert.Equal("de7c9b85b8b78aa6bc8a7a36f70a90701c9db4d9",
                Convert.ToHexString(CYBEVIK_IOUtil.hash_hmac("The quick brown fox jumps over the lazy dog", "key")).ToLowerInvariant());
        }

        /// <summary>
        /// Expected: the lookup ignores case, maps an array name to its element type, drops an
        /// assembly part it can't find, also finds engine types, and yields null for unknown names.
        /// </summary>
        [Theory]
        [InlineData("Pro.GameEntry", typeof(GameEntry))]
        [InlineData("pro.gameentry", typeof(GameEntry))]
        [InlineData("Pro.GameEntry[]", typeof(GameEntry))]
        [InlineData("Pro.GameEntry, Missing.Lib", typeof(GameEntry))]
        [InlineData("UnityEngine.GameObject", typeof(GameObject))]
        [InlineData("No.Such.Type", null)]
        public void IOUtil_LoadCustomType_ResolvesNames(string name, Type expected)
        {
            Assert.Equal(expected, CYBEVIK_IOUtil.LoadCustomType(name));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PackFolder_WrittenAndExtracted_KeepsFilesInsideTarget(bool zipped)
        {
            string a = WriteFile("src/a.txt", "alpha");
            WriteFile("src/sub/b.bin", "beta");
            var pack = new PackFolder();
            pack.ListFiles(Dir("src"));
            // An entry whose path climbs out of the target.
            pack.addFile("../evil.txt", new FileInfo(a));
            pack.WriteToFile(Path.Combine(Root, "p.pack"), zipped);

            var read = new PackFolder();
            read.ReadFromFile(Path.Combine(Root, "p.pack"), zipped);
            read.Extract(Dir("out/x") + "/");

            Assert.Equal("alpha", File.ReadAllText(Path.Combine(Root, "out/x/a.txt")));
            Assert.Equal("beta", File.ReadAllText(Path.Combine(Root, "out/x/sub/b.bin")));
            // Extracting must not write the "../" entry into the folder above out/x.
            Assert.False(File.Exists(Path.Combine(Root, "out/evil.txt")));
        }

        [Fact]
        public void HttpFileReader_GetsFile_OrReportsMissing()
        {
            WriteFile("cdn/f.bin", "payload");
            using var cdn = new LoopbackServer(Dir("cdn"));

            var ok = new CYBEVIK_HttpFileReader(cdn.Url + "f.bin");
            Assert.True(Run(() => ok.isDone, 500));
            var missing = new CYBEVIK_HttpFileReader(cdn.Url + "none.bin");
            Assert.True(Run(() => missing.isDone, 500));

            Assert.Equal(WebStatus.Success, ok.status);
            Assert.Equal("payload", Encoding.UTF8.GetString(ok.bytes));
            Assert.Null(ok.error);
            // A 404 gives a non-success status, an error naming the code, and null bytes.
            Assert.NotEqual(WebStatus.Success, missing.status);
            Assert.Contains("404", missing.error);
            Assert.Null(missing.bytes);
        }

        [Fact]
        public void Http_GetAndPost_CallBackWithBody()
        {
            WriteFile("cdn/f.bin", "payload");
            using var cdn = new LoopbackServer(Dir("cdn"));
            var results = new List<string>();
            var http = new CYBEVIK_Http();

            http.connect_get(cdn.Url + "f.bin", (err, bytes) => results.Add(err ?? Encoding.UTF8.GetString(bytes)));
            http.connect_post(cdn.Url + "form", new Dictionary<string, string> { { "a", "1" }, { "b", "x y" } }, (err, bytes) => results.Add(err ?? Encoding.UTF8.GetString(bytes)));
            Assert.True(Run(() => results.Count == 2, 500));

            // The server echoes a POST body, so the form shows up form-encoded with the space as
            // '+'. Callbacks may arrive in either order, hence the sort.
            Assert.Equal(new[] { "a=1&b=x+y", "payload" }, results.OrderBy(r => r, StringComparer.Ordinal));
        }

        [Fact]
        public void IOUtil_ReadFrom_GetAndPost()
        {
            WriteFile("cdn/f.bin", "payload");
            using var cdn = new LoopbackServer(Dir("cdn"));

            Assert.Equal("payload", Encoding.UTF8.GetString(CYBEVIK_IOUtil.ReadFrom(cdn.Url + "f.bin")));
            // A second argument turns the request into a POST, echoed back; a missing file yields
            // null.
            Assert.Equal("a=1&b=2", Encoding.UTF8.GetString(CYBEVIK_IOUtil.ReadFrom(cdn.Url + "form", "a=1&b=2")));
            Assert.Null(CYBEVIK_IOUtil.ReadFrom(cdn.Url + "none.bin"));
        }
    }
}
