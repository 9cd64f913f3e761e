// Stand-in for the rate prompt plug-in (UniRate): the prompt is printed; rating opens the store page
// (printed) and raises OnUserAttemptToRate.
using System;
using UnityEngine;

public class UniRate
{
	public static UniRate Instance { get; } = new UniRate();
	public event Action OnUserAttemptToRate;

	public void PromptIfNetworkAvailable() => Engine.Print("rate: prompt shown");

	public void RateIfNetworkAvailable()
	{
		Engine.Print("rate: store page opened");
		OnUserAttemptToRate?.Invoke();
	}
}
