/*
 * Adds an attack cooldown to feeder behaviour: Attack sets attackTime to 1000, and until
 * UpdateStatus has counted it down the carnivore neither chases nor wanders.
 */
using UnityEngine;

public class Carnivore : FeederEntity {
	[SerializeField]
	protected int attackPower;

	[SerializeField]
	protected int attackTime;

	public override void UpdateStatus(int time) {
		base.UpdateStatus(time);
		if(animTime <= 0) {
			if(attackTime <= 0) {
				if(target != null) {
					ChaseTarget();
				} else {
					Move();
				}
			} else {
				attackTime -= time;
			}
		} else {
			animTime -= time;
		}
	}

	public void Attack() {
		NewState("atack", slowSpeed);
		attackTime = 1000;
	}

	public int AttackPower {
		get {
			return attackPower;
		}
	}
}
