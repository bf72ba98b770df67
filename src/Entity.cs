/*
 * Base state shared by plants and animals: life and reproduction timers drained each tick by
 * elapsed milliseconds, death, plague and zombie flags, and growth-based scaling. Subclasses call
 * base.UpdateStatus first and then read the clamped counters.
 */
using UnityEngine;

public abstract class Entity : MonoBehaviour {
	[SerializeField]
	protected int reprod;

	[SerializeField]
	protected int baseReprod;

	[SerializeField]
	protected int life;

	[SerializeField]
	protected int growth;

	[SerializeField]
	protected int baseLife;
	
	[SerializeField]
	protected bool toDie;

	[SerializeField]
	protected int zombie;

	[SerializeField]
	protected bool plagued;

	public int id, animTime, price, quality;
	
	public string entityName;
	public float factor;
	
	public SkinnedMeshRenderer mesh;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public virtual void UpdateStatus(int time) {
		Life -= time;
		Reprod -= time;
		// Plague drains life at twice the normal rate.
		if(plagued) {
			Life -= time;
		}

		// Once factor passes 0.6 it is no longer recomputed and the scale stays at 1. Before that,
		// scale grows from 0.4 with life spent; e.g. baseLife 10000, life 7000 and growth 10000
		// give factor 0.3 and scale 0.7.
		if(factor > 0.6f) {
			transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		} else {
			factor = (baseLife - life) / (float)growth;
			Vector3 s = new Vector3();
			s.x = 0.4f + factor;
			s.y = s.x;
			s.z = s.x;
			transform.localScale = s;
		}
	}
	
	public virtual void Reproduce() {
		Reprod = baseReprod;
	}
	
	public int Life {
		get {
			return life;
		}
		set {
			if(value < 0) {
				value = 0;
			}
			life = value;
		}
	}
	
	public int Reprod {
		get {
			return reprod;
		}
		set {
			if(value < 0) {
				value = 0;
			}
			reprod = value;
		}
	}
	
	public virtual bool ToDie {
		get {
			return toDie;
		}
		set {
			toDie = value;
			// Setting the flag starts a 5000 ms death countdown that the callers run down.
			animTime = 5000;
		}
	}

	public int Zombie {
		get {
			return zombie;
		}
		set {
			zombie = value;
		}
	}

	public bool Plagued {
		get {
			return plagued;
		}
		set {
			plagued = value;
		}
	}
}
