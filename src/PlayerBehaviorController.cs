/// <summary>
/// An empty subclass of AbstractBehaviorController that adds no members of its own.
/// </summary>
public class PlayerBehaviorController : AbstractBehaviorController
{
}
