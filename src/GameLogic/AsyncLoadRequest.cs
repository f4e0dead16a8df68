/*
 * Holds an `AsyncOperation` with an `Action`, both set by the constructor.
 */
using UnityEngine;

namespace GameLogic;

internal class AsyncLoadRequest
{
	public AsyncOperation operation;
	public System.Action onComplete;

	public AsyncLoadRequest(AsyncOperation a, System.Action b)
	{
		operation = a;
		onComplete = b;
	}
}
