using UnityEngine;

public class Plant : Entity {
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Plants have no behaviour beyond the base timers and growth scaling.
	/// </summary>
	public override void UpdateStatus(int time) {
		base.UpdateStatus(time);
	}
}
