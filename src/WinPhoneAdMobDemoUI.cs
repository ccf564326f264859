/*
 * Declares an empty class deriving from MonoBehaviourGUI that adds no members.
 */
using UnityEngine;
using Prime31;

public class WinPhoneAdMobDemoUI : MonoBehaviourGUI
{
}
