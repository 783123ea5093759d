/*
 * Moves a shared cursor object onto whichever UI element the EventSystem has selected, on TV
 * builds only. LoadCursor loads the cursor under a canvas, or moves the existing one there, marks
 * it shown and starts a single looper instance. That looper's LoopUpdate polls the current
 * selection on each pass and recenters the cursor when the selection changes. ShowCurSor and
 * HideCurSor toggle both the cursor object and the static M_IsShown flag, which gates the polling.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CYBEVIK.Asset;
using CYBEVIK.Math;
using CYBEVIK.Struct.Base;
using CYBEVIK.App;

namespace CYBEVIK.UI
{
    public class CYBEVIK_UICursor : CYBEVIK_CoroutineLooper
    {

        //当前选中节点
        private GameObject M_currentSelection;

        //选中节点
        private GameObject M_newSelection;

        /// <summary>
        /// One cursor is shared by every canvas; LoadCursor moves it rather than creating another.
        /// </summary>
        private static GameObject M_cursor = null;

        /// <summary>
        /// LoadCursor creates this only while it is null, so repeated loads start a single loop.
        /// </summary>
        protected static CYBEVIK_UICursor M_looper;

        /// <summary>
        /// While this is false the loop skips selection tracking entirely. A selection change made
        /// while the cursor is hidden is picked up only after the cursor is shown again.
        /// </summary>
        protected static bool M_IsShown;
        /// <summary>
        /// The constructor is private, so instances come only from LoadCursor.
        /// </summary>
        private CYBEVIK_UICursor()
        {
        }

        /// <summary>
        /// Selects the element only on TV builds, and only when it still exists and is active, so a
        /// stale reference is ignored.
        /// </summary>
        public static void Select(Selectable selectable)
        {
            if (!CYBEVIK_App.IS_TV_Version) return;
            if (selectable != null && !selectable.IsDestroyed() && selectable.IsActive())
            {
                selectable.Select();
            }
        }


        protected override IEnumerator LoopUpdate()
        {
            while (m_isLooping)
            {
                if (M_IsShown)
                {
                    // The selection is polled on each pass rather than delivered by events. Work
                    // is done only when it differs from the last selection seen.
                    M_newSelection = EventSystem.current.currentSelectedGameObject;

                    if (M_currentSelection != M_newSelection)
                    {

                        M_currentSelection = M_newSelection;

                        if (CYBEVIK_App.IS_TV_Version && M_cursor != null)
                        {
                            //---------处理Cursor-----
                            RectTransform currentSel = null;
                            if (M_currentSelection != null)
                            {
                                currentSel = M_currentSelection.GetComponent<RectTransform>();
                            }
                            if (currentSel != null)
                            {
                                ShowCurSor();

                                Vector3 pos = M_cursor.transform.position;
                                Rect targetRect = currentSel.rect;
                                Vector2 anchorPos = currentSel.anchoredPosition;

                                // Adds the selection's world position to its local rect, whose x
                                // and y are offsets from the pivot, then takes the centre. A
                                // 100×40 rect with a centred pivot has x=-50 and y=-20, so at
                                // position (300,200) the centre comes out at (300,200). Only x and
                                // y change; the cursor keeps its own z.
                                Vector2 targetPos = currentSel.position;
                                targetRect.Set(targetRect.x + targetPos.x, targetRect.y + targetPos.y, targetRect.width, targetRect.height);
                                pos.x = targetRect.xMin + targetRect.width * 0.5f;
                                pos.y = targetRect.yMin + targetRect.height * 0.5f;

                                M_cursor.transform.position = pos;
                            }
                            else
                            {
                                // Hiding also clears M_IsShown, so tracking pauses until
                                // ShowCurSor or LoadCursor runs again.
                                HideCurSor();
                            }
                        }
                    }
                }
                yield return null;
            }
            yield return null;

        }


        public static void LoadCursor(Canvas canvas)
        {
            if (!CYBEVIK_App.IS_TV_Version) return;
            if (canvas == null) return;
            var parent = canvas.gameObject.transform;
            var sub_name = "Cursor";
            // The first call loads the cursor prefab under the canvas with the name Cursor. Later
            // calls reuse it and reparent it to this canvas unless the canvas's child named Cursor
            // is already that object.
            if (M_cursor == null)
            {
                M_cursor = CYBEVIK_Resource.LoadGameObject("fonts/Cursor", parent, ResourceMode.Auto, sub_name, CYBEVIK_TransformUtil.Vector3_zero, CYBEVIK_TransformUtil.Quaternion_zero);
            }
            else
            {
                GameObject cursor_parent = null;
                var trans = parent.FindChild(sub_name);
                if (trans != null)
                    cursor_parent = trans.gameObject;
                if (cursor_parent == null || !cursor_parent.Equals(M_cursor))
                {
                    M_cursor.transform.SetParent(parent);
                }
            }
            if (M_cursor != null)
            {
                // Local scale and position are reset so the cursor starts at the canvas origin,
                // with no scale carried over from a previous parent.
                M_cursor.transform.localScale = Vector3.one;
                M_cursor.transform.localPosition = Vector3.zero;
                M_IsShown = true;
            }

            // The looper is created and started only once; later calls just move and show the
            // cursor.
            if (M_looper == null)
            {
                M_looper = new CYBEVIK_UICursor();
                M_looper.StartLoop();
            }
        }
        public static void ShowCurSor()
        {
            if (!CYBEVIK_App.IS_TV_Version) return;
            if (M_cursor == null) return;
            M_IsShown = true;
            if (!M_cursor.activeSelf)
            {
                M_cursor.SetActive(true);
            }
        }

        public static void HideCurSor()
        {
            // The flag is cleared before the platform and cursor checks, so hiding always pauses
            // tracking. ShowCurSor, by contrast, sets the flag only on a TV build with a loaded
            // cursor.
            M_IsShown = false;
            if (!CYBEVIK_App.IS_TV_Version) return;
            if (M_cursor == null) return;
            if (M_cursor.activeSelf)
            {
                M_cursor.SetActive(false);
            }
        }

    }
}
