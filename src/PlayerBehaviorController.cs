using System;
using Object = UnityEngine.Object;

/// <summary>
/// Adds no behaviour of its own.
/// </summary>
public class PlayerBehaviorController : AbstractBehaviorController
{
}
