/*
 * Builds an inactive prefab that holds path nodes, a navigation path, path config data and a
 * dialog with object references. CYBEVIK_PrefabReflactor records the prefab's script fields into a
 * memory stream, and then the scripts are stripped. A second reflactor reads the stream and writes
 * the scripts and their links back onto the same prefab. The assertions check that plain values,
 * nested data, references across branches and a reference to a destroyed object come back as
 * expected.
 */
using System.IO;
using CYBEVIK.Asset;
using CYBEVIK.Asset.reflactor;
using CYBEVIK.Util.Curcy;
using FluffyUnderware.Curvy.Generator.Modules;
using Pro.UI;
using Tests.Support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>A prefab's script fields saved by the reflector, the scripts stripped, then rebuilt from the saved data.</summary>
    public class ReflectorTests : EngineTest
    {
        [Fact]
        public void Prefab_scripts_and_their_fields_are_rebuilt_from_the_saved_links()
        {
            var prefab = new GameObject("prefab");
            // The root is inactive, so every GetComponentInChildren below passes true to include
            // inactive objects; without it those lookups would return null.
            prefab.SetActive(false);
            var volume = TTrack.Node("volume", prefab.transform, typeof(BuildShapeExtrusion)).GetComponent<BuildShapeExtrusion>();
            // The 0.25f given here is the path position that the restored NaviPoint must report as
            // m_PathF.
            var navi = TTrack.Navi(prefab.transform, new[] { volume }, 0.25f);
            navi.m_color = Color.green;
            navi.m_showPoints = false;
            var point = navi.GetComponentInChildren<NaviPoint>(true);
            point.m_CrossF = -0.2f;
            point.m_TargetSpeed = 120;
            volume.gameObject.AddComponent<CYBEVIK_PathConfig>().m_configData = new CYBEVIK_PathConfigData { m_pathTrend = PathTrend.Slope, m_aiLookAhead = 30 };
            var dialog = new GameObject("dialog", typeof(RectTransform), typeof(Dialog));
            dialog.transform.SetParent(prefab.transform, false);
            var text = new GameObject("text", typeof(RectTransform), typeof(Text));
            text.transform.SetParent(dialog.transform, false);
            // m_child mixes a child of the dialog with the navi object in another branch of the
            // prefab, so restoring it needs links resolved across the whole hierarchy.
            dialog.GetComponent<Dialog>().m_child = new[] { text, navi.gameObject };
            dialog.GetComponent<Dialog>().m_text = text.GetComponent<Text>();
            dialog.GetComponent<Dialog>().m_talk = (RectTransform)text.transform;
            dialog.GetComponent<Dialog>().m_wait_time = 2.5f;
            var removed = new GameObject("removed", typeof(RectTransform), typeof(Text));
            dialog.GetComponent<Dialog>().m_up_text = removed.GetComponent<Text>();
            // m_up_text now refers to a destroyed object, and the test expects it to come back as
            // null after the round trip.
            Object.DestroyImmediate(removed);

            var saved = new MemoryStream();
            var reflactor = new CYBEVIK_PrefabReflactor();
            reflactor.readIn(prefab);
            reflactor.writeOut(new BinaryWriter(saved));
            // Both asserts confirm that the scripts are really gone, so the values read later can
            // only come from the saved stream.
            CYBEVIK_Resource.ClearMonobehaviors(prefab);
            Assert.Null(prefab.GetComponentInChildren<NaviPoint>(true));
            Assert.Null(dialog.GetComponent<Dialog>());

            // The stream must be rewound, or the reader would start at its end.
            saved.Position = 0;
            var restore = new CYBEVIK_PrefabReflactor();
            restore.readIn(new BinaryReader(saved));
            // Components and field values are written back first and object links in a separate
            // pass after them; the reference asserts below need both calls.
            restore.writeOut(prefab);
            restore.writeOutLinks(prefab);

            var navi2 = prefab.GetComponentInChildren<NaviPath>(true);
            Assert.Equal(Color.green, navi2.m_color);
            Assert.False(navi2.m_showPoints);
            // The restored segment's private m_buildShapeExtrusion must be the very instance built
            // above, not a copy.
            Assert.Same(volume, TTrack.Get<BuildShapeExtrusion>(prefab.GetComponentInChildren<NaviSegement>(true), "m_buildShapeExtrusion"));
            var point2 = prefab.GetComponentInChildren<NaviPoint>(true);
            Assert.Equal((0.25f, -0.2f, 120f), (point2.m_PathF, point2.m_CrossF, point2.m_TargetSpeed));
            var config = volume.GetComponent<CYBEVIK_PathConfig>().m_configData;
            // m_cameraRollDegree was never set in the test, yet the restored data must read -1 for
            // it.
            Assert.Equal((PathTrend.Slope, 30, -1f), (config.m_pathTrend, config.m_aiLookAhead, config.m_cameraRollDegree));
            var dialog2 = dialog.GetComponent<Dialog>();
            Assert.Equal(new[] { text, navi2.gameObject }, dialog2.m_child);
            Assert.Same(text.GetComponent<Text>(), dialog2.m_text);
            Assert.Same(text.transform, dialog2.m_talk);
            Assert.Null(dialog2.m_up_text);
            Assert.Equal(2.5f, dialog2.m_wait_time);
        }
    }
}
