/*
 * Each tick, after the base timers, the herbivore acts by priority. Fleeing a chaser wins over
 * chasing a target, which wins over following a leader, with wandering last. All of these are
 * skipped while animTime runs. EntityManager fills Chaser, Target and Leader.
 */
using UnityEngine;

public class Hervivore : FeederEntity {
	[SerializeField]
	protected int social;
	
	[SerializeField]
	protected int health;

	[SerializeField]
	protected Hervivore leader;

	[SerializeField]
	protected Carnivore chaser;

	[SerializeField]
	protected int evadeTimer;

	[SerializeField]
	protected int followRange;

	[SerializeField]
	protected int evadeRange;
	
	public override void UpdateStatus(int time) {
		base.UpdateStatus(time);
		// EvadeTimer is clamped at 0, and that value lets EntityManager rescan for predators.
		EvadeTimer -= time;

		if(animTime <= 0) {
			if(chaser != null) {
				EvadeChaser();
			} else if(target != null) {
				ChaseTarget();
			} else if(leader != null) {
				FollowLeader();
			} else {
				Move();
			}
		} else {
			animTime -= time;
		}
	}

	public void EvadeChaser() {
		ChangeState("walk", fastSpeed);
		MoveFoward();
	}

	public void FollowLeader() {
		// Heads for the leader only when farther away than followRange. Within that range it
		// wanders freely.
		if(!CheckRange(Leader.transform.position, followRange)) {
			lookTo = Leader.transform.position - transform.position;
			lookTo.y = 0;

			ChangeState("walk", slowSpeed);
			MoveFoward();
		} else {
			Move();
		}
	}
	
	public Hervivore Leader {
		get {
			return leader;
		}
		set {
			leader = value;
		}
	}
	
	public int Social {
		get {
			return social;
		}
		set {
			social = value;
		}
	}
	
	public int Health {
		get {
			return health;
		}
		set {
			health = value;
		}
	}

	public Carnivore Chaser {
		get {
			return chaser;
		}
		set {
			chaser = value;
			// The heading is aimed directly away from the chaser once, when it is set. EvadeChaser
			// then runs at fast speed along it.
			if(chaser != null) {
				lookTo = transform.position - chaser.transform.position;
				lookTo.y = 0;
			}
		}
	}

	public int EvadeTimer {
		get {
			return evadeTimer;
		}
		set {
			if(value < 0) {
				value = 0;
			}
			evadeTimer = value;
		}
	}

	public int EvadeRange {
		get {
			return evadeRange;
		}
		set {
			evadeRange = value;
		}
	}
}
