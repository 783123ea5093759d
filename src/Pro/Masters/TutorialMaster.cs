/*
 * Runs scripted tutorial steps on a UI canvas. At init it gathers the TutorialPiece and Dialog
 * children, then starts the first piece whose trigger check passes for the current page, progress
 * and level, and calls that piece's excute each frame until it returns true. Running pieces drive
 * the UI through the public methods here: showing one dialog at a time, lifting a registered
 * button onto the foreground layer with a ring marker, and polling input. After each change,
 * updateFgState recomputes the foreground's raycast blocking and the ring's visibility from shared
 * flags, and highLightButton saves the layout that resetHLBtn restores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CYBEVIK.Struct.Base;
using CYBEVIK;
using Pro.Tutorial;
using Pro.UI;
using CYBEVIK.CrossPlatformInput;

namespace Pro.Masters
{
    public class TutorialMaster : CYBEVIK_BehaviourBase
    {
        /// <summary>
        /// Cached instance, filled lazily by the Inst getter on first access.
        /// </summary>
        public new static TutorialMaster M_Inst;
        [HideInInspector]
        public bool m_showing_dialog;
        [HideInInspector]
        public bool m_typing_finish = false;

        /// <summary>
        /// Gathered once in OnInitSelf; while still null, checkTriggered returns without trying any
        /// piece.
        /// </summary>
        protected TutorialPiece[] m_Tutorials;
        /// <summary>
        /// The piece being run; while set, no other piece is started, and it is cleared when excute
        /// returns true or by resetTutorials.
        /// </summary>
        protected TutorialPiece m_runningTutorial;
        /// <summary>
        /// Registering an existing name rebinds the stored UIButton instead of adding a second
        /// entry.
        /// </summary>
        protected Dictionary<string, UIButton> m_buttons = new Dictionary<string, UIButton>();

        /// <summary>
        /// Indexed by the integer value of DialogType, so the Dialog children must appear in the
        /// same order as the enum values.
        /// </summary>
        protected Dialog[] m_dialogs;
        protected RectTransform m_dialogBg;
        protected RectTransform m_dialogFg;
        protected RectTransform m_round;
        protected RectTransform m_canvas_rectform;

        /// <summary>
        /// Saved by highLightButton so resetHLBtn can return the button to its original parent,
        /// anchors and anchored position.
        /// </summary>
        protected Transform m_HLB_parent;
        protected Vector3 m_HLB_pos;
        protected RectTransform m_HLBtn;
        protected Vector2 m_HLBtnPos;
        protected Vector2 m_HLBtnMax;
        protected Vector2 m_HLBtnMin;

        /// <summary>
        /// updateFgState applies these: m_hLightBtn sets the ring's visibility and m_excludeOther
        /// the foreground's raycast blocking.
        /// </summary>
        private bool m_hLightBtn = false;
        private bool m_dialogOpen = false;
        private bool m_excludeOther = false;



        public static TutorialMaster Inst
        {
            get
            {
                if (M_Inst == null)
                {
                    M_Inst = CYBEVIK_NodeUtil.MatchComponent<TutorialMaster>(Def.STR_Masters + "/" + Def.STR_LevelsMaster);
                }
                return M_Inst;
            }
        }

        #region CYBEVIK override
        protected override IEnumerator OnInitSelf()
        {

            // Advances the base coroutine only to its first yield, so the base setup before that
            // point runs synchronously inside this one.
            base.OnInitSelf().MoveNext();
            m_Tutorials = m_transform.GetComponentsInChildren<TutorialPiece>();
            m_dialogs = m_transform.GetComponentsInChildren<Dialog>();
            m_dialogBg = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/BG", m_transform);
            m_dialogFg = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("UI/FG", m_transform);
            m_round = CYBEVIK_NodeUtil.MatchComponent<RectTransform>("round", m_dialogFg.transform);
            m_canvas_rectform = m_transform.GetComponent<RectTransform>();
            // Starts with every dialog hidden, the background off and the foreground flags
            // applied.
            closeDialogs();
            yield return null;
        }

        public virtual void checkTriggered(TC_ChangePage page)
        {
            // Only one tutorial runs at a time, and nothing is tried before init has filled
            // m_Tutorials.
            if (m_Tutorials == null || m_runningTutorial != null)
                return;
            int current_progress = LevelMaster.M_TurorialProcess;
            int current_level = LevelMaster.M_CurrentLevelID;
            // Pieces are tested in hierarchy order, and the first that accepts the page, progress
            // and level wins.
            foreach (TutorialPiece piece in m_Tutorials)
            {
                if (piece.checkTriggered(page, current_progress, current_level))
                {
                    m_runningTutorial = piece;
                    break;
                }
            }
            // Runs the chosen piece once right away rather than waiting for the next OnUpdate;
            // with no match this does nothing.
            checkExcute();
        }

        public void resetTutorials()
        {
            // Acts only while a piece runs: the piece is reset and any dialog and highlight are
            // undone, so a later checkTriggered can start a piece again.
            if (m_runningTutorial != null)
            {
                m_runningTutorial.reset();
                m_runningTutorial = null;
                closeDialogs();
                resetHLBtn();
            }
        }

        #endregion

        protected override void OnUpdate()
        {
            checkExcute();
        }

        protected void checkExcute()
        {
            // A piece signals completion by returning true from excute, which frees the slot for
            // checkTriggered.
            if (m_runningTutorial != null && m_runningTutorial.excute())
            {
                m_runningTutorial = null;
            }
        }

        #region Dialogs
        public void showDialog(DialogType dialogType, Vector2 pos, string text, TutorialIcon icon, bool no_anim)
        {
            // All dialogs are hidden first, so at most one is visible.
            closeDialogs();
            int i_type = (int)dialogType;

            // An enum value outside the array or a null entry leaves everything closed. E.g. with
            // three Dialog children, DialogType value 3 shows nothing.
            if (m_dialogs != null && i_type >= 0 && i_type < m_dialogs.Length)
            {
                Dialog temp = m_dialogs[i_type];
                if (temp != null)
                {
                    m_dialogBg.gameObject.SetActive(true);
                    temp.show(pos, text, dialogType, icon,no_anim);
                    m_dialogOpen = true;
                    updateFgState();
                }
            }
        }

        /// <summary>
        /// highLightButton also writes this flag, so the most recent of the two calls decides
        /// whether clicks beneath the foreground are blocked.
        /// </summary>
        public void SetRaycast(bool param)
        {
            m_excludeOther = param;
            updateFgState();
        }

        public void closeDialogs()
        {
            if (m_dialogs != null)
                foreach (Dialog temp in m_dialogs)
                    temp.hide();

            // Touches m_dialogBg even when m_dialogs is null, so it relies on OnInitSelf having
            // found UI/BG.
            m_dialogBg.gameObject.SetActive(false);
            m_dialogOpen = false;
            updateFgState();
        }
        #endregion

        #region Buttons
        public void registerButton(string name, RectTransform _transform)
        {
            // Null arguments are ignored; a known name reuses its UIButton and calls initButton
            // with the new transform.
            if (_transform == null || name == null)
                return;

            UIButton btn = null;
            m_buttons.TryGetValue(name, out btn);

            if (btn == null)
            {
                btn = new UIButton(name, _transform);
                m_buttons.Add(name, btn);
            }
            else
                btn.initButton(name, _transform);
        }

        public UIButton getButton(string name)
        {
            if (name == null)
                return null;
            UIButton btn = null;
            m_buttons.TryGetValue(name, out btn);
            return btn;
        }

        public void unregisterButton(string name)
        {
            if (name == null)
                return;
            UIButton btn = null;
            m_buttons.TryGetValue(name, out btn);
            if (btn != null)
            {
                // The entry is removed before destroy is called on it; an unknown name does
                // nothing.
                m_buttons.Remove(name);
                btn.destroy();
            }
        }

        #endregion

        #region Highlight
        public void highLightButton(string name, Vector2 offset, bool excludeOther, ArrowDirection dir)
        {
            // Any previous highlight is undone first, even when the new name is null or not
            // registered.
            resetHLBtn();

            if (name == null)
                return;

            UIButton uiBtn = null;
            m_buttons.TryGetValue(name, out uiBtn);

            if (uiBtn != null && uiBtn.m_transform != null)
            {
                m_HLBtn = uiBtn.m_transform;

                m_HLB_parent = m_HLBtn.parent;

                Canvas canvas = m_HLBtn.GetComponentInParent<Canvas>();
                bool worldMode = false;
                Vector2 anchor;
                // With no worldCamera the button's anchoredPosition is used as is; otherwise its
                // world position is projected to screen pixels and scaled to this canvas. E.g.
                // screen point (960, 540) on a 1920x1080 screen with a 1280x720 canvas gives
                // anchor (640, 360).
                if (canvas.worldCamera == null)
                {
                    anchor = m_HLBtn.anchoredPosition;
                }
                else
                {
                    worldMode = true;

                    Vector2 canvas_size = m_canvas_rectform.rect.size;

                    Vector3 temp = canvas.worldCamera.WorldToScreenPoint(m_HLBtn.position);

                    anchor.x = temp.x / Screen.width * canvas_size.x;
                    anchor.y = temp.y / Screen.height * canvas_size.y;
                }



                // Saved before reparenting, because SetParent and the anchor changes below
                // overwrite them and resetHLBtn must restore them.
                m_HLBtnPos = m_HLBtn.anchoredPosition;
                m_HLBtnMax = m_HLBtn.anchorMax;
                m_HLBtnMin = m_HLBtn.anchorMin;


                // Read before SetParent and written back after it, so the button keeps its
                // localScale value under the new parent.
                Vector3 localScale = m_HLBtn.localScale;
                m_HLBtn.SetParent(m_dialogFg);

                // The projected anchor is measured from the canvas's lower-left corner, so anchors
                // at zero make anchoredPosition match it.
                if (worldMode)
                {
                    m_HLBtn.anchorMax = Vector2.zero;
                    m_HLBtn.anchorMin = Vector2.zero;
                }



                m_HLBtn.anchoredPosition = anchor;
                m_HLBtn.localScale = localScale;

                m_hLightBtn = true;
                updateFgState();

                

                // The ring is parented to the button so it follows it, placed at offset, and its
                // MoveAnim restarted for the arrow direction.
                m_round.gameObject.SetActive(true);
                m_round.SetParent(m_HLBtn);
                m_round.anchoredPosition = offset;
                m_round.GetComponent<MoveAnim>().RestTime(dir);

                m_excludeOther = excludeOther;
                // Applies the caller's excludeOther to the foreground's raycast blocking.
                updateFgState();

                // The same reset isBtnPressed performs after reporting a press, so an earlier
                // press is not counted for the highlight.
                uiBtn.resetPresseState();

                Debug.LogWarning("高亮显示按钮:" + name);
            }
            else
            {
                Debug.LogWarning("未能找到按钮:" + name);
            }
        }

        public void resetHLBtn()
        {
            if (m_HLBtn != null)
            {
                // The ring goes back under the foreground before the button leaves it, so it is
                // not carried to the button's original parent.
                m_round.SetParent(m_dialogFg);

                Vector3 localScale = m_HLBtn.localScale;
                m_HLBtn.SetParent(m_HLB_parent);

                m_HLBtn.anchorMax = m_HLBtnMax;
                m_HLBtn.anchorMin = m_HLBtnMin;
                m_HLBtn.anchoredPosition = m_HLBtnPos;
                m_HLBtn.localScale = localScale;

                m_hLightBtn = false;
                updateFgState();

                // Clearing the reference makes a second call do nothing.
                m_HLBtn = null;
            }
        }
        #endregion

        #region events
        public bool isBtnPressed(string btnName)
        {
            // Left and right come from the horizontal axis, not registered buttons: negative
            // counts as left, positive as right, zero as neither.
            if (btnName.Equals(Tutorial_Def.Btn_Left) ||
                btnName.Equals(Tutorial_Def.Btn_Right))
            {
                float h = CrossPlatformInputManager.AxisValue(Def.Key_Horizontal);
                if (h < 0 && btnName.Equals(Tutorial_Def.Btn_Left))
                {
                    return true;
                }
                else
                    if (h > 0 && btnName.Equals(Tutorial_Def.Btn_Right))
                    {
                        return true;
                    }
                return false;
            }

            if (btnName.Equals(Tutorial_Def.Btn_Weapon))
                return CrossPlatformInputManager.IsButtonPressed(Def.Key_Btn_Weapon);
            if (btnName.Equals(Tutorial_Def.Btn_Skill))
                return CrossPlatformInputManager.IsButtonPressed(Def.Key_Btn_Ability);

            // Other names go to registered buttons; a press is reset as soon as it is reported, so
            // each press satisfies one call.
            UIButton temp = getButton(btnName);
            if(temp!=null && temp.isPressed()){
                temp.resetPresseState();
                return true;
            }

            return false;
        }

        public bool passedMeters(float meters)
        {
            // True only when the user's vehicle has m_atLoop of at least 1 and its m_pathDis has
            // reached meters.
            return VehicleMaster.M_Inst.UserVehicle.m_atLoop >= 1 && VehicleMaster.M_Inst.UserVehicle.m_pathDis >= meters;
        }

        public bool hasWeapon()
        {
            return VehicleMaster.M_Inst.UserVehicle.m_weaponOperator.getSettledWeapon() != null;
        }

        public void increaseProcess()
        {
            // Raises the shared progress that checkTriggered passes to each piece, which may let
            // later pieces trigger.
            LevelMaster.M_TurorialProcess++;
        }

        #endregion

        #region Utilitys
        private void updateFgState()
        {
            // Blocking follows m_excludeOther, and the ring is shown only while a button is
            // highlighted.
            m_dialogFg.GetComponent<UnityEngine.UI.Image>().raycastTarget = m_excludeOther;
            m_round.gameObject.SetActive(m_hLightBtn);
        }

        #endregion
    }
}
