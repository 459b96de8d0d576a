/*
 * Empty Unity behaviour: its Start and Update methods do nothing.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
