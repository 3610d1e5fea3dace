/*
 * Fades the object's sprite to full opacity over one second when it starts.
 */
using DG.Tweening;
using UnityEngine;

public class SLM_Z : MonoBehaviour {
	
  
	void Start () {
        GetComponent<SpriteRenderer>().DOFade(1, 1.0f);
	}
	
	void Update () {
		
	}
}
