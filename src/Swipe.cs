/*
 * A component that adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class Swipe : MonoBehaviour
{
}
