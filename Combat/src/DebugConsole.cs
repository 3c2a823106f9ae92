/*
 * MonoBehaviour component with no members.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugConsole : MonoBehaviour {
}
