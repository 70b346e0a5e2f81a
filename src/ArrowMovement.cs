/*
 * Spins this object forever around its y axis at steady speed with iTween.
 */
using UnityEngine;


public class ArrowMovement : MonoBehaviour
{
	void Start () 
	{
		iTween.RotateBy(gameObject,iTween.Hash("y",1,"easetype","linear","looptype","loop","delay",0,"speed",80f));
	}
}
