/*
 * Static helpers for finding, creating, listing and reparenting scene nodes, plus a few component
 * and UI conveniences. Most lookups use the lazily cached TopRoot transform when given a null
 * parent, so they search under that node rather than the whole scene. Find is the base lookup.
 * FindOrCreate, FindFromParent and the private IN_Match path walker all build on it, and the
 * public Match methods wrap IN_Match with a play-mode check and a warning log. ListChildren shares
 * one static list across calls that pass no list, so its result stays valid only until the next
 * such call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using CYBEVIK.CrossPlatformInput;
using CYBEVIK.Asset;
using CYBEVIK.UI;
using CYBEVIK.Util.Debuger;

namespace CYBEVIK.Struct.Base
{
    // 节点操作类
    public static class CYBEVIK_NodeUtil
    {
        public const string TopRoot_Name = "TopRoot";

        /// <summary>
        /// Cache for TopRoot. A destroyed node compares equal to null under Unity's overloaded
        /// equality, so the getter searches again after the root is destroyed.
        /// </summary>
        static private Transform M_TopRoot;
        /// <summary>
        /// The name search runs only on first use or after the cached node is gone. GameObject.Find
        /// sees only active objects, so an inactive TopRoot yields null. The setter lets a caller
        /// pin a root without any name search.
        /// </summary>
        static public Transform TopRoot {
            get {
                if (M_TopRoot == null) {
                    GameObject topRootGO = GameObject.Find(TopRoot_Name);
                    if (topRootGO != null) {
                        M_TopRoot = topRootGO.transform;
                    }
                }
                return M_TopRoot; 
            } 
            set { M_TopRoot = value; }
        }

        //-------------------------------------------找Component----------------
        static public T GetComponentInChildren<T>(Component component) where T : UnityEngine.Object
        {
            // Searches this object and all its descendants, inactive ones included, and prefers a
            // component whose runtime type is exactly T over a subclass. For example, with T as
            // Selectable and a Button found before a plain Selectable, the plain Selectable is
            // returned. Without an exact match, the first result in hierarchy order is returned.
            if (component == null) return null;
            T[] comes = component.GetComponentsInChildren<T>(true);
            System.Type searchType = typeof(T);
            foreach (T com in comes)
            {
                if (com.GetType().Equals(searchType))
                {
                    return com;
                }
            }
            if (comes.Length > 0)
            {
                return comes[0];
            }
            return null;
        }
        /// <summary>
        /// The type name must be the full name with its namespace, as the string form of
        /// typeof(AudioSource) gives. Transform and RectTransform are answered from the transform
        /// itself, and the RectTransform cast yields null on a plain Transform. Any other name goes
        /// through Unity's string-based GetComponent.
        /// </summary>
        static public Component GetComponent(Transform _transform, string targetTypeName)
        {
            Component com = null;
            if (targetTypeName.Equals(typeof(AudioSource).ToString()))
            {
                com = _transform.GetComponent<AudioSource>();
            }
            else if (targetTypeName.Equals(typeof(Transform).ToString()))
            {
                com = _transform;
            }
            else if (targetTypeName.Equals(typeof(RectTransform).ToString()))
            {
                com = _transform as RectTransform;
            }
            else
            {
                com = _transform.GetComponent(targetTypeName);
            }
            return com;
        }

        //-------------------------------Find----------------
        static public Transform Find(string name, Transform parent, bool seachAll, bool warning)
		{
			// The parent is tried first, or TopRoot when the parent is null. Transform.Find
			// matches direct children by name, accepts '/'-separated paths and also reaches
			// inactive children.
			Transform find = null;
			
			//------------简单的先查找Parent-------------
            if (parent == null) parent = TopRoot;
			if (parent != null)
			{
				find = parent.Find(name);
			}
			
			//------------没有线全局查找------------------
			if(find == null && seachAll)
			{
				// This global fallback runs only when seachAll is set. GameObject.Find scans the
				// whole scene but skips inactive objects.
				GameObject go = GameObject.Find(name);
				if(go != null)
				{
					find = go.transform;
				}				
			}

            //------------未找到------------
            if (find == null && warning)
            {
                return null;
            }
			
			return find;
		}
        /// <summary>
        /// The shorter overloads default to searching only under the parent (or TopRoot), with no
        /// global fallback.
        /// </summary>
        static public Transform Find(string name, Transform parent, bool seachAll)
        {
            return Find(name, parent, seachAll, true);
        }
        static public Transform Find(string name, Transform parent)
        {
            return Find(name, parent, false, true);
        }
        static public Transform Find(string name)
        {
            return Find(name, null, false, true);
        }

        /// <summary>
        /// Looks only under the parent or TopRoot, never globally. A missing node leaves everything
        /// untouched and returns null.
        /// </summary>
        static public Transform FindAndSetActive(Transform parent, bool active, string name)
        {
            var trans = CYBEVIK_NodeUtil.Find(name, parent);
            if(trans!=null)
            {
                trans.gameObject.SetActive(active);
            }
            return trans;
        }

        /// <summary>
        /// Walks a '/'-separated path one segment at a time, creating each missing node. For
        /// example, "UI/Panel/Item" resolves or creates UI under parent, then Panel under UI, then
        /// Item under Panel, and returns Item.
        /// </summary>
        static public Transform FindOrCreate(string name, Transform parent)
        {
            int first = name.IndexOf("/");
            if(first>=0)
            {
                var parentName = name.Substring(0, first);
                var newName = name.Substring(first + 1, name.Length - (first+1));
                Transform found = FindOrCreate(parentName, parent);
                if(found!=null)
                {
                    return FindOrCreate(newName, found);
                }
            }
            // A single segment arrives here, and a missing node is created as a new empty
            // GameObject.
            if (parent == null) parent = TopRoot;
            var trans = Find(name, parent);
			if (trans==null)
			{
                trans = new GameObject() { name = name }.transform;
                // A null parent, when TopRoot could not be found, leaves the new node at the scene root.
                trans.parent = parent;
			}
            return trans;
        }
        static public Transform FindOrCreate(string name)
        {
            return FindOrCreate(name, null);
        }

        /// <summary>
        /// Lets callers pass a path that repeats the parent's own name. With parent "Canvas", the
        /// path "Canvas/Panel/Button" is trimmed to "Panel/Button", and the name "Canvas" alone
        /// returns the parent itself.
        /// </summary>
        static public Transform FindFromParent(string name, Transform parent, bool seachAll, bool warning)
        {
			
			if(parent!=null)
			{
				if(parent.name.Equals(name))
				{
					return parent;
				}
				string parentPrefix = parent.name+"/";
				if(name.StartsWith(parentPrefix))
				{
					name = name.Substring(parentPrefix.Length);
				}
			}
			return Find(name, parent, seachAll, warning);
		}
        static public Transform FindFromParent(string name, Transform parent, bool seachAll)
        {
            return FindFromParent(name, parent, seachAll, true);
        }
        /// <summary>
        /// This two-argument overload is an extension method on string.
        /// </summary>
        static public Transform FindFromParent(this string name, Transform parent)
        {
            return FindFromParent(name, parent, false, true);
        }
        static public Transform FindFromParent(string name)
        {
            return FindFromParent(name, null, false, true);
        }

        
        //-------------------------MATCH--------------
        static private Transform IN_MatchFuzzy(string path, Transform nodeParent, bool includeInactive)
        {
            // Tries the path under each direct child in child order and returns the first hit.
            // This matches the path one level below nodeParent, whatever that level's node is
            // named.
            if (nodeParent == null) nodeParent = TopRoot;
			
			for(int i=0; i < nodeParent.childCount; ++i)
			{
				Transform child = nodeParent.GetChild(i);
				
				Transform rst = IN_Match(path, child, includeInactive);
				if(rst!=null)
				{
					return rst;
				}
            }
            return null;
        }
        static private Transform IN_MatchFuzzy(string path, Transform nodeParent)
        {          
            return IN_MatchFuzzy(path, nodeParent, true);
        }
		
        static private Transform IN_Match(string path, Transform nodeParent, bool includeInactive)
        {
			// Resolves a '/'-separated path one segment at a time via Find, recursing with the
			// rest of the path under each node found.
			if(path==null)
			{
				return null;
			}
            if (nodeParent == null) nodeParent = TopRoot;
			
            //---------处理子类-------------
            string name = path;
            string subPath = null;
            // Only the first '/' is split here, and recursion handles the remainder. A trailing
            // '/' leaves subPath null, so "Panel/" matches like "Panel".
            int first = path.IndexOf("/");

            if (first >= 0)
            {                
                name = path.Substring(0, first);
                if (first + 1 < path.Length)
                {
                    subPath = path.Substring(first + 1, path.Length - (first+1));
                }
            }
            if(first>=0)
            {
                // An empty, "." or ".." leading segment acts as a wildcard for exactly one level,
                // and none of them moves up to a parent. For example, "./Button" under Canvas
                // returns Canvas/X/Button for the first child X that has a Button.
                if( name.Equals(string.Empty) || name.Equals(".") || name.Equals("..") )
                {
                    return IN_MatchFuzzy(subPath, nodeParent, includeInactive);
                }
            }
            
			Transform find = Find(name, nodeParent, false);
            if (subPath != null)
            {
                return IN_Match(subPath, find, includeInactive);
            }
			// The active check applies to the final node only, so inactive intermediate nodes are
			// still walked. activeInHierarchy also hides a node whose ancestor is inactive.
			if(!includeInactive && find!=null && !find.gameObject.activeInHierarchy)
			{
				find = null;
			}
            return find;
        }
        static private Transform IN_Match(string path, Transform nodeParent)
        {
            return IN_Match(path, nodeParent, true);
        }
        static private Transform IN_Match(string path)
        {
            return IN_Match(path, null, true);
        }

        /// <summary>
        /// Returns null when the path does not resolve, and through Match that includes every call
        /// made outside play mode.
        /// </summary>
        static public T MatchComponent<T>(string path, Transform nodeParent, bool includeInactive) where T : Component
        {
            var trans = Match(path, nodeParent,includeInactive);
            if (trans != null)
            {
                return trans.GetComponent<T>();
            }   
            return null;
        }
        static public T MatchComponent<T>(string path, Transform nodeParent) where T : Component
        {
            return MatchComponent<T>(path, nodeParent, true);
        }
        static public T MatchComponent<T>(string path) where T : Component
        {
            return MatchComponent<T>(path, null);
        }

        static public Transform Match(string path, Transform nodeParent, bool includeInactive)
        {
			// Outside play mode nothing is searched and null is returned. A failed match logs a
			// warning that includes the path.
			if(!Application.isPlaying)
			{
				return null;
			}
           Transform rst = IN_Match(path, nodeParent, includeInactive);
			if (rst == null)
			{
				CYBEVIK_Debug.LogWarning("can't Math:"+path);
			}
			return rst;
        }
        static public Transform Match(string path, Transform nodeParent)
        {
            return Match(path, nodeParent, true);
        }
        static public Transform Match(string path)
        {
			return Match(path, null, true);
        }

        /// <summary>
        /// Builds the path from just below parent down to node. For example, Button under Panel
        /// under Canvas, with parent Canvas, gives "Panel/Button". With a null parent, or one that
        /// is not an ancestor, the path runs up to and includes the scene root.
        /// </summary>
        static private string getRelName(Transform node, Transform parent)
        {
			if(node == null)
			{
				return null;
			}
            string name = node.name;
            if (node.parent == null || (parent != null && parent.Equals(node.parent)))
            {
                return name;
            }
            else
            {
                string parentPath = getRelName(node.parent, parent);
                return parentPath + "/" + name;
            }
        }
        static private string getRelName(Transform node)
        {
            return getRelName(node, null);
        }

        //--------------------ListChildren-------------------------
        static private List<Transform> M_ChildrenList = new List<Transform>();
        /// <summary>
        /// Fills a list with the direct children of parent (TopRoot if null), skipping those whose
        /// activeSelf is false unless includeInactive is set. Without a caller list it reuses the
        /// static M_ChildrenList. Any later call that also passes no list, including those from
        /// ListChildrenGO and ListComponenetsInChildren, overwrites that result, so a caller must
        /// copy it to keep it.
        /// </summary>
        static public List<Transform> ListChildren(Transform parent, bool includeInactive, List<Transform> list)
        {
            if (parent == null) parent = TopRoot;
            if (list == null) list = M_ChildrenList;
			
			list.Clear();

            int num = parent.childCount;
			for(int i=0; i < num; ++i)
			{
				Transform child = parent.GetChild(i);
				if (includeInactive || child.gameObject.activeSelf)
				{
					list.Add(child);
				}
			}

            return list;
        }
        static public List<Transform> ListChildren(Transform parent, bool includeInactive)
        {
            return ListChildren(parent, includeInactive, null);
        }
        static public List<Transform> ListChildren(Transform parent)
        {
            return ListChildren(parent, true, null);
        }

        static public List<GameObject> ListChildrenGO(Transform parent)
        {
            // The shared list is copied into a new one right away, so the caller never holds the
            // list that ListChildren reuses.
            var trans_list = ListChildren(parent);
            var go_list = new List<GameObject>();
            foreach (var node in trans_list)
            {
                go_list.Add(node.gameObject);
            }
            return go_list;
        }
        static public List<GameObject> ListChildrenGO_Recursive(Transform parent)
        {
            var go_list = new List<GameObject>();
            if (parent != null)
            {
                // Without the includeInactive argument this collects only active descendants. The
                // result also contains parent itself, which is removed below.
                var trans_list = parent.GetComponentsInChildren<Transform>();
                foreach (var node in trans_list)
                {
                    go_list.Add(node.gameObject);
                }
                var mygo = parent.gameObject;
                if (go_list.Contains(mygo)) go_list.Remove(mygo);
            }
            return go_list;
        }

        /// <summary>
        /// Checks direct children only and adds at most one T per child, the first that
        /// GetComponent returns. A given list is cleared first; otherwise a new list is made.
        /// </summary>
        static public List<T> ListComponenetsInChildren<T>(Transform parent, bool includeInactive, List<T> list) where T : Component
        {
            var childTrans = ListChildren(parent, includeInactive);
            if (list != null)
            {
                list.Clear();
            }
            else
            {
                list = new List<T>();
            }
            foreach (var childTran in childTrans)
            {
                var childCtrl = childTran.GetComponent<T>();
                if (childCtrl != null)
                {
                    list.Add(childCtrl);
                }
            }
            return list;
        }
        static public List<T> ListComponenetsInChildren<T>(Transform parent, bool includeInactive) where T : Component
        {
            return ListComponenetsInChildren<T>(parent, includeInactive, null);
        }
        static public List<T> ListComponenetsInChildren<T>(Transform parent) where T : Component
        {
            return ListComponenetsInChildren<T>(parent, true, null);
        }

        // ---------------set Parent 
        static public void SetParent(Transform child, Transform parent)
        {
            if (child == null) return;
            // A null parent falls back to TopRoot. Transform.SetParent keeps the world position by
            // default.
            if (parent == null)
			{
                parent = TopRoot;
			}
            child.SetParent(parent);
        }

        //-----------create Child---
        static public Transform Create(string name, Transform parent)
        {
            GameObject go = new GameObject();
            Transform child = go.transform;
            // Unlike FindOrCreate, this does not replace a null parent with TopRoot, so the node
            // stays at the scene root.
            child.parent = parent;
            child.name = name;
            return child;
        }

        //------------coding tools---------------------
        static public string FullHieraychyPath(this Transform _transform)
        {
            // Returns the full path from the scene root, such as "Canvas/Panel/Button". A null
            // transform gives an empty string.
            if (_transform == null) return string.Empty;
            if (_transform.parent == null) return _transform.name;
            return FullHieraychyPath(_transform.parent) + "/" + _transform.name;
        }
        /// <summary>
        /// Climbs the parent links and returns the root transform, or null for a null input.
        /// </summary>
        static public Transform TopParent(this Transform _transform)
        {
            Transform parent= null;
            while(_transform!=null)
            {
                parent = _transform;
                _transform = parent.parent;
            }
            return parent;
        }

        static public T CreateComponent<T>(GameObject _gameobject) where T : MonoBehaviour
        {
            // Returns the existing T or adds one, so a call adds at most one component.
            T rst = _gameobject.GetComponent<T>();
            if (rst == null)
            {
                rst = _gameobject.AddComponent<T>();
            }
            return rst;
        }
        static public void DestroyComponent<T>(GameObject _gameobject) where T : MonoBehaviour
        {
            T rst = _gameobject.GetComponent<T>();
            if(rst!=null)
            {
                // Object.Destroy is deferred until the end of the frame, so the component can
                // still be reached for the rest of this frame.
                GameObject.Destroy(rst);
            }
        }

        /// <summary>
        /// Deactivates every child, then activates only the one at activeChildID. With three
        /// children and ID 1, only the second stays active; an out-of-range ID such as -1 leaves
        /// all of them hidden. SetActive is called only when a child's state actually changes.
        /// </summary>
        static public void setChildActive(this Transform parentTrans, int activeChildID)
        {
            if (parentTrans == null) return;
            for (int i = 0; i < parentTrans.childCount; ++i)
            {
                Transform child = parentTrans.GetChild(i);
                if(child.gameObject.activeSelf)
                {
                    child.gameObject.SetActive(false);
                }
            }
            if (activeChildID < 0 || activeChildID >= parentTrans.childCount) return;
            Transform activeTrans = parentTrans.GetChild(activeChildID);
            if (!activeTrans.gameObject.activeSelf)
            {
                activeTrans.gameObject.SetActive(true);
            }
        }

        static public GameObject CloneGameObject(GameObject game_object, Vector3 pos=default(Vector3), Quaternion qut=default(Quaternion), string newName=null)
        {
            if (game_object == null) return null;
            // default(Quaternion) is all zeros, which is not a valid rotation, so the default
            // argument is replaced with identity.
            if (qut.Equals(default(Quaternion))) qut = Quaternion.identity;
            var clone_go = GameObject.Instantiate(game_object, pos, qut) as GameObject;
            // Instantiate appends the 7-character "(Clone)". When no name is given this suffix is
            // stripped, so "Enemy(Clone)" becomes "Enemy", while a name that is exactly "(Clone)"
            // is kept as is.
            if (newName == null && clone_go.name.Length > 7 && clone_go.name.EndsWith("(Clone)"))
            {
                newName = clone_go.name.Substring(0, clone_go.name.Length - 7);
            }
            if (newName != null)
            {
                clone_go.name = newName;
            }
            return clone_go;
        }

        #region UI 功能函数
        /// <summary>
        /// Zeroing both offsets makes the rect match its anchor area exactly, so with anchors at
        /// the parent's corners it fills the parent. The scale is reset to one.
        /// </summary>
        static public void restRectTransform(RectTransform _transform)
        {
            _transform.anchoredPosition = Vector2.zero;
            _transform.offsetMax = Vector2.zero;
            _transform.offsetMin = Vector2.zero;
            _transform.localScale = new Vector3(1, 1, 1);
        }

        /// <summary>
        /// Looks up buttonName relative to this node and adds the action to its onClick. A missing
        /// node or Button is silently ignored. Listeners accumulate, so two calls run the action
        /// twice per click.
        /// </summary>
        static public void addButtonEvent(this Transform _transform, string buttonName, System.Action action)
        {
            if (_transform == null) return;

            Transform buttonArea = _transform.Find(buttonName);
            if (buttonArea == null) return;
            Button btn = buttonArea.GetComponent<Button>();
            if (btn == null) return;
            btn.onClick.AddListener(new UnityEngine.Events.UnityAction(action));
        }

        /// <summary>
        /// 退出键
        /// </summary>
        static public void addKeyEvent_Back(this Transform _transform, System.Action action)
        {
            if (_transform == null) return;
            // Does nothing for a null node. Otherwise it registers the action with the shared
            // input manager under its back-key constant, paired with this node's GameObject.
            CYBEVIK_InputEventsManager.Inst.bindEvent(CYBEVIK_InputEventsManager.KEY_Back, _transform.gameObject, action);
        }

        /// <summary>
        /// 确认键
        /// </summary>
        static public void addKeyEvent_Enter(Transform _transform, System.Action action)
        {
            if (_transform == null) return;
            // Same as the back-key binding, but under the manager's enter-key constant.
            CYBEVIK_InputEventsManager.Inst.bindEvent(CYBEVIK_InputEventsManager.KEY_Enter, _transform.gameObject, action);
        }

        static public T CheckAddComponent<T>(GameObject _gameObject) where T : Component
        {
            // Get-or-add for any Component type. A null GameObject or Transform yields null
            // instead of adding anything.
            if (_gameObject == null) return null;
            T rst = _gameObject.GetComponent<T>();
            if (rst == null)
            {
                rst = _gameObject.AddComponent<T>();
            }
            return rst;
        }
        static public T CheckAddComponent<T>(Transform _transform) where T : Component
        {
            if (_transform == null) return null;
            return CheckAddComponent<T>(_transform.gameObject);
        }

        static public void ClearButtonClickEvents(GameObject _gameObject)
        {
            if (_gameObject == null) return;
            // Inactive buttons are included. RemoveAllListeners clears only listeners added from
            // code, not ones set up persistently in the Inspector.
            Button[] buttons = _gameObject.GetComponentsInChildren<Button>(true);
            foreach ( Button btn in buttons )
            {
                btn.onClick.RemoveAllListeners();
            }
        }

        #endregion

    }

}
