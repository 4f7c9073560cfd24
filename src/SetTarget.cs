/*
 * An empty script; the battle scene adds it to the Manager object.
 */
using UnityEngine;

public class SetTarget : MonoBehaviour {

}
