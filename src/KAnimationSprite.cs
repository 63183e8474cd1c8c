using UnityEngine;

public class KAnimationUV : MonoBehaviour {
	public Material myMat;
	public float scrollSpeed;			//uv애니메이션 속도
	
	private float offsetY;
	private Vector2 offsetVector;
	public int yTile;						// (가로 animation sprite일경우) 전체 스프라이트 행수
	private float accumTime;
	public int cycle = 1;

	// 1 Animation cycle. (1 full Sprite cycle)

	void Start () {
	}	

	void Update() {

	//y 애니메이션 이동(가로로 나열된 animation sprite)
	
		float numYTile = 1.0f / yTile;
		accumTime += Time.deltaTime;
		// Each of the yTile frames shows for 1/(yTile*cycle) seconds, and yTile must be at least
		// 1. With yTile 4 and cycle 1 the offset steps 0.25 every 0.25s.
		float divideCycle = numYTile / cycle;
		if(accumTime >= divideCycle) {		//한사이클 완료시
			accumTime -= divideCycle;
			offsetY += numYTile;
			offsetVector = new Vector2(0, offsetY);
			myMat.SetTextureOffset("_MainTex", offsetVector );
			if(offsetY >= 1) {
				//reset
				offsetY = 0;
			}
		}
	}
}
