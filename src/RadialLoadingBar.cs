using UnityEngine;
using UnityEngine.UI; // Required when using UI elements.

public class RadialLoadingBar : MonoBehaviour
{
	public Transform loadingBar;
	private float currentAmount;
	private float speed;

	void Start ()
	{
	}

	void Update ()
	{

	}
}
