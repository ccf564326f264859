/*
 * Declares an empty class deriving from MonoBehaviourGUI that adds no members.
 */
using Prime31;
using UnityEngine;


public class WinPhoneStoreDemoUI : MonoBehaviourGUI
{
}
