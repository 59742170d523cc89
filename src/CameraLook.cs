using UnityEngine;
/// <summary>
/// 相机在xy平面移动
/// </summary>
public class CameraLook : MonoBehaviour {
	//运动值
	public float smoothTime = 5.0f;
	/// <summary>
	/// The offset is limited to ±max on each axis.
	/// </summary>
	public float max = 2.5f;
	public float rate = 0.7f;
	// Use this for initialization
	void Start () {}
	
	// 获取当前手指在屏幕的位置，添加偏移值后让相机跟随偏移
	void Update () {
		// Input is read with no touches or while the first touch is moving, so a finger resting
		// still leaves the camera in place.
		if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			LookMove(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
		}
	}
	/// <summary>
	/// 注视方向
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void LookMove(float x, float y)
	{
		var v = transform.localPosition;
		float x0 = 0;
		float y0 = 0;
		//使用一个偏移量，让相机跟随
		if (Mathf.Abs(x) > 0.01)
		{
			v.x += x * rate;
			x0 = smoothTime; 
		}
		if(Mathf.Abs(y) > 0.01)
		{
			v.y += y * rate; 
			y0 = smoothTime;
		}
		
		//防止移动出屏幕
		v.x = Mathf.Clamp(v.x, -max, max);
		v.y = Mathf.Clamp(v.y, -max, max);
		
		//平滑移动到目标位置
		var refVelocity = new Vector3(x0, y0, 0);
		// With deltaTime as smooth time the camera reaches the clamped target almost at once.
		transform.localPosition = Vector3.SmoothDamp(transform.localPosition, v, ref refVelocity, Time.deltaTime);
	}
}
