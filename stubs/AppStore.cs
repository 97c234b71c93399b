// Stand-in for the app store that MyIap buys through (no store or billing here): every purchase answers unpaid;
// only a test's own call to AnswerPaidInTests makes it answer paid.
using System;
using System.Collections.Generic;

public static class AppStore
{
	static bool answerPaid;
	public static readonly List<string> Requests = new List<string>();

	public static void Purchase(string productId, Action<string, bool> onAnswer)
	{
		Requests.Add(productId);
		onAnswer(productId, answerPaid);
	}

	public static void AnswerPaidInTests(bool paid)
	{
		answerPaid = paid;
	}

	public static void Reset()
	{
		answerPaid = false;
		Requests.Clear();
	}
}
