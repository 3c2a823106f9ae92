/*
 * Declares a component with no fields or behaviour of its own.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Ocean;

public class BuyButton : MonoBehaviour
{

}
