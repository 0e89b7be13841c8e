// Stand-in for the bar toolkit's EnergyBar: ValueF is the bar's fill from 0 to 1.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
	public float ValueF;
}
