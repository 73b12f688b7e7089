using UnityEngine;

/// <summary>
/// Sways the element left and right around its starting anchored position.
/// </summary>
public class CanvasCloud : MonoBehaviour {

	Vector2 startPos;
	public float delta = 1.5f; // Amount to move left and right from the start point
	public float speed = 2.0f; // Speed of the tween.

		void Start(){
			startPos = GetComponent<RectTransform>().anchoredPosition;
		}

		void Update(){
			Vector2 v = startPos;
			// x stays within startPos.x ± delta; with speed 2 one full swing takes 2π/2 ≈ 3.14
			// seconds.
			v.x += delta * Mathf.Sin(Time.time * speed);
			GetComponent<RectTransform>().anchoredPosition = v;
			
		}

}
