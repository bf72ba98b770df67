/*
 * Shared animal behaviour on top of the Entity timers. Hunger counts down, and once it is empty
 * the food reserve drains. The animal turns gradually toward lookTo and moves at a speed set
 * together with its animation. Subclasses choose each tick whether to wander, chase or stand
 * still. EntityManager sets Target and HasReachedTarget, and calls Eat, Feed and Reproduce when a
 * goal is met.
 */
using UnityEngine;

public abstract class FeederEntity : Entity {
	[SerializeField]
	protected int foodReserve;

	[SerializeField]
	protected int hunger;

	[SerializeField]
	protected int speed;
	
	[SerializeField]
	protected int slowSpeed;

	[SerializeField]
	protected int fastSpeed;

	[SerializeField]
	protected int detectionRange;
	
	[SerializeField]
	protected bool hasReachedTarget;

	[SerializeField]
	protected bool isChasingCompanion;

	[SerializeField]
	protected bool isReproducing;

	[SerializeField]
	protected int baseHunger;

	[SerializeField]
	protected int baseFoodReserve;

	[SerializeField]
	protected Entity target;

	[SerializeField]
	protected Vector3 lookTo;

	[SerializeField]
	protected int wanderStatus;
	
	public Animation anim;
	
	// Use this for initialization
	void Start () {
		// Timers start full, so a new animal is neither hungry nor ready to breed until they run
		// down.
		Hunger = baseHunger;
		FoodReserve = baseFoodReserve;
		Reprod = baseReprod;
		Life = baseLife;
	}
	
	public override void UpdateStatus(int time) {
		base.UpdateStatus(time);
		Hunger -= time;
		// The reserve drains only after hunger hits its floor of 0; e.g. with 16 ms frames it then
		// drops 16 per frame.
		if(Hunger == 0) {
			FoodReserve -= time;
		}
		// While zombie is positive, the Hunger setter keeps hunger at 0.
		if(zombie > 0) {
			zombie -= time;
		}
		
		// Turns at most 2 radians per second toward lookTo. lookTo acts only as a direction, which
		// is why Move can use huge axis values.
		Vector3 newDir = Vector3.RotateTowards(transform.forward, lookTo, 2 * Time.deltaTime, 0);
		transform.rotation = Quaternion.LookRotation(newDir);
	}
	
	public bool CheckRange(Vector3 targetPos) {
		return CheckRange(targetPos, detectionRange);
	}
	
	/// <summary>
	/// Planar distance on x and z only, and it must be strictly below range.
	/// </summary>
	public bool CheckRange(Vector3 targetPos, int range) {
		float distX = targetPos.x - transform.position.x;
		float distZ = targetPos.z - transform.position.z;
		float dist = Mathf.Sqrt(distX * distX + distZ * distZ);
		return dist < range;
	}

	public virtual void Move() {
		IsReproducing = false;
		// About one tick in 150 picks a new wander mode from 0 to 8. Modes 1 to 8 head toward one
		// of eight compass directions, and 0 stands breathing.
		if(Random.Range(0, 150) >= 149) {
			wanderStatus = Random.Range(0, 9);
		}
		if(wanderStatus == 1) {
			lookTo = new Vector3(0f, 0f, int.MaxValue); 
		} else if(wanderStatus == 2) {
			lookTo = new Vector3(0f, 0f, -int.MaxValue);
		} else if(wanderStatus == 3) {
			lookTo = new Vector3(int.MaxValue, 0f, 0f);
		} else if(wanderStatus == 4) {
			lookTo = new Vector3(-int.MaxValue, 0f, 0f);
		} else if(wanderStatus == 5) {
			lookTo = new Vector3(int.MaxValue, 0f, int.MaxValue);
		} else if(wanderStatus == 6) {
			lookTo = new Vector3(-int.MaxValue, 0, -int.MaxValue);
		} else if(wanderStatus == 7) {
			lookTo = new Vector3(int.MaxValue, 0, -int.MaxValue);
		} else if(wanderStatus == 8) {
			lookTo = new Vector3(-int.MaxValue, 0, int.MaxValue);
		} else {
			ChangeState("breath", 0);
			return;
		}

		ChangeState("walk", slowSpeed);
		MoveFoward();
	}

	public void ChaseTarget() {
		lookTo = Target.transform.position - transform.position;
		lookTo.y = 0;

		ChangeState("walk", fastSpeed);
		MoveFoward();

		// Reaching the target means being within 1 unit in full 3D distance.
		if(Vector3.Distance(transform.position, Target.transform.position) <= 1) {
			HasReachedTarget = true;
		}
	}
	
	public void MoveFoward() {
		// Moves along the current facing, then clamps the position to x -35..22 and z -29..28.
		Vector3 pos = transform.position += transform.forward * speed * Time.deltaTime;

		if(pos.x < -35f) {
			pos.x = -35f;
		} else if(pos.x > 22) {
			pos.x = 22;
		}
		if(pos.z < -29) {
			pos.z = -29;
		} else if(pos.z > 28) {
			pos.z = 28;
		}

		transform.position = pos;
	}

	/// <summary>
	/// Setting speed to -1 first makes the following ChangeState always replay animName, at
	/// animation rate 0.75.
	/// </summary>
	public void NewState(string animName, int newSpeed) {
		speed = -1;
		ChangeState(animName, 1);
	}

	/// <summary>
	/// This acts only when the speed changes, so calling it every tick keeps the current animation
	/// running. Speed 0 still plays at animation rate 0.75.
	/// </summary>
	public void ChangeState(string animName, int newSpeed) {
		if(speed != newSpeed) {
			speed = newSpeed;
			if(newSpeed == 0) { newSpeed = 1; }
			
			foreach(AnimationState state in anim) {
				state.speed = newSpeed * 0.75f;
			}
			anim.Play(animName);
		}
	}

	/// <summary>
	/// Called once the prey's death countdown ends: hunger and reserve are refilled, and the target
	/// is dropped so the animal resumes wandering.
	/// </summary>
	public void Feed() {
		ChangeState("breath", 0);

		Hunger = baseHunger;
		FoodReserve = baseFoodReserve;
		HasReachedTarget = false;
		target = null;
	}
	
	/// <summary>
	/// Holds the animal for 5000 ms, during which subclasses skip movement.
	/// </summary>
	public void Eat() {
		animTime = 5000;
		NewState("eat", slowSpeed);
	}
	
	/// <summary>
	/// Clears the mate target and pairing, so both animals can later look for food or new partners.
	/// </summary>
	public override void Reproduce() {
		base.Reproduce();
		HasReachedTarget = false;
		IsReproducing = false;
		target = null;
	}
	
	public int FoodReserve {
		get {
			return foodReserve;
		}
		set {
			if(value < 0) {
				value = 0;
			}
			foodReserve = value;
		}
	}
	
	public int Hunger {
		get {
			return hunger;
		}
		set {
			// While zombie is positive, every assignment stores 0, so the animal keeps searching
			// for food.
			if(value < 0 || zombie > 0) {
				value = 0;
			}
			hunger = value;
		}
	}
	
	public int Speed {
		get {
			return speed;
		}
		set {
			speed = value;
		}
	}

	public int DetectionRange {
		get {
			return detectionRange;
		}
		set {
			detectionRange = value;
		}
	}
	
	public bool HasReachedTarget {
		get {
			return hasReachedTarget;
		}
		set {
			hasReachedTarget = value;
		}
	}

	public Entity Target {
		get {
			return target;
		}
		set {
			target = value;
		}
	}
	
	public bool IsChasingCompanion {
		get {
			return isChasingCompanion;
		}
		set {
			isChasingCompanion = value;
		}
	}

	public bool IsReproducing {
		get {
			return isReproducing;
		}
		set {
			isReproducing = value;
		}
	}
	
	/// <summary>
	/// Unlike Entity, this also plays the die animation.
	/// </summary>
	public override bool ToDie {
		get {
			return toDie;
		}
		set {
			toDie = value;
			animTime = 5000;
			NewState("die", 0);
		}
	}

	public Vector3 LookTo {
		get {
			return lookTo;
		}
	}
}
