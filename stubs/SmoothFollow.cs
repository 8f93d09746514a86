// Stand-in for the SmoothFollow camera asset script: the game only declares it as a field type.
using UnityEngine;

public class SmoothFollow : MonoBehaviour { }
