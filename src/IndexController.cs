/*
 * Attaches one public integer to a GameObject, set in the Inspector or by scripts.
 */
using UnityEngine;

public class IndexController : MonoBehaviour
{
	public int index;
}
