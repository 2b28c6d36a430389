/*
 * Fills a radial image at 20 percent per second, so it is full after 5 seconds and stays full.
 */
using UnityEngine;
using UnityEngine.UI; // Required when using UI elements.

public class RadialLoadingBar : MonoBehaviour
{
	public Transform loadingBar;
	private float currentAmount;
	private float speed;

	void Start ()
	{
		currentAmount = 0;
		speed = 20;
	}

	void Update ()
	{
		// The clamp stops the value at 100 even after long frames.
		currentAmount = Mathf.Clamp (currentAmount + speed * Time.deltaTime, 0, 100);
		loadingBar.GetComponent<Image> ().fillAmount = currentAmount / 100;
	}
}
