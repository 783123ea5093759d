/*
 * Places a portrait marker on screen for each AI vehicle near the player. OnInitSelf waits for
 * VehicleMaster, then clones the IconTemplate child once per AI vehicle into an IconShow keyed by
 * that vehicle. LateUpdate walks the race order every frame and decides for each vehicle whether
 * its icon shows, from path distance, rank and on-screen visibility. It then hands each icon to
 * IconShow.updatePos, which moves only the visible ones. Vehicles in front of the camera get a
 * small icon over them. Vehicles behind get a full-size icon pinned near the bottom edge, rotated
 * by their position and shrinking with distance.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Pro.Drive;
using Pro.Masters;
using UT = CYBEVIK.Math.CYBEVIK_TransformUtil;
using UnityEngine.UI;
using CYBEVIK.Asset;
using CYBEVIK.Math;
using System;
using CYBEVIK.Struct.Base;
using CYBEVIK.Struct;
using CYBEVIK.App;
using CYBEVIK.Math;

namespace Pro.UI
{
    public class AwatarIcons : CYBEVIK.Struct.Base.CYBEVIK_Behaviour
    {
        [SerializeField][Tooltip("头像图片列表")]
        GameObject m_portraitList;
        [SerializeField][Tooltip("图标列表")]
        IconShow[] m_iconsList;

        /// <summary>
        /// Size of this RectTransform, read once at init; centred viewport offsets are multiplied
        /// by it to get local positions.
        /// </summary>
        Vector2 m_roomRectSize;
        [SerializeField][Tooltip("能显示头像的最远距离，超出将隐藏")]
        public float m_maxDistance = 500;
        [SerializeField][Tooltip("能显示头像的最近距离，更近将隐藏")]
        public float m_minDistance = 30;

        /// <summary>
        /// One IconShow per AI vehicle; non-AI vehicles have no entry.
        /// </summary>
        private Dictionary<Vehicle, IconShow> m_vehiclePortraits = new Dictionary<Vehicle, IconShow>();
        protected override void OnPreInit()
        {
            base.OnPreInit();
        }

        protected override IEnumerator OnInitSelf()
        {
            // Polls once per frame until the vehicle manager exists and reports every vehicle
            // initialised, since the vehicle list and portrait IDs come from it.
            while (VehicleMaster.M_Inst == null || VehicleMaster.M_Inst.IsAllInited == false)
            {
                yield return null;
            }
            m_roomRectSize = GetComponent<RectTransform>().rect.size;
            List<IconShow> iconShowed = new List<IconShow>();
            List<Vehicle> allVehicles = VehicleMaster.M_Inst.AllVehicles;

            // The template stays inactive and only its clones are shown.
            Transform template = transform.FindChild("IconTemplate");
            template.gameObject.SetActive(false);
            for (int i = 0; i < allVehicles.Count; i++)
            {
                Vehicle v = allVehicles[i];
                if (v.m_isAI == false)
                    continue;
                // m_PortraitID is used as a child index into m_portraitList, and that child's
                // Image sprite becomes the portrait; with no list the icon gets no sprite.
                int id = v.m_PortraitID;
                Sprite spriteIcon = null;
                if (m_portraitList != null)
                {
                    Transform iconSprtieTrans = m_portraitList.transform.GetChild(id);
                    if (iconSprtieTrans != null)
                    {
                        Image img = iconSprtieTrans.GetComponent<Image>();
                        if (img != null)
                        {
                            spriteIcon = img.sprite;
                        }
                    }
                }

                IconShow iconShow = new IconShow(template.gameObject, spriteIcon, v.name);
                // Dictionary.Add throws if the same vehicle appears twice in AllVehicles.
                m_vehiclePortraits.Add(v, iconShow);
                iconShowed.Add(iconShow);
                iconShow.m_vehicle = v;
                
            }
            // Replaces whatever was assigned to m_iconsList in the inspector with the icons built
            // here.
            m_iconsList = iconShowed.ToArray();
            yield return null;
        }

        protected override void OnUpdate()
        {

        }

        protected override void OnFixedUpdate()
        {
        }
        protected void LateUpdate()
        {
            // Before init has finished the dictionary is still empty, so nothing is updated.
            if (!m_isAllInited)
                return;
            List<Vehicle> orderVehicles = VehicleMaster.M_Inst.m_orderedVehilces;
            Vehicle userVehicle = VehicleMaster.M_Inst.UserVehicle;
            // m_atRank is treated as one-based, so userRank is the player's zero-based index in
            // m_orderedVehilces.
            int userRank = userVehicle.m_weaponOperator.m_atRank - 1;

            
            // Example: a player in 5th place gives userRank 4 and firstShowVehicleCount 2. The
            // vehicles at indices 0 and 1 are always hidden, and those at 2 and 3 show only while
            // their LOD reports them not visible. Vehicles behind are limited by distance alone.
            int firstShowVehicleCount = Mathf.Max(userRank-2,0);
            int OrderVehicleCount = orderVehicles.Count;
            for (int i=0;i<OrderVehicleCount;i++)
            {
                Vehicle vehicle = orderVehicles[i];
                if (!vehicle.m_isAI)
                    continue;
                if (!m_vehiclePortraits.ContainsKey(vehicle))
                    continue;
                
                // The distance is the gap in travelled path length, so an icon can show only while
                // that gap lies between m_minDistance and m_maxDistance.
                float dis = Mathf.Abs(vehicle.m_pathDisTotal - userVehicle.m_pathDisTotal);
                if (dis > m_maxDistance || dis < m_minDistance || i< firstShowVehicleCount || (i<userRank && vehicle.m_lod.isVisible))
                    setIconVisible(vehicle, false);
                else setIconVisible(vehicle, true);
                
                // Called for every tracked vehicle, but it moves the icon only if it is actually
                // visible; that can differ from the request because IconShow may delay hiding.
                updateIconPos(vehicle, dis);
                
            }
        }

        protected void setIconVisible(Vehicle vehicle,bool visible)
        {
            m_vehiclePortraits[vehicle].setVisible(visible);
        }
        protected void updateIconPos(Vehicle vehicle, float distance)
        {
            IconShow iconShow = m_vehiclePortraits[vehicle];
            if (iconShow.m_isVisible)
            {
                Vector3 vPos = vehicle.m_position + vehicle.m_PathUpDir;

                iconShow.updatePos(vPos, m_roomRectSize,distance,m_maxDistance);
            }
        }


        

    }

    /// <summary>
    /// Owns one cloned icon container with its Icon image and its front and behind connector
    /// children, and moves, scales and rotates them on each updatePos.
    /// </summary>
    [Serializable]
    public class IconShow
    {
        GameObject m_iconContainer;
        Transform m_iconContainerTrans;
        public RectTransform m_iconTrans;
        public RectTransform m_connectFrontTrans;
        public RectTransform m_connectBehindTrans;

        public bool m_isVisible;
        protected Vector2 m_connectFrontSize;
        /// <summary>
        /// Last sign of the vehicle's depth along the camera forward: 1 in front, -1 behind, 0 on
        /// the camera plane. The icon scale is rewritten only when this sign changes.
        /// </summary>
        public int m_fontFlag;
        [NonSerialized][Tooltip("头像图标缩放后大小")]
        protected Vector2 m_iconSize;
        [NonSerialized][Tooltip("头像图标缩放倍率")]
        protected float m_scaleIcon = 0.3f;
        [NonSerialized][Tooltip("对应赛车")]
        public Vehicle m_vehicle;
        [NonSerialized][Tooltip("被攻击后旋转，当前的旋转角度")]
        public float m_rotateAngle;
        /// <summary>
        /// Grows while the icon is visible; setVisible will not hide an icon shown for less than
        /// 0.2, which stops flicker.
        /// </summary>
        [NonSerialized][Tooltip("避免闪烁，使用显示时间计数，设定最小显示时长")]
        public float m_showTimeTick;


        /// <summary>
        /// Bounds in centred viewport units for behind icons: x is clamped to ±0.3, and y is placed
        /// between -0.42 and -0.47.
        /// </summary>
        private float roomBoundX = 0.300f;
        private Vector2 roomBoundY = new Vector2(0.42f, 0.47f);
        public IconShow(GameObject template,Sprite iconSprite,string vehicleName="")
        {
            m_iconContainer = GameObject.Instantiate(template);
            m_iconContainer.name = "IconContainer_" + vehicleName;
            m_iconContainerTrans = m_iconContainer.transform;
            // The clone becomes a sibling of the template; the default SetParent keeps its world
            // position.
            m_iconContainerTrans.SetParent(template.transform.parent);

            m_connectFrontTrans = m_iconContainerTrans.FindChild("frontConnect") as RectTransform;
            m_connectFrontTrans.localScale = UT.Vector3_one;
            m_connectFrontSize = m_connectFrontTrans.rect.size;

            m_connectBehindTrans = m_iconContainerTrans.FindChild("behindConnect") as RectTransform;
            m_connectBehindTrans.localScale = UT.Vector3_one;


            m_iconTrans = m_iconContainerTrans.FindChild("Icon") as RectTransform;
            m_iconTrans.gameObject.SetActive(true);
            m_iconTrans.localScale = UT.Vector3_one * m_scaleIcon;
            m_iconTrans.GetComponent<Image>().sprite = iconSprite;
            // Icon size after scaling, e.g. a 100 by 100 rect gives 30 by 30.
            m_iconSize = m_iconTrans.rect.size * m_scaleIcon;

            m_iconContainer.SetActive(true);

            // m_isVisible is still false here, and refresh forces the children off so a new icon
            // starts hidden.
            setVisible(m_isVisible,true);
        }

        public void setVisible(bool visible,bool refresh=false)
        {
            // Hide requests are dropped until the icon has been shown for 0.2 of accumulated time,
            // unless refresh is set; show requests always pass.
            if (visible == false && m_showTimeTick < 0.2f && refresh==false)
                return;
            bool lastVisible = m_isVisible;
            if (m_isVisible != visible || refresh)
            {
                m_isVisible = visible;
                m_iconTrans.gameObject.SetActive(m_isVisible);
                m_connectFrontTrans.gameObject.SetActive(m_isVisible);
                m_connectBehindTrans.gameObject.SetActive(m_isVisible);
            }
            // The counter restarts only on a change from hidden to visible.
            if (!lastVisible && m_isVisible)
                m_showTimeTick = 0;
        }

        public void updatePos(Vector3 vPos,Vector2 roomRectSize, float distance, float maxDis)
        {
            if (!m_isVisible)
                return;
            // Grows by the fixed time step on each call.
            m_showTimeTick += CYBEVIK_App.fixedDeltaTime;
            Vector3 camDirPos = CameraControl.M_Inst.m_transform.position;
            Vector3 camDir = CameraControl.M_Inst.m_transform.forward;

            Vector3 posDif = vPos - camDirPos;
            float ndot1 = Vector3.Dot(posDif, camDir);
            // A point behind the camera would project mirrored, so it is shifted by twice its
            // depth along the camera forward. A depth of -5 adds 10, leaving the point at depth +5
            // in front.
            if (ndot1 < 0)
            {
                Vector3 add = -ndot1 * 2 * camDir;
                vPos = vPos + add;
            }
            int intDir = Math.Sign(ndot1);
            if (m_fontFlag != intDir)
            {
                m_fontFlag = intDir;
                // In front the icon is drawn at m_scaleIcon; behind, or exactly on the plane, it
                // is drawn at full size.
                if (intDir > 0)
                {
                    m_iconTrans.localScale = UT.Vector3_one*m_scaleIcon;
                }
                else
                {    
                    m_iconTrans.localScale = UT.Vector3_one;
                }
            }

            updateShowConnect(m_fontFlag > 0);

            Vector3 v2 = CameraControl.M_Inst.m_cameraDistant.WorldToViewportPoint(vPos);
            // Recentres the viewport so the screen centre is (0,0) and each axis runs from -0.5 to
            // 0.5.
            v2.x -= 0.5f;
            v2.y -= 0.5f;
            float scaleIcon = 1.0f;
            // Example for a vehicle behind, 250 units away with maxDis 500: the ratio 0.5 puts y
            // at -0.445 and sets the container scale to 0.5, and the scale never drops below 0.1.
            if (m_fontFlag <= 0)
            {
                float valx = Mathf.Abs(v2.x);
                valx = Mathf.Clamp(valx, 0, roomBoundX);
                v2.x = valx * Mathf.Sign(v2.x);
                scaleIcon = distance / (maxDis);

                float valy = Mathf.Lerp(roomBoundY.x, roomBoundY.y, Mathf.Clamp01(scaleIcon));
                scaleIcon = Mathf.Clamp(1 - scaleIcon, 0.1f, 1);
                v2.y = -valy;
            }
            Vector3 screenPos = new Vector3(roomRectSize.x * v2.x, roomRectSize.y * v2.y, 0);
            screenPos.z = 0;
            if (m_fontFlag > 0)
                setFrontIconPos(screenPos);
            else
                setBehindIconPos(screenPos, scaleIcon);

            // An attack sets the angle to 1 so the spin block runs. Each call adds 720 times the
            // fixed step, e.g. 14.4 degrees at 0.02. On reaching 360 the angle returns to 0, which
            // leaves the icon upright and ends the spin.
            if (m_vehicle.m_weaponOperator.m_attacked)
            {
                m_rotateAngle = 1;
            }
            if (m_rotateAngle != 0)
            {
                m_rotateAngle += CYBEVIK_App.fixedDeltaTime * 720;
                if (m_rotateAngle >= 360)
                    m_rotateAngle = 0;
                m_iconTrans.localEulerAngles = UT.Vector3_forward * m_rotateAngle;
            }
            
        }
        
        /// <summary>
        /// Keeps exactly one connector active, front while the vehicle is ahead of the camera and
        /// behind otherwise, calling SetActive only on a change.
        /// </summary>
        private void updateShowConnect(bool front)
        {
            bool showFront = front;
            bool showBehind = !showFront;
            if (m_connectFrontTrans.gameObject.activeSelf != showFront)
                m_connectFrontTrans.gameObject.SetActive(showFront);
            if (m_connectBehindTrans.gameObject.activeSelf != showBehind)
                m_connectBehindTrans.gameObject.SetActive(showBehind);
        }

        protected void setFrontIconPos(Vector3 screen_pos)
        {
            Vector3 screenPos = screen_pos;
            // Offsets the container by the front connector's size on both axes, and resets scale
            // and rotation in case it was last placed as a behind icon.
            screenPos.x += m_connectFrontSize.x;
            screenPos.y += m_connectFrontSize.y;

            m_iconContainerTrans.localPosition = screenPos;
            m_iconContainerTrans.localScale = UT.Vector3_one;
            m_iconContainerTrans.localEulerAngles = UT.Vector3_zero;
        }
        
        protected void setBehindIconPos(Vector3 screen_pos,float scale)
        {
            m_iconContainerTrans.localPosition = screen_pos;
            m_iconContainerTrans.localScale = UT.Vector3_one * scale;
            // Atan2(x, y) measures the angle from the positive y axis, which is then remapped:
            // (100, -100) gives 135 and then 45, while (-100, -100) gives -135 and then 315.
            float angle = Mathf.Atan2(screen_pos.x, screen_pos.y) * Mathf.Rad2Deg;
            angle = 180 - Mathf.Abs(angle) * Mathf.Sign(screen_pos.x);
            // Only z is replaced; x and y are taken from the behind connector's own rotation.
            Vector3 m_connectRotate = m_connectBehindTrans.localEulerAngles;
            m_connectRotate.z = angle;

            m_iconContainerTrans.localEulerAngles = m_connectRotate;
        }
    }
}
