/*
 * Component whose Main method is empty; it adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class swipeasd : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
