/*
 * Inspector-filled table of prefab entities and their material variants, indexed by slot.
 * GetEntity returns null for slot -1; the other accessors expect a valid index.
 */
using UnityEngine;

public class EntityList : MonoBehaviour {
	public DefaultEntity[] entities = new DefaultEntity[5];

	[System.Serializable]
	public class DefaultEntity {
		public Entity entity;
		public Material[] txt = new Material[3];
	}

	public Material GetMat(int slot, int nTxt) {
		return entities[slot].txt[nTxt];
	}

	public Entity GetEntity(int slot) {
		if(slot != -1) {
			return entities[slot].entity;
		}
		return null;
	}

	public DefaultEntity GetDefaultEntity(int slot) {
		return entities[slot];
	}

	public void SetEntity(int slot, DefaultEntity entity) {
		entities[slot] = entity;
	}
}
