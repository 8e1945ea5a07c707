// Stand-in for Unity's ScreenOverlay image effect: a component that would blend a texture over the
// camera image. There is no screen here, so it only keeps whether it is enabled.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour { }
