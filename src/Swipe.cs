/*
 * Component whose Main method is empty; it adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class Swipe : MonoBehaviour
{
	public virtual void Main()
	{
	}
}
