/*
 * Plays a sprite-sheet explosion by stepping texture offsets across a grid and turning parent_org
 * to face the camera; after the last frame it either destroys the parent or deactivates it for
 * reuse.
 */
using UnityEngine;

public class tex_ani: MonoBehaviour
{
	public int type=0;
	public GameObject parent_org;
	public int uvAnimationTileX = 4; //水平序列动画帧数
	public int uvAnimationTileY = 8; //垂直序列动画帧数
	public int framesPerSecond = 5; //播放帧率
	public int index;
	public float bomb_time;
	public bool paodan_bomb;
	
	public void OnEnable ()
	{
		// Timing is reset on every enable, so a deactivated explosion starts again from frame 0
		// when it is reused.
		bomb_time = 0;
		index = 0;
		if(!paodan_bomb) {
			// Integer Random.Range excludes its upper bound, so the size is 4, 5 or 6.
			int sca = Random.Range(4,7);
			Vector3 scale = parent_org.transform.localScale;
			scale.x = sca;
			scale.y = sca;
			parent_org.transform.localScale = scale;
		}
		if(Random.value >0.5f) {
			Vector3 angles = transform.localEulerAngles;
			angles.y = 180;
			transform.localEulerAngles = angles;
		}
		else{
			Vector3 angles = transform.localEulerAngles;
			angles.y = 0;
			transform.localEulerAngles = angles;
		}
	}

	public void Update ()
	{	
		bomb_time += Time.deltaTime;
		index = (int) (bomb_time * framesPerSecond);
		
		
		Vector2 size = new Vector2(1.0f/uvAnimationTileX, 1.0f/uvAnimationTileY);
		int v = index % uvAnimationTileX;
		int u = index / uvAnimationTileX;
		// Rows are counted from the top: with the 4 by 8 default, index 6 gives column 2, row 1
		// and offset (0.5, 0.75).
		Vector2 offset = new Vector2(v * size.x, 1.0f - size.y - u * size.y);
		//播放纹理动画
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
		
		// The else pairs with the type check.
		if(index >= uvAnimationTileX * uvAnimationTileY) 
			if(type==1) {
				Destroy(gameObject.renderer.material);
				Destroy(transform.parent.gameObject);
		}
		else
			transform.parent.gameObject.SetActiveRecursively(false);
			
		
	}
	
	public void LateUpdate ()
	{
		parent_org.transform.forward = -Camera.main.transform.forward;
		if(!paodan_bomb) {
			Vector3 forward = parent_org.transform.forward;
			forward.y = 0;
			parent_org.transform.forward = forward;
			Vector3 pos = parent_org.transform.position;
			pos.y = 0;
			parent_org.transform.position = pos;
		}
	}
}
