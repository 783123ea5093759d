/*
 * Tests the boot launcher and GameEntry against a loopback HTTP server that serves version files
 * and packs from a test folder. Each launcher test writes an installed app version and a TopRoot
 * prefab, builds the launcher, then runs frames until KeyboardListener appears, meaning the game
 * was launched, or until a panel shows. The tests cover version comparison, downloading and
 * unpacking listed packs, the web and asset error panels with their retry buttons, unpacking
 * StreamingAssets on first launch, and GameEntry.Launch refusing incomplete arguments.
 */
using System.IO;
using System.Linq;
using CYBEVIK.App;
using CYBEVIK.Asset;
using CYBEVIK.Util.zip;
using Pro;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.Support.StartFixture;

namespace Tests
{
    // Boot shell (ShellLauncher) and game entry, on the stand-in's player loop with a loopback asset server.
    public class StartTests : EngineTest
    {
        /// <summary>
        /// KeyboardListener is the launch signal these tests wait on, so it is set to null before
        /// each test and again after disposal.
        /// </summary>
        public StartTests() { KeyboardListener = null; }
        public override void Dispose() { base.Dispose(); KeyboardListener = null; }

        static string Json(string version) => "{\"m_app_version\":\"" + version + "\"}";

        // The asset server: the app version and the asset version table (empty: no bundles to check).
        LoopbackServer Cdn(string serverVersion, int port = 0, string assetTable = "")
        {
            // Port 0 lets the server choose a port; the web-error test passes a fixed one so the
            // server can appear later at the address the launcher already uses.
            WriteFile("cdn/app_version_json.txt", Json(serverVersion));
            WriteFile("cdn/asset_version.txt", assetTable);
            return new LoopbackServer(Dir("cdn"), port);
        }

        // A PackFolder/LZMA pack of a folder's files, as the asset tools write it.
        void Pack(string folder, string target)
        {
            var pack = new PackFolder();
            pack.ListFiles(Dir(folder));
            pack.WriteToFile(Path.Combine(Dir(Path.GetDirectoryName(target)), Path.GetFileName(target)), true);
        }

        /// <summary>
        /// Asset table lines are "name,version" ended by CRLF.
        /// </summary>
        const string PatchTable = "patch.7z,7\r\nlevels_ring.abp,1\r\n";

        /// <summary>
        /// Marks an earlier install with this app version in the persistent cache; the first-launch
        /// test leaves it out.
        /// </summary>
        void InstalledBefore(string version) => WriteFile("persistent/abc/app_version_json.txt", Json(version));
        void TopRootPrefab() => WriteFile("Resources/Top/TopRoot.prefab", "");
        string Abc(string rel) => Path.Combine(Root, "persistent", "abc", rel);

        [Fact]
        public void Launcher_ServerVersionEqualsApp_DownloadsListedBundles_LaunchesGameEntry()
        {
            InstalledBefore("1.1.4");
            TopRootPrefab();
            // Set to -1 so the final assertion proves the launch changed the frame rate.
            Application.targetFrameRate = -1;
            WriteFile("patch/notes.txt", "patch 1");
            Pack("patch", "cdn/patch.7z");
            using var cdn = Cdn("1.1.4", 0, PatchTable);
            var launcher = BuildLauncher(cdn.Url, "1.1.4");

            Assert.True(Run(() => KeyboardListener != null));
            Assert.Contains("GET app_version_json.txt", cdn.Requests);
            Assert.Contains("GET patch.7z", cdn.Requests);
            Assert.DoesNotContain("GET levels_ring.abp", cdn.Requests); // the launcher's filter leaves levels out
            Assert.Equal("patch 1", File.ReadAllText(Abc("patch/notes.txt")));
            Assert.Contains("patch.7z,7", File.ReadAllText(Abc("asset_version.txt")));
            Assert.True(launcher == null); // GameEntry told the shell, which removed itself
            Assert.Null(GameObject.Find("GameEntry"));
            Assert.Equal(cdn.Url, CYBEVIK_AssetManager.Inst.AssetUrl);
            // The launch sets the frame rate to 56 minus four per optimize level.
            Assert.Equal(56 - (int)CYBEVIK_App.Optimize_Level * 4, Application.targetFrameRate);
        }

        [Theory]
        [InlineData("1.2.0", "m_chooseUpdatePanel")]
        [InlineData("2.0.0", "m_forceUpdatePanel")]
        [InlineData("1.20.0", "m_forceUpdatePanel")]
        public void Launcher_NewerServerVersion_ShowsUpdatePanel(string serverVersion, string panel)
        {
            InstalledBefore("1.1.4");
            TopRootPrefab();
            using var cdn = Cdn(serverVersion);
            var launcher = BuildLauncher(cdn.Url, "1.1.4");

            // 1.2.0 must offer an optional update, while 2.0.0 and 1.20.0 must force one; the
            // panel text ends with the server version in brackets.
            Assert.True(Run(() => ShownPanels(launcher).Count > 0));
            EngineHost.RunFrames(3);
            Assert.Equal(new[] { panel }, ShownPanels(launcher));
            Assert.EndsWith("【 " + serverVersion + " 】", Get<RectTransform>(launcher, panel).Find("ContentText").GetComponent<Text>().text);
            // No launch happens while an update panel is shown; Skip on the optional panel
            // launches within 50 frames.
            Assert.Null(KeyboardListener);
            if (panel == "m_chooseUpdatePanel")
            {
                Get<Button>(launcher, "m_chooseUpdate_Skip").onClick.Invoke();
                Assert.True(Run(() => KeyboardListener != null, 50));
            }
        }

        [Fact]
        public void Launcher_ServerNotAnswering_ShowsWebErrorPanel_RetryLaunches()
        {
            InstalledBefore("1.1.4");
            TopRootPrefab();
            // Nothing listens on this free port, so the version request fails and the web error
            // panel shows.
            int port = FreePort();
            var launcher = BuildLauncher("http://127.0.0.1:" + port + "/", "1.1.4");

            Assert.True(Run(() => ShownPanels(launcher).Count > 0));
            Assert.Equal(new[] { "m_webErrorPanel" }, ShownPanels(launcher));
            Assert.StartsWith("网络错误:", Get<Text>(launcher, "m_loadingTxt").text);

            // The server starts on the same port before OK is pressed, so the retry reaches it and
            // launches.
            using var cdn = Cdn("1.1.4", port);
            Get<Button>(launcher, "m_webErrorPanel_OK").onClick.Invoke();
            Assert.Empty(ShownPanels(launcher));
            Assert.True(Run(() => KeyboardListener != null));
        }

        [Fact]
        public void Launcher_ListedBundleMissingOnServer_ShowsLoadAssetsErrorPanel_OkRetriesAndLaunches()
        {
            InstalledBefore("1.1.4");
            TopRootPrefab();
            // The table lists patch.7z, but the server has no such file yet, so the asset error
            // panel shows; the pack is written before OK retries.
            using var cdn = Cdn("1.1.4", 0, PatchTable);
            var launcher = BuildLauncher(cdn.Url, "1.1.4");

            Assert.True(Run(() => ShownPanels(launcher).Count > 0));
            Assert.Equal(new[] { "m_loadAssetsErrorPanel" }, ShownPanels(launcher));
            Assert.Null(KeyboardListener);

            WriteFile("patch/notes.txt", "patch 1");
            Pack("patch", "cdn/patch.7z");
            Get<Button>(launcher, "m_loadAssetsErrorPanel_OK").onClick.Invoke();
            Assert.Empty(ShownPanels(launcher));
            Assert.True(Run(() => KeyboardListener != null));
            Assert.Equal("patch 1", File.ReadAllText(Abc("patch/notes.txt")));
        }

        [Fact]
        public void Launcher_FirstLaunch_UnpacksStreamingAssetsIntoCache()
        {
            WriteFile("pack/lua/main.lua", "print(1)");
            WriteFile("pack/cfg.txt", "cfg");
            Pack("pack", "StreamingAssets/abs/data.7z");
            WriteFile("StreamingAssets/abs/asset_version.txt", "data.7z,123\r\n");
            // The launch must remove this stale Lua folder from the cache.
            WriteFile("persistent/abc/Lua/old.lua", "stale"); // app 1.1.4 wipes the cached Lua folder
            TopRootPrefab();
            using var cdn = Cdn("1.1.4");
            BuildLauncher(cdn.Url, "1.1.4");

            Assert.True(Run(() => KeyboardListener != null));
            // On first launch the StreamingAssets pack is unpacked under data, the pack file
            // itself is not kept, and the asset table and app version are written to the cache.
            Assert.Equal("print(1)", File.ReadAllText(Abc("data/lua/main.lua")));
            Assert.Equal("cfg", File.ReadAllText(Abc("data/cfg.txt")));
            Assert.False(File.Exists(Abc("data.7z")));
            Assert.Equal("data.7z,123\r\n", File.ReadAllText(Abc("asset_version.txt")));
            Assert.Equal(Json("1.1.4"), File.ReadAllText(Abc("app_version_json.txt")));
            Assert.False(Directory.Exists(Abc("Lua")));
        }

        /// <summary>
        /// Records whether GameEntry sent the finish message named in its parameters.
        /// </summary>
        class ShellProbe : MonoBehaviour { public bool told; void OnLaunchFinished() => told = true; }

        [Theory]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void GameEntry_Launch_WithoutAllParametersOrTopRoot_LaunchesNothing(int count, bool hasTopRoot)
        {
            if (hasTopRoot) TopRootPrefab();
            var shell = new GameObject("Shell").AddComponent<ShellProbe>();
            // The full argument list is the asset URL, the shell object and the name of the method
            // to call; two arguments with a TopRoot, or three without one, must launch nothing.
            object[] parameters = { "http://127.0.0.1:1/", shell.gameObject, "OnLaunchFinished" };

            GameEntry.Launch(parameters.Take(count).ToArray());
            EngineHost.RunFrames(3);

            Assert.False(shell.told);
            Assert.Null(KeyboardListener);
        }
    }
}
