using UnityEngine;

/// <summary>
/// Lives on the kept "AdTimer" object. Once period seconds have passed it allows one ad; whoever
/// shows it resets timetoshow and timer, so the next ad waits a full period.
/// </summary>
public class AdTimer : MonoBehaviour {

	public bool timetoshow = false;
	public float timer = 0;
	public float period = 180;

	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		if (timer >= period) {
			timetoshow = true;
		}
	}
}
