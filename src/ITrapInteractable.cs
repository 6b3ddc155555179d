/// <summary>
/// Marks an avatar that traps act on; Trap.IsTrapInteractable tests for it.
/// </summary>
public interface ITrapInteractable {
}
