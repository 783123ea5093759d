/*
 * Keeps the registry of race vehicles. Once RacingMasters reaches the level-loaded state,
 * OnInitContacts spawns one vehicle per VehicleConfig in the level config and registers it into
 * the all-vehicles, enemy and ranking lists. It then waits until each vehicle reports it is
 * initialised. Each frame the ranking list is re-sorted by total path distance and the ranks go to
 * each vehicle's weapon operator; finishing moves a vehicle from that list into the race records.
 * It also maps colliders and rigidbodies back to vehicles, picks the camera focus and creates
 * named helper nodes on demand.
 */
using UnityEngine;
using System.Collections.Generic;

using CYBEVIK.Asset;
using CYBEVIK.Math;
using CYBEVIK.Util;
using CYBEVIK.App;
using CYBEVIK.Struct.Base;
 
using Pro.Level;
using Pro.Drive;

namespace Pro.Masters
{

#region class VehicleMaster
public class VehicleMaster : CYBEVIK_Behaviour, IComparer<Vehicle>
{

#region ==== data
	[System.NonSerialized]
	[Tooltip("当前活动赛车数目")]
	public int m_vehicleCount = 0;

	[System.NonSerialized]
	[Tooltip("当前焦点锁定的赛车")]
	Vehicle m_focusVehicle;
    /// <summary>
    /// A new value with a lower m_cameraFocusPriority than the current focus is ignored. Null is
    /// always accepted but leaves the camera target unchanged; a non-null focus retargets the
    /// camera and, once the playing UI is fully initialised, its focus display.
    /// </summary>
    public Vehicle FocusVehicle {
		get {
			return m_focusVehicle;
		}
		set {
			if (value != null && m_focusVehicle != null && value.m_cameraFocusPriority < m_focusVehicle.m_cameraFocusPriority) {
				return;
			}
			m_focusVehicle = value;
			Transform trackTrans = null;
			if (m_focusVehicle != null) {
				trackTrans = m_focusVehicle.m_transform;
				Pro.Masters.CameraControl.M_Inst.setTrackTarget(trackTrans);
				if (Pro.UI.UIPages.M_Inst != null && Pro.UI.UIPages.M_Inst.m_playingUI != null && Pro.UI.UIPages.M_Inst.m_playingUI.IsAllInited) {
					Pro.UI.UIPages.Inst.m_playingUI.focusOnVehicle(trackTrans);
				}
			}
		}
	}

	public static new VehicleMaster M_Inst;
	public static new VehicleMaster Inst {
		get {
			if (M_Inst == null) {
				M_Inst = CYBEVIK_NodeUtil.MatchComponent<VehicleMaster>(Def.STR_Masters +"/"+ Def.STR_VehiclesMaster);
			}
			return M_Inst;
		}
	}

	[System.NonSerialized]
	[Tooltip("玩家赛车")]
	public Vehicle UserVehicle;

	protected Transform m_adherentTrans;
	[System.NonSerialized]
	[Tooltip("当前关卡下从所有车辆的碰撞体到该车辆的映射表")]
	protected Dictionary<Collider, Vehicle> m_collider2Vehicle = new Dictionary<Collider, Vehicle>();
	[System.NonSerialized]
	[Tooltip("当前关卡下从所有车辆的碰撞体到该车辆的映射表")]
	protected Dictionary<Rigidbody, Vehicle> m_rigid2Vehicle = new Dictionary<Rigidbody, Vehicle>();

	[System.NonSerialized]
	[Tooltip("所有正常运作的赛车列表")]
	public List<Vehicle> AllVehicles = new List<Vehicle>();

	[System.NonSerialized]
	[Tooltip("所有正常运作的敌人赛车列表，相对玩家赛车")]
	public List<Vehicle> EnemyCars = new List<Vehicle>();

	[System.NonSerialized]
	[Tooltip("当前的赛车列表，按照名次顺序排列")]
	public List<Vehicle> m_orderedVehilces = new List<Vehicle>();

	[System.NonSerialized]
	[Tooltip("比赛完毕的记录信息")]
	public List<RaceRecord> m_recordList = new List<RaceRecord>();

	[System.NonSerialized]
	[Tooltip("比赛完毕的记录信息，映射表")]
	public Dictionary<Vehicle, RaceRecord> m_recordTable = new Dictionary<Vehicle, RaceRecord>();
#endregion


#region ==== life cycle
	protected override System.Collections.IEnumerator OnInitSelf()
	{
		// Only the first step of the base coroutine runs here, before RacingMasters is added as an
		// init dependency.
		base.OnInitSelf().MoveNext();

		AddWaitingInit_Self(RacingMasters.Inst);
		yield return null;
	}

	protected override bool IsWaitingInitsFinished() 
	{
		if (!base.IsWaitingInitsFinished()) {
			return false;
		}
		// Besides the base dependencies, init waits until the race state has reached LevelLoaded,
		// because the vehicle configs come from the loaded level.
		if (RacingMasters.ReachState(RacingState.LevelLoaded) == false) {
			return false;
		}
		return true;
	}

	protected override System.Collections.IEnumerator OnInitContacts() 
	{
		base.OnInitContacts().MoveNext();

		Transform vehiclesConfigNode = CYBEVIK_NodeUtil.Find(Def.STR_VehiclesConfig, LevelMaster.M_Inst.m_level_config, false);
		if (vehiclesConfigNode != null) {
			VehicleConfig[] vehicleCfgs = vehiclesConfigNode.GetComponentsInChildren<VehicleConfig>();
			foreach (var cfg in vehicleCfgs) {
				LoadVehicle(cfg);
			}
			// Config objects are destroyed only after every vehicle is loaded, because LoadVehicle
			// reads each config's transform for the spawn pose.
			foreach (var cfg in vehicleCfgs) {
				Destroy(cfg.gameObject);
			}
		}
		
		foreach (var vehicle in AllVehicles) {
			while (vehicle.IsAllInited == false) {
				yield return null;
			}
		}

		Vehicle.ClearCombinedTable();
		LoadAIAdjustParams();

		yield return null;

		yield break;
	}
#endregion


#region ==== loading
	public void LoadVehicle(VehicleConfig config)
	{
		if (config == null) {
			return;
		}
		string partName = Def.STR_vehicle_ + config.m_modelName;
		// The player's vehicle ignores the configured model. Its name comes from the vehicle ID in
		// use and is written back into the config; if that ID has no name entry, partName is null
		// and nothing is spawned.
		if (config.m_isAI == false) {
			int id = Pro.Datas.DataRoot.M_Inst.m_data.m_PackData.getUsingVehicleID();
			partName = getPartShortName(id);
			config.m_modelName = partName;
		}

		Transform configTrans = config.transform;

		GameObject resGO = null;
		if (partName != null)
		{
			string res = Def.STR_Vehicles +"/"+ partName;
			resGO = CYBEVIK_Resource.LoadGameObject(res, m_transform, ResourceMode.Auto, partName, configTrans.position, configTrans.rotation);
		}
			
		if (resGO == null) {
			return;
		}
		Transform vehilce = resGO.transform;

		Vehicle vehicle = vehilce.GetComponent<Vehicle>();
		vehicle.loadVehicle(config);

		Motor m_motor = vehilce.GetComponentInChildren<Motor>();
		if (m_motor != null) {
			bool isAI = config.m_isAI;
			if (isAI) {
                m_motor.setForwardForce(config.m_forwardForce);
                m_motor.setTurnPower(config.m_turnPower);
                m_motor.setMaxSpeed(config.m_MaxSpeed_KPH);
				m_motor.setWeight(config.m_Weight);

				AIController aiCtrl = vehilce.GetComponentInChildren<AIController>();
				if (aiCtrl != null) {
					aiCtrl.m_BrakeCondition = config.m_BrakeCondition;
					int aiNumber = config.m_aiNumber;
					// A negative AI number falls back to the spawned vehicle's sibling index under
					// this master.
					if (aiNumber < 0) {
						aiNumber = vehilce.GetSiblingIndex();
					}
					aiCtrl.m_aiNumber = aiNumber;
				}
			}
		}
		registVehicle(vehicle);

		CYBEVIK_Resource.ClearCachedResources();
	}

	protected string getPartShortName(int partID)
	{
		Pro.Datas.VehicleName n = Pro.Datas.DataRoot.M_Inst.m_data.m_allVehicleParts.getVehicleName(partID);
		if (n != null) {
			return Def.STR_vehicle_ +  n.m_ShortEnName;
		}
		return null;
	}
#endregion


#region ==== vehicle mgr
	protected void registVehicle(Vehicle vehicle)
	{
		if (vehicle == null) {
			return;
		}
		if (AllVehicles.Contains(vehicle) == false)
		{
			vehicle.m_ID = AllVehicles.Count;
			AllVehicles.Add(vehicle);
		}
		if (vehicle.m_isAI == false) {
			// Only the first non-AI vehicle becomes UserVehicle; AI vehicles go to EnemyCars
			// instead.
			if (UserVehicle == null) {
				UserVehicle = vehicle;
			}
		}
		else if (EnemyCars.Contains(vehicle) == false)
		{
			EnemyCars.Add(vehicle);
		}

		if (m_orderedVehilces.Contains(vehicle) == false) {
			m_orderedVehilces.Add(vehicle);
			// m_vehicleCount follows the ranking list only here; genFinishedRecord removes entries
			// without updating it.
			m_vehicleCount = m_orderedVehilces.Count;
		}
	}

	public void registColliders(Vehicle vehicle)
	{
		if (vehicle == null) {
			return;
		}
		Transform trans = vehicle.transform;
		Collider[] colliders = trans.GetComponentsInChildren<Collider>();
		foreach (var collider in colliders)
		{
			// If a collider is already mapped, its first registration is kept.
			if (m_collider2Vehicle.ContainsKey(collider) == false)
			{
				m_collider2Vehicle.Add(collider, vehicle);
			}
		}
		// Only the first rigidbody found in the hierarchy is mapped.
		Rigidbody rigid = trans.GetComponentInChildren<Rigidbody>();
		if (m_rigid2Vehicle.ContainsKey(rigid) == false)
		{
			m_rigid2Vehicle.Add(rigid, vehicle);
		}
	}

	public Vehicle getVehicle(Rigidbody rigid)
	{
		if (rigid != null && m_rigid2Vehicle.ContainsKey(rigid))
		{
			return m_rigid2Vehicle[rigid];
		}
		return null;
	}

	public Vehicle getVehicle(Collider collider)
	{
		if (collider != null && m_collider2Vehicle.ContainsKey(collider))
		{
			return m_collider2Vehicle[collider];
		}
		return null;
	}
#endregion


#region ==== update
	protected override void OnUpdate()
	{
		int count = m_orderedVehilces.Count;
        // Sorting puts the greatest total path distance first. The second rank argument adds the
        // finished vehicles, e.g. with two records the leader of the rest gets 1 and 3.
        m_orderedVehilces.Sort(this);
		for (int i = 0; i < count; i++) {
			int rank = i + 1;
			m_orderedVehilces[i].m_weaponOperator.setRank(rank, rank + m_recordList.Count);
		}
    }

    protected override void OnFixedUpdate()
    {
	}
	
	//排序会调用多次
	public int Compare(Vehicle x, Vehicle y) 
	{
        // The distance difference is scaled by 10 and truncated, so vehicles less than 0.1 apart
        // compare as equal. Taking y minus x gives descending order.
        return (int)((y.m_pathDisTotal - x.m_pathDisTotal) * 10);
	}
#endregion


#region ==== race record
	public RaceRecord genFinishedRecord(Vehicle vehicle)
	{
		RaceRecord record = null;
		// The first call for a vehicle moves it out of the ranking list and creates its record
		// with the next finishing rank and the UI's current time. Later calls return the stored
		// record, and a vehicle in neither collection makes the dictionary lookup throw.
		if (m_orderedVehilces.Contains(vehicle))
		{
			m_orderedVehilces.Remove(vehicle);
			record = new RaceRecord();
			record.m_vehicle = vehicle;
			record.m_rank = m_recordList.Count + 1;
			record.m_time = Pro.UI.UIPages.M_Inst.m_playingUI.m_timeShow;
			m_recordList.Add(record);
			m_recordTable.Add(vehicle, record);
		}
		else
		{
			record = m_recordTable[vehicle];
		}
		return record;
	}

	public void generateAllRecord()
	{
		float time = 0f;
		// Each pass removes the head vehicle through genFinishedRecord, so the loop ends once
		// every remaining vehicle has a record, in current order.
		while (m_orderedVehilces.Count > 0)
		{
			var vehicle = m_orderedVehilces[0];
			var record = genFinishedRecord(vehicle);
			
			if (vehicle != UserVehicle) {
				// The offset accumulates, so each later non-user vehicle gets more extra time,
				// e.g. random steps of 2 and 1.5 add 2 and then 3.5.
				time += CYBEVIK_Math.Random(1f, 3f);
				record.m_time += time;
			}
		}
	}

	public RaceRecord getUserRecord()
	{
		// Creates records for every vehicle still racing before reading the user's.
		generateAllRecord();
		RaceRecord record = m_recordTable[UserVehicle];
		return record;
	}
#endregion


#region ==== release
	public virtual void releaseRes()
	{
		foreach (var vehicle in AllVehicles) {
			vehicle.releaseRes();
		}
		// Only the name table is cleared; the next getVehicleAdherent call for a name creates a
		// new node.
		m_adherents.Clear();
	}
#endregion


#region ==== AI
	protected void LoadAIAdjustParams()
	{
		Pro.UI.UIPages.M_Inst.m_playingUI.InitAdjustAIParams();
	}
	
	public void SetAIAdjustParams(float aiTotalAdjust)
	{
		LevelConfig config = LevelMaster.M_Inst.CurrentLevelConfig;
		config.m_AIAdjustment.m_aiTotalAdjust = aiTotalAdjust;
	}
#endregion


#region ==== Adherents
	protected Dictionary<string, Transform> m_adherents = new Dictionary<string, Transform>();

	public Transform getVehicleAdherent(string name)
	{
		Transform adherent = null;
		m_adherents.TryGetValue(name, out adherent);
		// Nodes are created under one shared "adherents" child, which is built on first use, and
		// are cached by name.
		if (adherent == null) {
			if (m_adherentTrans == null) {
				m_adherentTrans = CYBEVIK_NodeUtil.Create("adherents", m_transform);
			}
			adherent = CYBEVIK_NodeUtil.Create(name, m_adherentTrans);
			m_adherents.Add(name, adherent);
		}
		return adherent;
	}
#endregion

}
#endregion

#region class RaceRecord
/// <summary>
/// m_rank is the 1-based finishing order.
/// </summary>
public class RaceRecord
{
	public int m_rank;
	public float m_time;
	public Vehicle m_vehicle;
}
#endregion //class RaceRecord
}//namespace
