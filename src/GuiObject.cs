/*
 * Strips the mesh filter and renderer immediately, leaving the GameObject itself in place.
 */
using UnityEngine;

public class GuiObject: MonoBehaviour {

   public virtual void Destroy(){
      DestroyImmediate(gameObject.GetComponent<MeshFilter>());
      DestroyImmediate(gameObject.GetComponent<MeshRenderer>());
   }
   
}
