using UnityEngine;

public class TapButton : MonoBehaviour
{
	public GameObject target;
	public string method;
}
