using UnityEngine;
using System.Collections;

/*
   	This class sets the render queue to the value of "queue".
	The shader also has the ability to specify a render queue, in
	which case that one is used.  This script is useful if you want
	to specify a queue even if the shader already specifies one.
	This class also supports defining a list of render queue
	overrides.  This is useful when you have a material which
	uses multiple shaders.
*/

[AddComponentMenu ("Effects/SetRenderQueue")]
[RequireComponent (typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour
{
	/// <summary>
	/// Queue Overrides for multi-shader materials
	/// </summary>
	public int[] queues;

	/// <summary>
	/// The default queue to use.
	/// </summary>
	public int queue = 1;
	
	protected void Start ()
	{
		// Returns early if there is no renderer, no material or no queues array; in that case even
		// the default queue is not applied.
		if (!GetComponent<Renderer> ()
		    || !GetComponent<Renderer> ().sharedMaterial
		    || queues == null)
			return;
		// Writes to sharedMaterial, so every renderer that shares this material gets the new
		// queue.
		GetComponent<Renderer> ().sharedMaterial.renderQueue = queue;
		// Applies overrides only for as many entries as both arrays hold; extra entries on either
		// side are ignored.
		for (int i = 0; i < queues.Length && i <
	     		GetComponent<Renderer> ().sharedMaterials.Length; i++)
			GetComponent<Renderer> ().sharedMaterials[i].renderQueue = queues[i];
	}
}
