/*
 * In Awake, puts this object's renderer on the Naocare sorting layer at sorting order 5, so it
 * draws above lower orders on that layer.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
	[SerializeField] protected int[] m_queues = new int[]{3000};

	protected void Awake()
	{	
		GetComponent<Renderer>().sortingLayerName = "Naocare";
		GetComponent<Renderer>().sortingOrder = 5;

	}
}
