/*
 * Holds inspector data only: a position, an object and a Y value.
 */
using UnityEngine;

public class OldIphoneBalance : MonoBehaviour {

	public Vector3 newPosition;
	public GameObject iPhoneBalanceObject;
	public float balancePosY;
}
