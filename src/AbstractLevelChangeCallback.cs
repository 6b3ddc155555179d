/*
 * Abstract component; each subclass supplies a parameterless Do action to run.
 */
using UnityEngine;

public abstract class AbstractLevelChangeCallback : MonoBehaviour
{
	public abstract void Do();
}
