/*
 * Destroys its object after a set number of frames; time 0 keeps it alive.
 */
using UnityEngine;

public class TimeDelete : MonoBehaviour
{
	public int time;
	int count;
	
	void Start ()
	{
		count = 0;
	}
	
	void Update ()
	{
		// With time 3 the object is destroyed on the fifth Update, once count reaches 4.
		if (time != 0 && count > time) {
			Destroy (gameObject);
			count = 0;
		} else {
			count++;		
		}
	}
}
