// The start: a tappable button that sends its method to its target, as NGUI's button message does.
using UnityEngine;

public class TapButton : MonoBehaviour
{
	public GameObject target;
	public string method;
}
