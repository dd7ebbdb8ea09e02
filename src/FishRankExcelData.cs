/*
 * Holds per-stage and per-fish spawn rates and the percentage adjustments applied to them for
 * season, time of day and weather. Stage data nests as StageGenerationRate, then
 * ConditionGenerationRate found by name, then FishPointGenerationRate found by point index.
 * FishConditionGenerationRate carries per-fish adjustments that are applied to a base rate
 * supplied by the caller. Each adjustment is a percent turned into a factor 1 + p/100, and the
 * factors multiply. An unmatched case returns 0, which leaves the rate unchanged.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SeasonGenerationRate
{
	[Header("春")]
	[SerializeField]
	private float m_SpringRate;

	[Header("夏")]
	[SerializeField]
	private float m_SummerRate;

	[Header("秋")]
	[SerializeField]
	private float m_AutumnRate;

	[Header("冬")]
	[SerializeField]
	private float m_WinterRate;

	//季節補正(%)の取得
	public float GetSeasonRate(GameManager.Season season)
	{
		// Adjustments are percents; a season not listed returns 0, which the rate formulas treat
		// as no change.
		switch(season)
		{
			case GameManager.Season.Spring: return m_SpringRate;
			case GameManager.Season.Summer: return m_SummerRate;
			case GameManager.Season.Autumn: return m_AutumnRate;
			case GameManager.Season.Winter: return m_WinterRate;
			default:return 0.0f;
		}
	}
}

[System.Serializable]
public class TimeGenerationRate
{
	[Header("5:00～8:00")]
	[SerializeField]
	private float m_FirstTimeRate;

	[Header("10:00～13:00")]
	[SerializeField]
	private float m_SecondTimeRate;

	[Header("15:00～18:00")]
	[SerializeField]
	private float m_ThreadTimeRate;

	[Header("18:00～21:00")]
	[SerializeField]
	private float m_FifthTimeRate;

	//時間帯補正(%)の取得
	public float GetTimeRate(float endTime)
	{
		// Windows are inclusive at both ends and checked in order, so 18.0 falls in the 15 to 18
		// window and never reaches the last one. Times between windows (for example 9.0 or 14.0),
		// before 5.0 or after 21.0 give 0.
		if(endTime >= 5.0f && endTime <= 8.0f)return m_FirstTimeRate;
		else if(endTime >= 10.0f && endTime <= 13.0f)return m_SecondTimeRate;
		else if(endTime >= 15.0f && endTime <= 18.0f)return m_ThreadTimeRate;
		else if(endTime >= 18.0f && endTime <= 21.0f)return m_FifthTimeRate;
		return 0.0f;
	}
}

[System.Serializable]
public class WeatherGenerationRate
{
	[Header("晴れ")]
	[SerializeField]
	private float m_SunnyRate;

	[Header("曇り")]
	[SerializeField]
	private float m_CloudinessRate;

	[Header("雨")]
	[SerializeField]
	private float m_RainyRate;

	//天気補正(%)の取得
	public float GetWeatherRate(GameManager.Weather weather)
	{
		switch(weather)
		{
			case GameManager.Weather.Sunny: return m_SunnyRate;
			case GameManager.Weather.Cloudiness: return m_CloudinessRate;
			case GameManager.Weather.Rainy: return m_RainyRate;
		}
		// Any other weather gives 0, meaning no adjustment.
		return 0.0f;
	}
}

/// <summary>
/// ポイントごとの確率(%)の情報
/// </summary>
[System.Serializable]
public class FishPointGenerationRate
{
	/// <summary>
	/// Base rate that the season, time and weather factors multiply.
	/// </summary>
	[Header("基本値")]
	[SerializeField]
	private float m_DefaultRate;

	[Header("///季節の確率///")]
	[SerializeField]
	private SeasonGenerationRate m_SeasonGenerationRate;

	[Header("///時間帯の確率///")]
	[SerializeField]
	private TimeGenerationRate m_TimeGenerationRate;

	[Header("///天気の確率///")]
	[SerializeField]
	private WeatherGenerationRate m_WeatherGenerationRate;

	public float DefaultRate
	{
		get
		{
			return m_DefaultRate;
		}
		set
		{
			m_DefaultRate = value;
		}
	}

	public SeasonGenerationRate SeasonGenerationRate
	{
		get
		{
			return m_SeasonGenerationRate;
		}
		set
		{
			m_SeasonGenerationRate = value;
		}
	}

	public TimeGenerationRate TimeGenerationRate
	{
		get
		{
			return m_TimeGenerationRate;
		}
		set
		{
			m_TimeGenerationRate = value;
		}
	}

	public WeatherGenerationRate WeatherGenerationRate
	{
		get
		{
			return m_WeatherGenerationRate;
		}
		set
		{
			m_WeatherGenerationRate = value;
		}
	}
}

[System.Serializable]
public class ConditionGenerationRate
{
	[Header("ステージ名")]
	[SerializeField]
	private string m_Name;

	[Header("[ポイントごとの確率]")]
	[SerializeField]
	private FishPointGenerationRate[] m_FishPointGenerationRate;

	public string Name
	{
		get
		{
			return m_Name;
		}
	}

	public FishPointGenerationRate[] FishPointGenerationRate
	{
		get
		{
			return m_FishPointGenerationRate;
		}
	}

	//ポイントごとの確率を設定
	public void SetFishPointGenerationRate(List<FishPointGenerationRate> fishPointGenerationRate)
	{
		// ToArray copies, so later edits to the passed list do not change the stored points.
		m_FishPointGenerationRate = fishPointGenerationRate.ToArray();
	}

	/// <summary>
	/// 各ステージごとの確率(%)を取得
	/// </summary>
	public float GetStageGenerationRate(int pointCondition, GameManager.Season season, float endTime, GameManager.Weather weather)
	{
		// pointCondition indexes the point array directly. Each adjustment multiplies by 1 +
		// percent/100: default 10 with season +20, time -50 and weather 0 gives 10 × 1.2 × 0.5 × 1
		// = 6. An adjustment of -100 zeroes the rate.
		float rate = FishPointGenerationRate[pointCondition].DefaultRate;
		rate *= 1.0f + FishPointGenerationRate[pointCondition].SeasonGenerationRate.GetSeasonRate(season)*0.01f;
		rate *= 1.0f + FishPointGenerationRate[pointCondition].TimeGenerationRate.GetTimeRate(endTime)*0.01f;
		rate *= 1.0f + FishPointGenerationRate[pointCondition].WeatherGenerationRate.GetWeatherRate(weather)*0.01f;
		return rate;
	}
}

[System.Serializable]
public class StageGenerationRate
{
	[Header("地名")]
	[SerializeField]
	private string m_Name;

	[Header("[ステージ毎の確率]")]
	[SerializeField]
	private ConditionGenerationRate[] m_ConditionGenerationRate;


	public string Name
	{
		get
		{
			return m_Name;
		}
	}

	public ConditionGenerationRate[] ConditionGenerationRate
	{
		get
		{
			return m_ConditionGenerationRate;
		}
	}

	//ステージごとの確率を設定
	public void SetConditionGenerationRate(List<ConditionGenerationRate> conditionGenerationRate)
	{
		m_ConditionGenerationRate = conditionGenerationRate.ToArray();
	}

	public ConditionGenerationRate GetPointCondition(string name)
	{
		// The first condition with an exactly equal name wins; a missing name is logged as an
		// error and returns null, so callers must check.
		for(int i = 0; i < ConditionGenerationRate.Length; i++)
		{
			if(ConditionGenerationRate[i].Name == name)
			{
				return ConditionGenerationRate[i];
			}
		}
		Debug.LogError("FishConditionGenerationRate:情報がありません。");
		return null;
	}
}

[System.Serializable]
public class TimeGenerationList
{
	[Header("魚の名前")]
	[SerializeField]
	private string m_Name;

	[Header("5:00～8:00")]
	[SerializeField]
	public int m_FirstTime;

	[Header("10:00～13:00")]
	[SerializeField]
	public int m_SecondTime;

	[Header("15:00～18:00")]
	[SerializeField]
	public int m_ThreadTime;

	[Header("18:00～21:00")]
	[SerializeField]
	public int m_FifthTime;

	public string Name
	{
		get
		{
			return m_Name;
		}
	}

	public int FirstTime
	{
		get
		{
			return m_FirstTime;
		}
	}

	public int SecondTime
	{
		get
		{
			return m_SecondTime;
		}
	}

	public int ThreadTime
	{
		get
		{
			return m_ThreadTime;
		}
	}

	public int FifthTime
	{
		get
		{
			return m_FifthTime;
		}
	}

	public void SetFirstTime(int probability)
	{
		m_FirstTime = probability;
	}

	public void SetSecondTime(int probability)
	{
		m_SecondTime = probability;
	}

	public void SetThreadTime(int probability)
	{
		m_ThreadTime = probability;
	}

	public void SetFifthTime(int probability)
	{
		m_FifthTime = probability;
	}

	/// <summary>
	/// 時間ごと確率(%)を取得
	/// </summary>
	public int GetTimeProbability(int endTime)
	{
		// Integer-hour version of the time windows. Bounds are inclusive and checked in order, so
		// hour 18 returns ThreadTime, and hours such as 9, 14 or 22 return 0.
		if(endTime >= 5 && endTime <= 8)return m_FirstTime;
		else if(endTime >= 10 && endTime <= 13)return m_SecondTime;
		else if(endTime >= 15 && endTime <= 18)return m_ThreadTime;
		else if(endTime >= 18 && endTime <= 21)return m_FifthTime;
		return 0;
	}
}

[System.Serializable]
public class FishConditionGenerationRate
{
	[Header("魚の名前")]
	[SerializeField]
	private string m_Name;

	[Header("///シーズンごと確率///")]
	[SerializeField]
	private SeasonGenerationRate m_SeasonGenerationRate;

	[Header("///時間ごと確率///")]
	[SerializeField]
	private TimeGenerationRate m_TimeGenerationRate;

	[Header("///天気ごと確率///")]
	[SerializeField]
	private WeatherGenerationRate m_WeatherGenerationRate;

	public string Name
	{
		get
		{
			return m_Name;
		}
		set
		{
			m_Name = value;
		}
	}

	public SeasonGenerationRate SeasonGenerationRate
	{
		get
		{
			return m_SeasonGenerationRate;
		}
		set
		{
			m_SeasonGenerationRate = value;
		}
	}

	public TimeGenerationRate TimeGenerationRate
	{
		get
		{
			return m_TimeGenerationRate;
		}
		set
		{
			m_TimeGenerationRate = value;
		}
	}

	public WeatherGenerationRate WeatherGenerationRate
	{
		get
		{
			return m_WeatherGenerationRate;
		}
		set
		{
			m_WeatherGenerationRate = value;
		}
	}

	/// <summary>
	/// ステージの確率(%)を取得
	/// </summary>
	public int GetStageGenerationRate(int defaultRate, GameManager.Season season, float endTime, GameManager.Weather weather)
	{
		// Same multiplied percent factors as the point rate, applied to the caller's base and then
		// truncated toward zero. Base 40 with season +25, time 0 and weather -50 gives 40 × 1.25 ×
		// 1 × 0.5 = 25. A fractional result such as 25.9 becomes 25.
		float rate =  defaultRate;
		rate *= 1.0f + SeasonGenerationRate.GetSeasonRate(season)*0.01f;
		rate *= 1.0f + TimeGenerationRate.GetTimeRate(endTime)*0.01f;
		rate *= 1.0f + WeatherGenerationRate.GetWeatherRate(weather)*0.01f;
		return (int)(rate);
	}

	/// <summary>
	/// ステージの確率(%)を取得
	/// </summary>
	public int GetStageGenerationRate(int defaultRate, float endTime, GameManager.Weather weather)
	{
		// Season-free variant: only the time and weather factors apply to the base before
		// truncation.
		float rate =  defaultRate;
		rate *= 1.0f + TimeGenerationRate.GetTimeRate(endTime)*0.01f;
		rate *= 1.0f + WeatherGenerationRate.GetWeatherRate(weather)*0.01f;
		return (int)(rate);
	}

}
