/*
 * Declares no members, so attaching it adds no behavior.
 */
using UnityEngine;
using Prime31;

namespace Prime31
{
	public class GameCenterEventListener : MonoBehaviour
	{
	}
}
