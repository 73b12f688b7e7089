using UnityEngine;

/// <summary>
/// Has no behaviour of its own; Unity still calls the empty Update every frame.
/// </summary>
public class AnimatorDefault : MonoBehaviour {

    // Use this for initialization
    private void Start () {
	
	}

    // Update is called once per frame
    private void Update () {
	
	}
}
