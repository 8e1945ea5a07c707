/// <summary>
/// Moves its object by the offset, evenly over duration seconds from enable(): UIMoveAction's move
/// under the name the appear behaviours use.
/// </summary>
public class MoveAction : UIMoveAction {
}
