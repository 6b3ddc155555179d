/// <summary>
/// Pairs an interactable with the tk2d sprite that represents it.
/// </summary>
public class UIInteractable {

	public AbstractInteractable interactable;
	public tk2dSprite relatedSprite;
}
