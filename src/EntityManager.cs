/*
 * Runs the ecosystem each frame. It owns the live plant, herbivore and carnivore lists, advances
 * every entity by the frame time in milliseconds, and removes the dead once their death countdown
 * ends. It drives feeding, mating, flocking and fleeing by pairing entities with targets. Spawning
 * goes through AddPlant, AddHervivore and AddCarnivore, which clone prefabs by slot from the three
 * EntityList tables. ExecutePower applies a touch-triggered effect to entities near a point. The
 * summed quality of the surviving entities is published as pointsPerCicle.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityManager : MonoBehaviour {
	public EntityList defaultPlant;
	public EntityList defaultHervivore;
	public EntityList defaultCarnivore;

	public List<Plant> plants = new List<Plant>();
	public List<Hervivore> hervivores = new List<Hervivore>();
	public List<Carnivore> carnivores = new List<Carnivore>();

	public int[] eqPlant;
	public int[] eqHerb;
	public int[] eqCarn;

	public int[] plantsLeft, herbsLeft, carnsLeft;
	
	public int pointsPerCicle;

	public ParticleSystem partBomb;
	public ParticleSystem partPlague;
	public ParticleSystem partZombie;

	void Start () {
		eqPlant = new int[5];
		eqHerb = new int[5];
		eqCarn = new int[5];

		plantsLeft = new int[5];
		herbsLeft = new int[5];
		carnsLeft = new int[5];

		// Loads the chosen prefab slot for each of the five positions per kind. A negative slot
		// marks an empty position with no spawns left, and any other slot gives five. A missing
		// key reads as 0, so it counts as slot 0.
		for(int i = 0; i < 5; i++) {
			eqPlant[i] = PlayerPrefs.GetInt("SlotP" + i);
			eqHerb[i] = PlayerPrefs.GetInt("SlotH" + i);
			eqCarn[i] = PlayerPrefs.GetInt("SlotC" + i);

			if(eqPlant[i] >= 0) {
				plantsLeft[i] = 5;
			} else {
				plantsLeft[i] = 0;
			}
			if(eqHerb[i] >= 0) {
				herbsLeft[i] = 5;
			} else {
				herbsLeft[i] = 0;
			}
			if(eqCarn[i] >= 0) {
				carnsLeft[i] = 5;
			} else {
				carnsLeft[i] = 0;
			}
		}
	}

	void Update () {
		// Frame time in whole milliseconds, the unit of every entity timer; e.g. a 16.7 ms frame
		// gives 16.
		int ts = (int)(Time.deltaTime * 1000);
		int pt = 0;
		bool c;

		// Looping over snapshots lets the lists gain and lose entries mid-loop. Entities spawned
		// this frame are first updated next frame.
		Plant[] plantsBuffer = plants.ToArray();
		Hervivore[] hervivoresBuffer = hervivores.ToArray();
		Carnivore[] carnivoresBuffer = carnivores.ToArray();

		// c lets only one plant reproduce per frame. Other plants whose Reprod is already 0 keep
		// it clamped at 0 and try again next frame.
		c = false;
		for(int i = 0; i < plantsBuffer.Length; i++) {
			if(plantsBuffer[i] != null) {
				plantsBuffer[i].UpdateStatus(ts);
				// A dead or marked plant stays in place while animTime counts down here. Once it
				// reaches zero, the plant is destroyed and dropped from the list.
				if(plantsBuffer[i].Life == 0 || plantsBuffer[i].ToDie) {
					if(plantsBuffer[i].animTime <= 0) {
						Destroy(plantsBuffer[i].gameObject);
						plants.Remove(plantsBuffer[i]);
						continue;
					}
					plantsBuffer[i].animTime -= ts;
				}
				// The offspring takes the parent's slot and plague. AddPlant may place nothing
				// when every neighbouring cell is taken, but the parent's timer still resets.
				if(plantsBuffer[i].Reprod == 0 && !c) {
					AddPlant(plantsBuffer[i].transform.position, plantsBuffer[i].id, plantsBuffer[i].Plagued);
					plantsBuffer[i].Reproduce();
					c = true;
				}
				pt += plantsBuffer[i].quality;
			}
		}

		c = false;
		for(int i = 0; i < hervivoresBuffer.Length; i++) {
			if(hervivoresBuffer[i] != null) {
				// Dying herbivores skip their own update. A negative step makes Mathf.MoveTowards
				// move away from 1, so a body below height 1 keeps sinking at 2 units per second
				// while above 0.
				if(hervivoresBuffer[i].ToDie) {
					if(hervivoresBuffer[i].animTime <= 0) {
						hervivores.Remove(hervivoresBuffer[i]);
						Destroy(hervivoresBuffer[i].gameObject);
					} else {
						hervivoresBuffer[i].animTime -= ts;
						Vector3 pos = hervivoresBuffer[i].transform.position;
						if(pos.y > 0) {
							pos.y = Mathf.MoveTowards(pos.y, 1, -2 * Time.deltaTime);
							hervivoresBuffer[i].transform.position = pos;
						}
					}
				} else {
					hervivoresBuffer[i].UpdateStatus(ts);
					// Old age or an empty food reserve starts the death animation, and the animal
					// then scores nothing.
					if(hervivoresBuffer[i].Life == 0 || hervivoresBuffer[i].FoodReserve == 0) {
						hervivoresBuffer[i].ToDie = true;
					} else {
						// At most every 2000 ms the herbivore rescans for the first carnivore
						// within EvadeRange. Clearing Chaser first ends the flight when none is
						// near. Setting it also turns the herbivore away from that carnivore.
						if(hervivoresBuffer[i].EvadeTimer == 0) {
							hervivoresBuffer[i].Chaser = null;
							for(int j = 0; j < carnivoresBuffer.Length; j++) {
								if(hervivoresBuffer[i].CheckRange(carnivoresBuffer[j].transform.position, hervivoresBuffer[i].EvadeRange)) {
									hervivoresBuffer[i].Chaser = carnivoresBuffer[j];
									hervivoresBuffer[i].EvadeTimer = 2000;
									break;
								}
							}
						}
						// Only one goal is handled per frame, in priority order: a reached target,
						// then finding food when hungry, then a mate, then a leader.
						if(hervivoresBuffer[i].HasReachedTarget) {
							// Reaching a plant marks it dying, passes on its plague and starts the
							// 5000 ms eat hold. Once the plant's countdown ends, Feed refills the
							// herbivore and clears the target. Any other target is a mate: one
							// offspring spawns here, and both partners reset their reproduction
							// timers.
							if(hervivoresBuffer[i].Target.GetType() == typeof(Plant)) {
								if(!hervivoresBuffer[i].Target.ToDie) {
									Plant plant = (Plant)hervivoresBuffer[i].Target;
									plant.ToDie = true;
									if(plant.Plagued) {
										hervivoresBuffer[i].Plagued = true;
									}
									hervivoresBuffer[i].Eat();
								} else if(hervivoresBuffer[i].Target.animTime <= 0) {
									hervivoresBuffer[i].Feed();
								}
							} else { 
								AddHervivore(hervivoresBuffer[i].transform.position, hervivoresBuffer[i].id, hervivoresBuffer[i].Plagued);
								hervivoresBuffer[i].Target.Reproduce();
								hervivoresBuffer[i].Reproduce();
							}
						} else if(hervivoresBuffer[i].Hunger == 0) {
							// Picks the first plant within detection range, in list order, that is
							// not already dying.
							for(int j = 0; j < plantsBuffer.Length; j++) {
								if(hervivoresBuffer[i].CheckRange(plantsBuffer[j].transform.position) && !plantsBuffer[j].ToDie) {
									hervivoresBuffer[i].Target = plantsBuffer[j];
									break;
								}
							}
						} else if(hervivoresBuffer[i].Reprod == 0 && !hervivoresBuffer[i].IsReproducing && !c) {
							for(int j = 0; j < hervivoresBuffer.Length; j++) {
								if(i != j && hervivoresBuffer[j].Reprod == 0 && !hervivoresBuffer[j].IsReproducing && hervivoresBuffer[j].id == hervivoresBuffer[i].id) {
									if(hervivoresBuffer[i].CheckRange(hervivoresBuffer[j].transform.position)) {
										hervivoresBuffer[i].Target = hervivoresBuffer[j];
										hervivoresBuffer[i].IsReproducing = true;
										hervivoresBuffer[j].IsReproducing = true;
										c = true;
										break;
									}
								}
							}
						} else if(hervivoresBuffer[i].Leader == null) {
							for(int j = 0; j < i; j++) {
								if(hervivoresBuffer[j].Leader == null && hervivoresBuffer[i].CheckRange(hervivoresBuffer[j].transform.position)) {
									hervivoresBuffer[i].Leader = hervivoresBuffer[j];
									break;
								}
							}
						}
						pt += hervivoresBuffer[i].quality;
					}
				}
			}
		}

		c = false;
		for(int i = 0; i < carnivoresBuffer.Length; i++) {
			if(carnivoresBuffer[i] != null) {
				// Same death handling as for herbivores, except that the position is written back
				// even when unchanged.
				if(carnivoresBuffer[i].ToDie) {
					if(carnivoresBuffer[i].animTime <= 0) {
						carnivores.Remove(carnivoresBuffer[i]);
						Destroy(carnivoresBuffer[i].gameObject);
					} else {
						carnivoresBuffer[i].animTime -= ts;	
						Vector3 pos = carnivoresBuffer[i].transform.position;
						if(pos.y > 0) {
							pos.y = Mathf.MoveTowards(pos.y, 1, -2 * Time.deltaTime);
						}
						carnivoresBuffer[i].transform.position = pos;
					}
				} else {
					carnivoresBuffer[i].UpdateStatus(ts);
					if(carnivoresBuffer[i].Life == 0 || carnivoresBuffer[i].FoodReserve == 0) {
						carnivoresBuffer[i].ToDie = true;
					} else {
						// A reached herbivore with Health above 0 is hit for AttackPower.
						// HasReachedTarget is cleared so the chase resumes, and the 1000 ms attack
						// cooldown starts. At 0 or below it is eaten like a plant. For example,
						// Health 30 and AttackPower 12 take three hits, leaving -6.
						if(carnivoresBuffer[i].HasReachedTarget) {
							if(carnivoresBuffer[i].Target.GetType() == typeof(Hervivore)) {
								Hervivore target = (Hervivore)carnivoresBuffer[i].Target;
								if(target.Health <= 0) {
									if(!carnivoresBuffer[i].Target.ToDie) {
										target.ToDie = true;
										if(target.Plagued) {
											carnivoresBuffer[i].Plagued = true;
										}
										carnivoresBuffer[i].Eat();
									} else if(carnivoresBuffer[i].Target.animTime <= 0) {
										carnivoresBuffer[i].Feed();
									}
								} else {
									target.Health -= carnivoresBuffer[i].AttackPower;
									carnivoresBuffer[i].HasReachedTarget = false;
									carnivoresBuffer[i].Attack();
								}
							} else {
								AddCarnivore(carnivoresBuffer[i].transform.position, carnivoresBuffer[i].id, carnivoresBuffer[i].Plagued);
								carnivoresBuffer[i].Target.Reproduce();
								carnivoresBuffer[i].Reproduce();
							}
						} else if(carnivoresBuffer[i].Hunger == 0) {
							// Picks the first living herbivore in detection range and makes it
							// flee by setting its Chaser.
							for(int j = 0; j < hervivoresBuffer.Length; j++) {
								if(!hervivoresBuffer[j].ToDie && carnivoresBuffer[i].CheckRange(hervivoresBuffer[j].transform.position) && !hervivoresBuffer[j].ToDie) {
									carnivoresBuffer[i].Target = hervivoresBuffer[j];
									hervivoresBuffer[j].Chaser = carnivoresBuffer[i];
									break;
								}
							}
						} else if(carnivoresBuffer[i].Reprod == 0 && !carnivoresBuffer[i].IsReproducing && !c) {
							// Same mating rule as for herbivores, again with only one pair per
							// frame.
							for(int j = 0; j < carnivoresBuffer.Length; j++) {
								if(carnivoresBuffer[j].Reprod == 0 && !carnivoresBuffer[j].IsReproducing && i != j && carnivoresBuffer[j].id == carnivoresBuffer[i].id) {
									if(carnivoresBuffer[i].CheckRange(carnivoresBuffer[j].transform.position)) {
										carnivoresBuffer[i].Target = carnivoresBuffer[j];
										carnivoresBuffer[i].IsReproducing = true;
										carnivoresBuffer[j].IsReproducing = true;
										c = true;
										break;
									}
								}
							}
						}

						pt += carnivoresBuffer[i].quality;
					}
				}
			}
		}

		// Points cover only this frame's survivors.
		pointsPerCicle = pt;
	}
	
	/// <summary>
	/// Tries grid cells adjacent to the rounded position in the order +Z, +X, -Z, -X, and gives up
	/// if none is free inside the field. An occupied neighbour is marked by setting it to int.MaxValue.
	/// </summary>
	public void AddPlant(Vector3 pos, int n, bool hasPlague) {
		// Candidate cells are whole-number positions, so the exact float comparisons below match
		// plants placed by this method.
		pos.x = Mathf.Round(pos.x);
		pos.z = Mathf.Round(pos.z);
		float zUp = pos.z + 1;
		float zDown = pos.z - 1;
		float xLeft = pos.x + 1;
		float xRight = pos.x - 1;
		int max = plants.Count;
		Plant plant;
		// One pass marks each taken neighbour. The continue skips the remaining checks because one
		// plant can occupy only a single cell.
		for(int i = 0; i < max; i++) {
			if(plants[i].transform.position.z == zUp) {
				if(plants[i].transform.position.x == pos.x) {
					zUp = int.MaxValue;
					continue;
				}
			}
			if(plants[i].transform.position.z == zDown) {
				if(plants[i].transform.position.x == pos.x) {
					zDown = int.MaxValue;
					continue;
				}
			}
			if(plants[i].transform.position.x == xRight) {
				if(plants[i].transform.position.z == pos.z) {
					xRight = int.MaxValue;
					continue;
				}
			}
			if(plants[i].transform.position.x == xLeft) {
				if(plants[i].transform.position.z == pos.z) {
					xLeft = int.MaxValue;
				}
			}
		}
		
		// Bounds are checked only for the chosen direction. For example, a parent at (3, 0, 18)
		// cannot grow to z 19, so it tries x 4 next.
		if(zUp != int.MaxValue && zUp < 19) {
			pos.z = zUp;
		} else if(xLeft != int.MaxValue && xLeft < 45) {
			pos.x = xLeft;
		} else if(zDown != int.MaxValue && zDown > -30) {
			pos.z = zDown;
		} else if(xRight != int.MaxValue && xRight > -38) {
			pos.x = xRight;
		} else {
			return;
		}
		
		// Random.Range with ints excludes its upper bound, so any of the slot's material variants
		// can be picked and the index stays valid.
		plant = (Plant)Instantiate(defaultPlant.GetEntity(n), pos, Quaternion.identity);
		plant.mesh.material = defaultPlant.GetMat(n, Random.Range(0, defaultPlant.GetDefaultEntity(n).txt.Length));
		plant.gameObject.SetActive(true);
		plant.Plagued = hasPlague;
		plants.Add(plant);
	}
	
	/// <summary>
	/// Animals spawn exactly at the given position, with no occupancy check.
	/// </summary>
	public void AddHervivore(Vector3 pos, int n, bool hasPlague) {
		Hervivore hervivore = (Hervivore)Instantiate(defaultHervivore.GetEntity(n), pos, Quaternion.identity);
		hervivore.mesh.material = defaultHervivore.GetMat(n, Random.Range(0, defaultHervivore.GetDefaultEntity(n).txt.Length));
		hervivore.gameObject.SetActive(true);
		hervivore.Plagued = hasPlague;
		hervivores.Add(hervivore);
	}
	
	public void AddCarnivore(Vector3 pos, int n, bool hasPlague) {
		Carnivore carnivore = (Carnivore)Instantiate(defaultCarnivore.GetEntity(n), pos, Quaternion.identity); 
		carnivore.mesh.material = defaultCarnivore.GetMat(n, Random.Range(0, defaultCarnivore.GetDefaultEntity(n).txt.Length));
		carnivore.gameObject.SetActive(true);
		carnivore.Plagued = hasPlague;
		carnivores.Add(carnivore);
	}

	/// <summary>
	/// The point is flattened to y 0. Power 0 shows no particles, while powers 1 to 3 move their
	/// particle system to the point and play it.
	/// </summary>
	public void ExecutePower(int nPower, Vector3 touchPos) {
		touchPos.y = 0;
		EntitiesInRange(plants.ToArray(), touchPos, nPower);
		EntitiesInRange(hervivores.ToArray(), touchPos, nPower);
		EntitiesInRange(carnivores.ToArray(), touchPos, nPower);

		switch(nPower) {
			case 0: break;
			case 1:
				partBomb.gameObject.transform.position = touchPos;
				partBomb.Play();
				break;
			case 2:
				partPlague.gameObject.transform.position = touchPos;
				partPlague.Play();
				break;
			case 3:
				partZombie.gameObject.transform.position = touchPos;
				partZombie.Play();
				break;
		}
	}

	/// <summary>
	/// Power 0 kills within half-width 1 and power 1 within 5. Power 2 plagues and power 3 sets
	/// zombie to 60000 ms, both within 4. Any other number does nothing.
	/// </summary>
	private void EntitiesInRange(Entity[] entityBuffer, Vector3 targetPos, int nPower) {
		for(int i = 0; i < entityBuffer.Length; i++) {
			if(entityBuffer[i] != null) {
				switch(nPower) {
					case 0:
						if(PointInRange(1, targetPos, entityBuffer[i].transform.position)) {
							entityBuffer[i].ToDie = true;
						}
						break;
					case 1:
						if(PointInRange(5, targetPos, entityBuffer[i].transform.position)) {
							entityBuffer[i].ToDie = true;
						}
						break;
					case 2:
						if(PointInRange(4, targetPos, entityBuffer[i].transform.position)) {
							entityBuffer[i].Plagued = true;
						}
						break;
					case 3:
						if(PointInRange(4, targetPos, entityBuffer[i].transform.position)) {
							entityBuffer[i].Zombie = 60000;	
						}
						break;
				}
			}
		}
	}

	/// <summary>
	/// The test is a square on x and z: both axis distances must be strictly below radius. For
	/// example, radius 4 accepts (3.9, 3.9) but not (4, 0).
	/// </summary>
	private bool PointInRange(int radius, Vector3 center, Vector3 position) {
		return PointInRange(radius, new Vector2(center.x, center.z), new Vector2(position.x, position.z));
	}

	private bool PointInRange(int radius, Vector2 center, Vector2 position) {
		float distX = Mathf.Abs(center.x - position.x); 
		float distY = Mathf.Abs(center.y - position.y); 
		return (distX < radius && distY < radius);
	}
}
