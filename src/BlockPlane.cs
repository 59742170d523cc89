using UnityEngine;
/// <summary>
/// 无形的方形，用于检测碰撞，防止飞机飞出隧道，不是用box，是用plane目的是保持最小厚度，减少渲染，
/// 面的法线方向是外的
/// </summary>
public class BlockPlane : MonoBehaviour {
	//相机和面的z轴的距离
	float deltaZ;
	// Use this for initialization
	void Start () {
		//面的z轴位置和相机z轴位置的距离差值
		deltaZ = transform.position.z - Camera.main.transform.position.z;
	}
	
	// 面的位置保持和相机在Z轴方向相同
	void Update () {
		// X and Y are forced to 0, so any offset placed in the scene applies only on Z.
		transform.position = new Vector3(0, 0, Camera.main.transform.position.z + deltaZ);
	}
}
