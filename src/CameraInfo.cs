/*
 * Camera-requiring component that also runs in the editor and holds depth mode, render path and
 * effect count fields.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/Camera Info")]
[ExecuteInEditMode]
public class CameraInfo : MonoBehaviour
{
	public DepthTextureMode currentDepthMode;
	public RenderingPath currentRenderPath;
	public int recognizedPostFxCount;
}
