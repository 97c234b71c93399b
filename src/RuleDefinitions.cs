/*
 * Plain serializable data edited in the Inspector. It defines five difficulty levels, each with a
 * distance and a rule number, and a list of Rules giving counts of coins, power-ups and obstacles
 * plus a repeat count per type.
 */
using UnityEngine;

[System.Serializable]
public class GameDifficulty{
	public VeryEasy veryEasy;
	public Easy easy;
	public Medium medium;
	public Hard hard;
	public VeryHard veryHard;
}
[System.Serializable]
public class VeryEasy{
	public int distance;
	public int ruleNo;
}
[System.Serializable]
public class Easy{
	public int distance;
	public int ruleNo;
}
[System.Serializable]
public class Medium{
	public int distance;
	public int ruleNo;
}
[System.Serializable]
public class Hard{
	public int distance;
	public int ruleNo;
}
[System.Serializable]
public class VeryHard{
	public int distance;
	public int ruleNo;
}
[System.Serializable]
public class CoinType{
	public int noOfTime;
}
[System.Serializable]
public class ObstacleType{
	public int noOfTime;
}
[System.Serializable]
public class PowerUpType{
	public int noOfTime;
}
public class RuleDefinitions : MonoBehaviour {
	public GameDifficulty gameDifficulty;
	/// <summary>
	/// The initializer makes one slot; Unity replaces the array with whatever the Inspector stored.
	/// </summary>
	public Rules[] rule=new Rules[1];
}
[System.Serializable]
public class Rules
	
{
	public int id;
	public int noOfCoins;
	public int noOfPowerUps;
    public int noOfObstacles;
	/// <summary>
	/// Each type array starts with three null slots; the C# initializer creates no CoinType
	/// objects.
	/// </summary>
	public CoinType[] coinType=new CoinType[3];
    public PowerUpType[] powerType = new PowerUpType[3];
    public ObstacleType[] obstacleType = new ObstacleType[3];



}
