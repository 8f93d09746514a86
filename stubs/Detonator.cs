// Stand-in for the Detonator explosion asset script: only the fields the game sets; it draws
// nothing.
using UnityEngine;

public class Detonator : MonoBehaviour
{
	public bool autoCreateFireball;
	public bool autoCreateForce;
	public bool autoCreateGlow;
	public bool autoCreateHeatwave;
	public bool autoCreateLight;
	public bool autoCreateShockwave;
	public bool autoCreateSmoke;
	public bool autoCreateSparks;
	public float size;
	public Color color;
}
