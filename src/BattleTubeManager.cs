/*
 * Keeps a run of tube segments from the "battle" pool lined up along Z around the main camera,
 * with the list ordered by rising Z. Each frame every tube spins about Z, and the front entry is
 * despawned once it falls far enough behind the camera. During a restart the last tube is moved to
 * the front, and the list is then refilled to cs.TUBE_COUNT by spawning past the last tube.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
/// <summary>
/// 战斗隧道管理器.
/// </summary>
public class BattleTubeManager : MonoBehaviour {
	//存储管子
	private List<GameObject> tubes = new List<GameObject>();

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		EventManager.defaultInstance.AddObserver(EventName.BATTLE_BEGAN, OnBattleBeganEvent);
		EventManager.defaultInstance.AddObserver(EventName.BATTLE_LOST, OnBattleLostEvent);
	}


	/// <summary>
	/// Raises the battle began event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="name">Name.</param>
	/// <param name="e">E.</param>
	private void OnBattleBeganEvent (object sender, EventName name, IEvent e)
	{
		
	}
	/// <summary>
	/// Raises the battle lost event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="name">Name.</param>
	/// <param name="e">E.</param>
	private void OnBattleLostEvent (object sender, EventName name, IEvent e)
	{
		
	}
	
	void Update () {
		//获取管子对象池
		var pool = PoolManager.Pools["battle"];
		if(null == pool)
		{
			return;
		}

		//先将管子全部旋转
		var tubesArray = tubes.ToArray();
		// Camera Z is read once per frame, and every distance test below compares a tube's Z
		// against it.
		var camera = Camera.main;
		var zCount = camera.transform.position.z;
		
		for(int i = 0; i < tubesArray.Length; i++)
		{
			var tube = tubesArray[i];

			//沿Z轴方向旋转
			tube.transform.Rotate(new Vector3(0, 0, cs.DEFAULT_TUBE_ROTATION_SPEED * Time.deltaTime));

			//只检测最前面的管子
			if(i < 1)
			{
				//管子是否到飞机背后了
				Vector3 localPos = tube.transform.position;
				var delta = localPos.z - zCount;
				// Only index 0 is tested, so at most one tube is recycled per frame, once it is
				// more than TUBE_DELTA_Z + 4 units behind the camera.
				if (delta < -cs.TUBE_DELTA_Z - 4 )
				{		
					tubes.RemoveAt(0);
					//回收管子
					pool.Despawn(tube.transform);
				}
			}


		}
		//移动管子到身后，然后生成新的管子
		if(Battle.instance.state == Battle.BattleState.Restart && tubes.Count > 3)
		{
			tubesArray = tubes.ToArray ();
			for(int i = 0; i < 3; i++)
			{
				
				var tube = tubesArray[i];
				//管子是否到飞机前面
				Vector3 localPos = tube.transform.position;
				var delta = localPos.z - zCount;
				if (delta > 8 )
				{		
					//最前面的移动到后面
					var lastIndex = tubes.Count - 1;
					var lastModel = tubes[lastIndex];
					
					tubes.RemoveAt(lastIndex);
					tubes.Insert(0, lastModel);
					// The moved tube is placed one spacing before the tube that was first, which
					// keeps the list ordered by Z.
					lastModel.transform.position = new Vector3(0, 0, tubes[1].transform.position.z - cs.TUBE_DELTA_Z);
				}
				
			}	
		}
		
		//需要生成几个管子
		var number = cs.TUBE_COUNT - tubes.Count;
		
		// For example, with two tubes left and a target of five, three are spawned, continuing one
		// spacing past the last tube; with none left they start 12 units behind the camera.
		if( number > 0)
		{
			//生成管子位置的起始点
			var startZ = Camera.main.transform.position.z - 12f;
			//至少有一个管子
			if( tubes.Count > 0 )
			{
				//在最后一个管子的位置生成
				startZ = tubes.ToArray()[tubes.Count-1].transform.position.z + cs.TUBE_DELTA_Z;
			}
			for(int i = 0; i < number; i++ )
			{
				//生成对象
				var model = pool.Spawn("tube").gameObject;
				//随机初始角度
				model.transform.Rotate(new Vector3(0, 0, cs.random.Next(0, 360)));
				//添加到集合
				tubes.Add(model);
				//设置管子坐标在Z方向的距离
				model.transform.position = new Vector3(0, 0, startZ + i *  cs.TUBE_DELTA_Z);

			}
		}
		
	}
}
