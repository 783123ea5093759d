/*
 * Approximates an object as an oriented box built from a mesh's bounds and answers physics ray
 * queries from it. setMesh stores the bounds' center and half sizes. updatePosition takes the
 * position, rotation, down direction and velocity from a Transform, then recomputes fourteen box
 * points (eight corners and six face centers) as rotated offsets from the center. The queries cast
 * rays from those points: forward along the velocity to find obstacles, and downward from points
 * raised by m_uplift to find ground within m_maxGroundDeep. updatePosition must run before the
 * queries so that the points follow the object.
 */
using UnityEngine;

namespace CYBEVIK.Physical
{
    /*
        一种包围盒模拟，由于性能考虑， matrix 的参数设置都为nonuniform的，为了支持旋转同时考虑碰撞检测的快速性
        1. 四棱柱 不考虑y轴发生碰撞的可能，即 y轴大小没用
        2. 圆柱 用四棱柱代替吧
    */
    public class CYBEVIK_Collider
    {
        protected Vector3 m_center; // Mesh 模型中心点
        protected Vector3 m_extends; // Mesh 模型参数
        protected int m_collisionLayerMask; // 碰撞盒预包含图层蒙版
        protected int m_groundLayerMask; // 地面图层蒙版
        protected float m_maxGroundDeep; // 物体碰撞最大深度
        protected float m_uplift; // 向上跃起
        public float checkFrontExtend = 1.0f; // 当前持有速度无法碰撞，则给一个碰撞模拟，在粒子的速度不等同于每帧须走的速度时，有帮助
        protected Vector3 m_front_left_top; // 面向对象（运动方向），左上角定点
        protected Vector3 m_front_left_btm; // 面向对象（运动方向），左下角定点
        protected Vector3 m_front_right_top; // 面向对象（运动方向），右上角定点
        protected Vector3 m_front_right_btm; // 面向对象（运动方向），右下角定点
        protected Vector3 m_back_left_top; // 后侧对象（运动方向反向），左上角定点
        protected Vector3 m_back_left_btm; // 后侧对象（运动方向反向），左下角定点
        protected Vector3 m_back_right_top; // 后侧对象（运动方向反向），右上角定点
        protected Vector3 m_back_right_btm; // 后侧对象（运动方向反向），右下角定点
        protected Vector3 m_front_center; // 面向对象（运动方向），中心点，一般用于发射位于中心的碰撞射线
        protected Vector3 m_back_center; // 背面的中心
        protected Vector3 m_left_center; // 左侧的中心
        protected Vector3 m_right_center; // 右侧的中心
        protected Vector3 m_top_center; // 顶部的中心
        protected Vector3 m_btm_center; // 底部的中心
        protected Quaternion m_rotation = Quaternion.identity; // 当前包含盒的旋转状态
        protected Vector3 m_position; // 当前包含盒的位置状态
        protected Vector3 m_velocity; // 当前物体速度
        protected float m_velocitySize; // 当前物体速度大小
        protected Vector3 m_velocityDir; // 当前物体速度方向
        protected Vector3 m_downDir; // 当前物体重力方向
        protected RaycastHit m_hitInfo; // 碰撞检测返回值

        /*
            setMesh 初始化包含盒参数
        */
        public void setMesh(Mesh mesh)
        {
            if (mesh != null)
            {
                // Bounds are in the mesh's local space; the points stay unrotated until
                // updatePosition supplies a rotation.
                this.m_center = mesh.bounds.center;
                this.m_extends = mesh.bounds.extents;

                this.refreshPos();
            }
        }

        public int GroundLayerMask
        {
            get
            {
                return this.m_groundLayerMask;
            }

            set
            {
                this.m_groundLayerMask = value;
            }
        }

        public int CollisionLayerMask
        {
            get
            {
                return this.m_collisionLayerMask;
            }

            set
            {
                this.m_collisionLayerMask = value;
            }
        }

        public float GroundDeep
        {
            get
            {
                return this.m_maxGroundDeep;
            }

            set
            {
                this.m_maxGroundDeep = value;
            }
        }

        public float Uplift
        {
            get
            {
                return this.m_uplift;
            }

            set
            {
                this.m_uplift = UnityEngine.Mathf.Abs(value);
            }
        }

        /*
            refreshPos 更新点
        */
        protected void refreshPos()
        {
            {
                // The signs pick a side on each axis: x -1 is left and +1 right, y -1 bottom and
                // +1 top, z -1 back and +1 front, with 0 for the middle. For example, extents (1,
                // 0.5, 2) with no rotation put front-left-top at (-1, 0.5, 2).
                this.m_front_left_top = this.centerOffset(-1, 1, 1);
                this.m_front_left_btm = this.centerOffset(-1,-1, 1);
                this.m_front_right_top = this.centerOffset(1, 1, 1);
                this.m_front_right_btm = this.centerOffset(1,-1, 1);

                this.m_back_left_top = this.centerOffset(-1, 1,-1);
                this.m_back_left_btm = this.centerOffset(-1,-1,-1);
                this.m_back_right_top = this.centerOffset(1, 1,-1);
                this.m_back_right_btm = this.centerOffset(1,-1,-1);

                this.m_front_center = this.centerOffset(0, 0, 1);
                this.m_back_center = this.centerOffset(0, 0, -1);
                this.m_left_center = this.centerOffset(-1, 0, 0);
                this.m_right_center = this.centerOffset(1, 0, 0);
                this.m_top_center = this.centerOffset(0, 1, 0);
                this.m_btm_center = this.centerOffset(0, -1, 0);
            }
        }

        private Vector3 centerOffset(float sx, float sy, float sz)
        {
            // Extents are already half sizes, so they place the points on the box surface
            // directly.
            Vector3 center = new Vector3(sx*this.m_extends.x, sy*this.m_extends.y, sz*this.m_extends.z);
            if (this.m_rotation!=Quaternion.identity)
                center = this.m_rotation * center;
            return center;
        }

        /*
            updatePosition 更新运动方向
        */
        public void updatePosition(Transform _transform, Vector3 vel)
        {
            this.m_position = _transform.position;
            this.m_velocity = vel;
            // Direction and size are stored separately so the forward check can cast along the
            // direction while limiting hits by speed.
            this.m_velocityDir = this.m_velocity.normalized;
            this.m_velocitySize = this.m_velocity.magnitude;
            this.m_rotation = _transform.rotation;
            this.m_downDir = -_transform.up;

            this.refreshPos();
        }

        /*
            checkCollision_Front 前方碰撞检测
        */
        public RaycastHit checkCollision_Front()
        {   
            // The corners are tried in this order and the first close hit wins; the empty branches
            // only end the chain. m_hitInfo is left holding that hit, or a default hit with a null
            // collider when none of the four hits.
            if (this.checkCollision_Ahead(this.m_front_left_top))
            { }
            else if (this.checkCollision_Ahead(this.m_front_left_btm))
            { }
            else if (this.checkCollision_Ahead(this.m_front_right_top))
            { }
            else if (this.checkCollision_Ahead(this.m_front_right_btm))
            { }

            return this.m_hitInfo;
        }

        private bool checkCollision_Ahead(Vector3 pos)
        {
            // 查找范围稍微扩大
            Vector3 ahead = (this.m_velocitySize+this.checkFrontExtend)*this.m_velocityDir;
            // The ray starts at the corner offset added to the world position and the mesh center.
            Vector3 aWorldPos = this.m_position + this.m_center+pos;
            Ray ray = new Ray(aWorldPos, ahead);
            
            // The ray itself is unlimited; only hits closer than the speed plus checkFrontExtend
            // count. For example, speed 2 with the default extension of 1 accepts hits within 3
            // units.
            Physics.Raycast(ray, out this.m_hitInfo, float.MaxValue, this.m_collisionLayerMask, QueryTriggerInteraction.Ignore);

            if (this.m_hitInfo.collider != null)
            {
                Vector3 hitPoint = this.m_hitInfo.point;
                Vector3 dis = hitPoint - aWorldPos;

                if (dis.magnitude < ahead.magnitude)
                    return true;
            }
            
            // A missing or too-distant hit is cleared so that the caller cannot take a far hit for
            // a collision.
            this.m_hitInfo = new RaycastHit();

            return false;
        }

        /*
            getGroundHeight_FB 获取前后方向的地面高度
        */
        public void getGroundHeight_FB(out float front, out float back)
        {
            // 获取前方左上角点的地面的高度
            front = this.getGroundHeight(this.m_front_left_top);

            // 获取后方左上角点的地面的高度
            back = this.getGroundHeight(this.m_back_left_top);
        }

        private float getGroundHeight(Vector3 pos)
        {
            // The start is lifted by m_uplift along world y so that ground slightly above the
            // point is still found, while the ray follows the object's own down direction for up
            // to m_maxGroundDeep.
            Vector3 checkPos = this.m_position+pos;
            checkPos.y += this.m_uplift;
            Ray ray = new Ray(checkPos, this.m_downDir);
            RaycastHit hitInfo;
            Physics.Raycast(ray, out hitInfo, this.m_maxGroundDeep, this.GroundLayerMask, QueryTriggerInteraction.Ignore);

            if (hitInfo.collider != null)
                return hitInfo.point.y;

            // float.MinValue marks that no ground was found within range.
            return float.MinValue;
        }

        /*
            getCenterDownHit 获取中心方向的碰撞信息
        */
        public RaycastHit getCenterDownHit()
        {
            // Unlike getGroundHeight, this casts straight down in world space and returns the
            // whole hit, whose collider is null when nothing is hit.
            Vector3 center = this.m_position + this.m_center;
            center.y += this.m_uplift;
            Ray ray = new Ray(center, -Vector3.up);
            RaycastHit hitInfo;
            Physics.Raycast(ray, out hitInfo, this.m_maxGroundDeep, this.m_groundLayerMask, QueryTriggerInteraction.Ignore);
            return hitInfo;
        }

        public RaycastHit getFrontDownHit(float m_offset)
        {
            Vector3 offset = Vector3.zero;
            // A nonzero offset moves the sample point along the direction of the front face
            // center; 0.5 samples half a unit beyond the front face, and a negative value moves it
            // back.
            if (m_offset != 0)
                offset = this.m_front_center.normalized * m_offset;
                
            Vector3 front = this.m_position + this.m_front_center+offset;
            front.y += this.m_uplift;
            Ray ray = new Ray(front, -Vector3.up);
            RaycastHit hitInfo;
            Physics.Raycast(ray, out hitInfo, this.m_maxGroundDeep, this.m_groundLayerMask, QueryTriggerInteraction.Ignore);
            return hitInfo;
        }

        public RaycastHit getFrontDownHit()
        { return getFrontDownHit(0); }

        /*
            getMatchEulerX 获取对齐平面地面的偏移
        */
        public float getMatchEulerX(Vector3 noarmal)
        {
            // The axis is horizontal and perpendicular to the motion, and turning the ground
            // normal 90 degrees about it tips the normal into the slope along the motion. For flat
            // ground (normal up) with motion along +z, the axis is +x and the normal turns to +z,
            // so the pitch comes out as 0.
            Vector3 crossV = Vector3.Cross(Vector3.up, this.m_velocity);
            Quaternion q = Quaternion.AngleAxis(90, crossV);

            Vector3 axis = q*noarmal;

            Quaternion loot = CYBEVIK.Math.CYBEVIK_Math.LookRotation(axis);
            float eulerX = loot.eulerAngles.x;
            return eulerX;
        }
    }
}
