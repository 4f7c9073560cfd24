// Stand-in for the steering package's Vehicle component; the scripts only look it up.
using UnityEngine;

public class Vehicle : MonoBehaviour { }
