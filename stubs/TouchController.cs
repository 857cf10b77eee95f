// Replacement for the touch-stick asset: GetAxis gives the stick's axis, here the input axis that the
// host sets with Input.SetAxis.
using UnityEngine;

public class TouchController : MonoBehaviour
{
	public float GetAxis(string axisName) { return Input.GetAxis(axisName); }
}
