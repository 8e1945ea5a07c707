/*
 * An empty MonoBehaviour: it declares no fields, methods or Unity messages.
 */
using UnityEngine;

public class GhostAction : MonoBehaviour {
}
