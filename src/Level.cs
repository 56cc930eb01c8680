/*
 * One level's data as held in GameProperties.levels: time, coins and coinsAchieved, car and
 * upgrade, best stars, and the locked and done flags that GameStatus reads and writes.
 */
using System;

[Serializable]
public class Level
{
	public float time;
	public int coins;
	public string name;
	public int car;
	public int upgrade;
	public int stars;
	public int coinsAchieved;
	public bool locked;
	public bool done;

	public Level(float _time, int _coins, string _name, int _car, int _upgrade, int _stars, int _coinsAchieved, bool _locked, bool _done)
	{
		time = _time;
		coins = _coins;
		name = _name;
		car = _car;
		upgrade = _upgrade;
		stars = _stars;
		coinsAchieved = _coinsAchieved;
		locked = _locked;
		done = _done;
	}
}
