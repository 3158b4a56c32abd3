/*
 * Keeps one shared cache of Fruit configs, loaded by LocalConfigs under the name "Fruit" and keyed
 * by each fruit's dwLevel. Init fills the cache, and only IsMaxLevel loads it on demand when it is
 * empty. Callers can read a fruit by level, read the fruit for the current player's FruitLevel, or
 * get every fruit that shares a dwLevel2, sorted by level.
 */
using zoo;
using System;
using System.Collections.Generic;

public class FruitConfigDataLoader
{
    private const string CONFIG_NAME = "Fruit";
	private readonly Dictionary< int, Fruit > mFruitConfigs = new Dictionary<int, Fruit>();
	
    private FruitConfigDataLoader(){}	
	private static readonly FruitConfigDataLoader instance = new FruitConfigDataLoader();
	public static FruitConfigDataLoader GetInstance()  
	{  
		return instance;  
	}  
	
    public void Init()
    {
		LocalConfigs.LoadConfig<Fruit>(CONFIG_NAME, delegate (object value)
			{
				Fruit fruit = (Fruit)value;
				// Dictionary.Add throws when two configs share a dwLevel.
				mFruitConfigs.Add((int)fruit.dwLevel, fruit);
			}
		);
	}

	public int GetFruitConfigCount()
	{
		return mFruitConfigs.Count;
	}

	public Fruit GetFruitConfigByLevel(int level)
	{
		if (mFruitConfigs.ContainsKey(level)) {
			return mFruitConfigs[level];
		}
		return null;
	}

	public bool IsMaxLevel(int level){

		if(mFruitConfigs == null || mFruitConfigs.Count <= 0){
			Init();
		}
		// Levels are taken to run from 1 to Count, so the highest level equals the number of
		// loaded configs.
		return (level == mFruitConfigs.Count);
	}

	public Fruit GetCurrentFruitData()
	{
		int level = zooGame.Instance.CurrentPlayer.FruitLevel;
		return GetFruitConfigByLevel(level);
	}

	/// <summary>
	/// 获取具体物种不同种类的水果，并且按等级升序排序
	/// </summary>
	/// <param name="level2">具体的物种，如梨树，西瓜叶等</param>
	/// <returns></returns>
	public List<Fruit> GetFruitsByLevel2(int level2)
	{
		List<Fruit> fruitList = new List<Fruit> ();
		foreach (Fruit fruit in mFruitConfigs.Values) //会有多个梨树，所以用一个List保存返回
		{
			if(fruit.dwLevel2 == level2)
			{
				fruitList.Add(fruit);
			}
		}

		fruitList.Sort (
			delegate (Fruit left, Fruit right){
				return left.dwLevel.CompareTo(right.dwLevel);
			}
		);

		return fruitList;
	}
}
